using UnityEngine;

namespace Brilenor.UnityKit.Android
{
    /// <summary>
    /// What a game's scripts call: starts the Java toy library and holds it for every call below.
    /// </summary>
    public class ZenveLinSDK
    {
        private static AndroidJavaObject brilenorSDK;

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
    }
}
