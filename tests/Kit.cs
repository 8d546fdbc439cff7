using Brilenor.UnityKit.Android;
using com.brilenor.sdklibrary;
using java.lang;
using java.util;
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

        /// <summary>Starts the kit, puts a toy in range and connects it through the kit.</summary>
        public static BrilenorToy Connect(string toyId, string type = "mission2")
        {
            Start();
            BrilenorToy toy = new BrilenorToy { toyId = toyId, type = type };
            BrilenorSDK.toys.Add(toy);
            ZenveLinSDK.ConnectToy(toyId);
            return toy;
        }

        /// <summary>A Java map of feedback, as the toy library reports it; a null value stays null.</summary>
        public static HashMap Map(params (string key, int? value)[] entries)
        {
            HashMap map = new HashMap();
            foreach ((string key, int? value) in entries)
            {
                map.put(key, value == null ? null : new Integer(value.Value));
            }
            return map;
        }
    }
}
