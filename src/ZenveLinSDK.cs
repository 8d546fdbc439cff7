/*
 * Wraps the Java toy library behind static calls: SceneAwake fetches the library's instance, and
 * every call that talks to the library goes through it, so SceneAwake has to run first. Searches,
 * connections and commands go down as Java calls, each carrying AndroidJavaProxy listeners whose
 * callbacks raise one of the static events declared below. Game code subscribes to those events
 * through the Add…Listener methods, so a report reaches every listener added so far, whichever
 * call caused it. The command-result, battery, device and Mission 2 and Solace Pro events are
 * raised only by proxies that ConnectToy attaches to a toy. The light, aid-light and move actions
 * are attached per toy by their own methods instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Brilenor.UnityKit.Android
{
    /// <summary>
    /// What a game's scripts call: starts the Java toy library, searches and connects toys, sends
    /// them commands, and hands all that the toys report on to the game's listeners.
    /// </summary>
    public class ZenveLinSDK
    {
        /// <summary>
        /// Null until SceneAwake assigns it; each method below that calls the library dereferences
        /// it and throws NullReferenceException before then.
        /// </summary>
        private static AndroidJavaObject brilenorSDK;

        /// <summary>
        /// Static, so one set of listeners serves the whole process and every toy, and nothing here
        /// removes one. The Mission 2 and Solace Pro events carry no toy id, so with two such toys
        /// connected a listener cannot tell which one reported.
        /// </summary>
        private static OnSearchToysResultEvent onSearchToysResultEvent = new OnSearchToysResultEvent();
        private static OnGetNewToysEvent onGetNewToysEvent = new OnGetNewToysEvent();
        private static OnToysStatusChengedEvent onToysStatusChengedEvent = new OnToysStatusChengedEvent();
        private static OnCommandResultGotEvent onCommandResultGotEvent = new OnCommandResultGotEvent();
        private static OnBatteryChangedEvent onBatteryChangedEvent = new OnBatteryChangedEvent();
        private static OnDeviceInfoGotEvent onDeviceInfoGotEvent = new OnDeviceInfoGotEvent();
        private static OnSendMultipleCommandsEvent onSendMultipleCommandsEvent = new OnSendMultipleCommandsEvent();
        private static OnMission2ModeGotEvent onMission2ModeGotEvent = new OnMission2ModeGotEvent();
        private static OnMission2DataGotEvent onMission2DataGotEvent = new OnMission2DataGotEvent();
        private static OnMission2CurrentLevelGotEvent onMission2CurrentLevelGotEvent = new OnMission2CurrentLevelGotEvent();
        private static OnMission2LevelValuesGotEvent onMission2LevelValuesGotEvent = new OnMission2LevelValuesGotEvent();
        private static OnSolaceProPositionGotEvent onSolaceProPositionGotEvent = new OnSolaceProPositionGotEvent();
        private static OnSolaceProDataGotEvent onSolaceProDataGotEvent = new OnSolaceProDataGotEvent();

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
            // A fresh proxy per search, but it only raises the shared events, so every result
            // listener hears every search.
            OnSearchToyListener listener = new OnSearchToyListener();
            // The callbacks are, in order, the error, one found toy and the end of the search; an
            // error is passed on as ERROR with its code and message, and this wrapper raises no
            // FINISH after it.
            listener.initCallback(
                (code, msg) => onSearchToysResultEvent.Invoke(SearchToysResultType.ERROR, new SearchingErrorData { code = code, msg = msg }),
                onGetNewToysEvent.Invoke,
                () => onSearchToysResultEvent.Invoke(SearchToysResultType.FINISH, null));
            brilenorSDK.Call("searchToys", listener);
        }

        /// <summary>
        /// Each status the library reports comes to the status listeners; a failed connection as
        /// CONNECTFAILED. What the toy reports from then on comes to the listeners of its event.
        /// </summary>
        public static void ConnectToy(string toyId)
        {
            // These proxies are attached under toyId before connectToy is called, so they are in
            // place for whatever the toy reports from then on, even a command error for a toy
            // whose connect failed. Each call attaches a new set and none is removed, so calling
            // ConnectToy twice for one toy can make each report arrive twice.
            OnSendCommandErrorListener sendCommandError = new OnSendCommandErrorListener();
            // A command that could not be sent arrives as CommandErrorData, while a command the
            // toy refused arrives as its plain message; both come under ERROR.
            sendCommandError.initCallBack((id, code, message) => onCommandResultGotEvent.Invoke(CommandResultType.ERROR,
                new CommandErrorData { toyId = id, code = code, message = message }));
            OnCommandSuccessListener commandSuccess = new OnCommandSuccessListener();
            commandSuccess.initCallBack(msg => onCommandResultGotEvent.Invoke(CommandResultType.SUCCESS, msg));
            OnCommandErrorListener commandError = new OnCommandErrorListener();
            commandError.initCallBack(msg => onCommandResultGotEvent.Invoke(CommandResultType.ERROR, msg));
            OnCallBackBatteryListener battery = new OnCallBackBatteryListener();
            battery.initCallBack(onBatteryChangedEvent.Invoke);
            OnCallBackDeviceTypeListener deviceType = new OnCallBackDeviceTypeListener();
            deviceType.initCallBack(onDeviceInfoGotEvent.Invoke);
            OnCallBackMission2Listener mission2 = new OnCallBackMission2Listener();
            mission2.initCallBack(onMission2ModeGotEvent.Invoke, onMission2DataGotEvent.Invoke,
                onMission2LevelValuesGotEvent.Invoke, onMission2CurrentLevelGotEvent.Invoke);
            OnCallBackSolaceProListener solacePro = new OnCallBackSolaceProListener();
            solacePro.initCallBack(onSolaceProPositionGotEvent.Invoke, onSolaceProDataGotEvent.Invoke);
            AddListener(toyId, sendCommandError, commandSuccess, commandError, battery, deviceType, mission2, solacePro);

            OnConnectListener listener = new OnConnectListener();
            listener.initCallBack(
                (id, status) => onToysStatusChengedEvent.Invoke(id, (ToyStatus)Enum.Parse(typeof(ToyStatus), status)),
                (code, message) => onToysStatusChengedEvent.Invoke(toyId, ToyStatus.CONNECTFAILED));
            brilenorSDK.Call("connectToy", toyId, listener);
        }

        /// <summary>
        /// Each kind of command goes with its own values; the answer comes to the command-result
        /// listeners, or to the listeners of what was asked for.
        /// </summary>
        public static void SendCommand(string toyId, BrilenorCommand command)
        {
            // The subclass tests come before the last branch, which sends only type and value. The
            // argument count picks the library's overload: three for a plain command, four for
            // Solace and Mission 2, five for Solace Pro. For example, a Solace command with thrust
            // 20 and depth 21 goes as (toyId, type, 20, 21).
            if (command is BrilenorSolaceCommand solace)
            {
                brilenorSDK.Call("sendCommand", toyId, (int)solace.type, solace.thrust, solace.depth);
            }
            else if (command is BrilenorMission2Command mission2)
            {
                brilenorSDK.Call("sendCommand", toyId, (int)mission2.type, mission2.level, mission2.strength);
            }
            else if (command is BrilenorSolaceProCommand solacePro)
            {
                brilenorSDK.Call("sendCommand", toyId, (int)solacePro.type, solacePro.level, solacePro.strokeLow, solacePro.strokeHigh);
            }
            else
            {
                brilenorSDK.Call("sendCommand", toyId, (int)command.type, command.value);
            }
        }

        /// <summary>
        /// Sends each command's type and value; an error comes to the multiple-commands listeners.
        /// </summary>
        public static void SendMultipleCommands(string toyId, List<BrilenorCommand> commands)
        {
            OnErrorListener listener = new OnErrorListener();
            listener.initCallBack(onSendMultipleCommandsEvent.Invoke);
            // The two parallel arrays pair by index, type i with value i. Only type and value are
            // sent, so the extra fields of a Solace, Mission 2 or Solace Pro command in the list
            // are lost. An empty list sends two empty arrays.
            brilenorSDK.Call("sendCommands", toyId, commands.Select(c => (int)c.type).ToArray(),
                commands.Select(c => c.value).ToArray(), listener);
        }

        /// <summary>
        /// Unlike the shared events, the action goes straight into a proxy attached under this
        /// toyId, and each call adds one more proxy. Because it calls the library, this needs
        /// SceneAwake to have run.
        /// </summary>
        public static void AddLightStatusListener(string toyId, UnityAction<string, int> action)
        {
            OnCallBackLightStatusListener listener = new OnCallBackLightStatusListener();
            listener.initCallBack(action.Invoke);
            AddListener(toyId, listener);
        }

        public static void AddAidLightStatusListener(string toyId, UnityAction<string, int> action)
        {
            OnCallBackAidLightStatusListener listener = new OnCallBackAidLightStatusListener();
            listener.initCallBack(action);
            AddListener(toyId, listener);
        }

        public static void AddMoveListener(string toyId, UnityAction<string> action)
        {
            OnCallBackMoveListener listener = new OnCallBackMoveListener();
            listener.initCallBack(action);
            AddListener(toyId, listener);
        }

        /// <summary>
        /// Makes one addListener call per proxy, all under the same toyId; an empty array makes no
        /// call.
        /// </summary>
        private static void AddListener(string toyId, params AndroidJavaProxy[] listeners)
        {
            foreach (AndroidJavaProxy listener in listeners)
            {
                brilenorSDK.Call("addListener", toyId, listener);
            }
        }

        /// <summary>
        /// These only subscribe to the static events and touch no Java object, so they work before
        /// SceneAwake. Adding the same action twice makes it run twice per report.
        /// </summary>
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

        public static void AddBatteryChangedListener(UnityAction<string, int> action)
        {
            onBatteryChangedEvent.AddListener(action);
        }

        /// <summary>
        /// The object is the message of a SUCCESS or ERROR, or a CommandErrorData when the
        /// command could not be sent.
        /// </summary>
        public static void AddCommandResultGotListener(UnityAction<CommandResultType, object> action)
        {
            onCommandResultGotEvent.AddListener(action);
        }

        public static void AddDeviceInfoGotListener(UnityAction<string, DeviceTypeUpdateInfo> action)
        {
            onDeviceInfoGotEvent.AddListener(action);
        }

        public static void AddSendMultipleCommandsListener(UnityAction<string, string> action)
        {
            onSendMultipleCommandsEvent.AddListener(action);
        }

        public static void AddMission2ModeGotListener(UnityAction<TouchModeOfMission2> action)
        {
            onMission2ModeGotEvent.AddListener(action);
        }

        public static void AddMission2DataGotListener(UnityAction<List<FeedBackDataForMission2>> action)
        {
            onMission2DataGotEvent.AddListener(action);
        }

        public static void AddMission2CurrentLevelGotListener(UnityAction<int> action)
        {
            onMission2CurrentLevelGotEvent.AddListener(action);
        }

        public static void AddMission2LevelValuesGotListener(UnityAction<int, int, int> action)
        {
            onMission2LevelValuesGotEvent.AddListener(action);
        }

        public static void AddSolaceProPositionGotListener(UnityAction<int, int> action)
        {
            onSolaceProPositionGotEvent.AddListener(action);
        }

        public static void AddSolaceProDataGotListener(UnityAction<List<FeedBackDataForSolacePro>> action)
        {
            onSolaceProDataGotEvent.AddListener(action);
        }
    }
}
