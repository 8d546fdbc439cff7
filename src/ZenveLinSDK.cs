using System;
using UnityEngine;
using UnityEngine.Events;

namespace Brilenor.UnityKit.Android
{
    /// <summary>
    /// What a game's scripts call: starts the Java toy library, searches and connects toys, and
    /// hands what the toys report on to the game's listeners.
    /// </summary>
    public class ZenveLinSDK
    {
        private static AndroidJavaObject brilenorSDK;

        private static OnSearchToysResultEvent onSearchToysResultEvent = new OnSearchToysResultEvent();
        private static OnGetNewToysEvent onGetNewToysEvent = new OnGetNewToysEvent();
        private static OnToysStatusChengedEvent onToysStatusChengedEvent = new OnToysStatusChengedEvent();

        /// <summary>
        /// Gets the library's instance for Unity's current activity.
        /// </summary>
        public static void SceneAwake()
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaClass sdkClass = new AndroidJavaClass("com.brilenor.sdklibrary.BrilenorSDK"))
            {
                AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                brilenorSDK = sdkClass.CallStatic<AndroidJavaObject>("getInstance", activity);
            }
        }

        /// <summary>
        /// Each toy found comes to the new-toys listeners, then FINISH, or ERROR, to the result listeners.
        /// </summary>
        public static void SearchToys()
        {
            OnSearchToyListener listener = new OnSearchToyListener();
            listener.initCallback(
                (code, msg) => onSearchToysResultEvent.Invoke(SearchToysResultType.ERROR, new SearchingErrorData { code = code, msg = msg }),
                onGetNewToysEvent.Invoke,
                () => onSearchToysResultEvent.Invoke(SearchToysResultType.FINISH, null));
            brilenorSDK.Call("searchToys", listener);
        }

        /// <summary>
        /// Each status the library reports comes to the status listeners; a failed connection as CONNECTFAILED.
        /// </summary>
        public static void ConnectToy(string toyId)
        {
            OnConnectListener listener = new OnConnectListener();
            listener.initCallBack(
                (id, status) => onToysStatusChengedEvent.Invoke(id, (ToyStatus)Enum.Parse(typeof(ToyStatus), status)),
                (code, message) => onToysStatusChengedEvent.Invoke(toyId, ToyStatus.CONNECTFAILED));
            brilenorSDK.Call("connectToy", toyId, listener);
        }

        public static void AddSearchToysResultListener(UnityAction<SearchToysResultType, SearchingErrorData> action)
        {
            onSearchToysResultEvent.AddListener(action);
        }

        public static void AddGetNewToysListener(UnityAction<ZenveLinToy> action)
        {
            onGetNewToysEvent.AddListener(action);
        }

        public static void AddToysStatusChangedListener(UnityAction<string, ToyStatus> action)
        {
            onToysStatusChengedEvent.AddListener(action);
        }
    }
}
