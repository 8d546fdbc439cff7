// Stand-in for the Java side, which does not run here: Unity's player activity and the toy
// library com.brilenor.sdklibrary, as C# classes under the Java names that the kit reaches
// through the bridge of stubs/UnityEngine.cs. Only the members the kit calls. The toys in range
// are whatever the caller puts in BrilenorSDK.toys.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace com.brilenor.sdklibrary
{
    public class BrilenorToy
    {
        public string toyId;
        public int version;
        public string type;
        public string deviceName;
        public int battery;
        /// <summary>1 while connected.</summary>
        public int status;
        public int rssi;
        public string uuid;
        public string macAddress;
        public string toyVersion;

        public string getToyId() { return toyId; }
        public int getVersion() { return version; }
        public string getType() { return type; }
        public string getDeviceName() { return deviceName; }
        public int getBattery() { return battery; }
        public int getStatus() { return status; }
        public int getRssi() { return rssi; }
        public string getUuid() { return uuid; }
        public string getMacAddress() { return macAddress; }
        public string getToyVersion() { return toyVersion; }
    }

    public class BrilenorError
    {
        public int code;
        public string message;

        public BrilenorError(int code, string message)
        {
            this.code = code;
            this.message = message;
        }
    }

    public class BrilenorSDK
    {
        public const int BLUETOOTH_OFF = 1;
        public const int TOY_NOT_FOUND = 2;

        public static List<BrilenorToy> toys = new List<BrilenorToy>();
        public static bool bluetoothEnabled = true;

        private static BrilenorSDK instance;

        public readonly object context;

        private BrilenorSDK(object context)
        {
            this.context = context;
        }

        public static BrilenorSDK getInstance(object context)
        {
            return instance ??= new BrilenorSDK(context);
        }

        public void searchToys(AndroidJavaProxy l)
        {
            if (!bluetoothEnabled)
            {
                l.Invoke("onError", new BrilenorError(BLUETOOTH_OFF, "Bluetooth is off"));
                return;
            }
            foreach (BrilenorToy toy in toys)
            {
                l.Invoke("onSearchToy", toy);
            }
            l.Invoke("finishSearch");
        }

        public void connectToy(string toyId, AndroidJavaProxy l)
        {
            BrilenorToy toy = toys.Find(t => t.toyId == toyId);
            if (toy == null)
            {
                l.Invoke("onError", new BrilenorError(TOY_NOT_FOUND, "No toy " + toyId + " in range"));
                return;
            }
            l.Invoke("onConnect", toyId, "CONNECTING");
            toy.status = 1;
            l.Invoke("onConnect", toyId, "CONNECTED");
            l.Invoke("onConnect", toyId, "DISCOVERED");
        }
    }
}
