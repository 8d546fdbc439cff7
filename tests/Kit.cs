using Brilenor.UnityKit.Android;
using UnityEngine;

namespace Brilenor.UnityKit.Tests
{
    internal static class Kit
    {
        /// <summary>Starts the kit as the engine does on Android.</summary>
        public static void Start()
        {
            Application.platform = RuntimePlatform.Android;
            JavaInterface.AwakeAndroidSDK();
        }
    }
}
