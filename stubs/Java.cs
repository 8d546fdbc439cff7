// Stand-in for the Java side, which does not run here: Unity's player activity and the toy
// library com.brilenor.sdklibrary, as C# classes under the Java names that the kit reaches
// through the bridge of stubs/UnityEngine.cs. Only the members the kit calls, and what plays the
// toys in their place: the toys in range are those put in BrilenorSDK.toys, bluetoothEnabled
// turns Bluetooth off, and BrilenorSDK.report is what a toy says by itself.
using System;
using System.Collections.Generic;
using System.Linq;
using java.util;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace java.lang
{
    public class Integer
    {
        private readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public int intValue() { return value; }
    }
}

namespace java.util
{
    public class ArrayList
    {
        private object[] elementData = new object[0];

        public void add(object e)
        {
            Array.Resize(ref elementData, elementData.Length + 1);
            elementData[^1] = e;
        }

        /// <summary>
        /// An index out of range throws IndexOutOfRangeException in this stub, where Java's
        /// ArrayList.get throws IndexOutOfBoundsException.
        /// </summary>
        public object get(int index) { return elementData[index]; }

        public int size() { return elementData.Length; }
    }

    public class HashMap
    {
        private readonly Dictionary<object, object> entries = new Dictionary<object, object>();

        /// <summary>
        /// Dictionary rejects a null key with ArgumentNullException, so put and get with null throw
        /// in this stub, whereas Java's HashMap accepts a null key.
        /// </summary>
        public void put(object key, object value) { entries[key] = value; }

        public object get(object key) { return entries.TryGetValue(key, out object value) ? value : null; }

        /// <summary>
        /// The key set here is a copy taken at the call, unlike Java's keySet, which is a live view
        /// that also shows keys put later.
        /// </summary>
        public Set keySet() { return new Set(entries.Keys.ToList()); }
    }

    public class Set
    {
        private readonly List<object> elements;

        public Set(List<object> elements)
        {
            this.elements = elements;
        }

        public Iterator iterator() { return new Iterator(elements); }
    }

    public class Iterator
    {
        private readonly List<object> elements;
        private int cursor;

        public Iterator(List<object> elements)
        {
            this.elements = elements;
        }

        public bool hasNext() { return cursor < elements.Count; }

        /// <summary>
        /// Past the end this throws ArgumentOutOfRangeException, where Java's Iterator.next throws
        /// NoSuchElementException.
        /// </summary>
        public object next() { return elements[cursor++]; }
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
        public int touchMode;
        public int touchLevel;
        public int[] touchValues = new int[3];
        public int strokeLow;
        public int strokeHigh;
        /// <summary>What START_FEEDBACK reports: a list of maps of Integer values.</summary>
        public ArrayList feedback = new ArrayList();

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
        public const int TOY_NOT_CONNECTED = 3;

        private const int GET_DEVICEINFO = 1;
        private const int GET_BATTERY = 2;
        private const int GET_POSITION = 3;
        private const int START_FEEDBACK = 4;
        private const int GET_TOUCHMODE = 6;
        private const int GET_TOUCH_VALUE = 7;
        private const int GET_TOUCH_LEVEL = 8;
        private const int SET_TOUCHMODE = 110;
        private const int SET_TOUCH_LEVEL = 111;
        private const int SET_TOUCH_VALUE = 202;
        private const string MISSION2 = "OnCallBackMission2Listener";
        private const string SOLACE_PRO = "OnCallBackSolaceProListener";

        public static List<BrilenorToy> toys = new List<BrilenorToy>();
        public static bool bluetoothEnabled = true;

        private static BrilenorSDK instance;

        public readonly object context;
        private readonly List<(string toyId, AndroidJavaProxy listener)> listeners = new List<(string, AndroidJavaProxy)>();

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

        public void addListener(string toyId, AndroidJavaProxy l)
        {
            listeners.Add((toyId, l));
        }

        /// <summary>
        /// What a toy says, by itself or in answer to a command: calls that method on the toy's
        /// listeners of the interface named listenerName.
        /// </summary>
        public void report(string toyId, string listenerName, string method, params object[] args)
        {
            foreach ((string id, AndroidJavaProxy l) in listeners.ToArray())
            {
                if (id == toyId && l.javaInterface == "com.brilenor.sdklibrary.callBack." + listenerName)
                {
                    l.Invoke(method, args);
                }
            }
        }

        public void sendCommand(string toyId, int command, int value)
        {
            BrilenorToy toy = Connected(toyId);
            if (toy == null)
            {
                return;
            }
            switch (command)
            {
                case GET_DEVICEINFO:
                    report(toyId, "OnCallBackDeviceTypListener", "deviceType", toyId, toy);
                    break;
                case GET_BATTERY:
                    report(toyId, "OnCallBackBatteryListener", "battery", toyId, toy.battery);
                    break;
                case GET_POSITION:
                    report(toyId, SOLACE_PRO, "getSite", toy.strokeLow, toy.strokeHigh);
                    break;
                case START_FEEDBACK:
                    report(toyId, toy.type == "solacepro" ? SOLACE_PRO : MISSION2, "touchModeFeedback", toy.feedback);
                    break;
                case GET_TOUCHMODE:
                    report(toyId, MISSION2, "getTouchMode", toy.touchMode);
                    break;
                case GET_TOUCH_VALUE:
                    report(toyId, MISSION2, "getTouchValue", toy.touchValues[0], toy.touchValues[1], toy.touchValues[2]);
                    break;
                case GET_TOUCH_LEVEL:
                    report(toyId, MISSION2, "getTouchLevel", toy.touchLevel);
                    break;
                case SET_TOUCHMODE:
                    toy.touchMode = value;
                    break;
                case SET_TOUCH_LEVEL:
                    toy.touchLevel = value;
                    break;
                default:
                    Accept(toyId, command, value);
                    break;
            }
        }

        public void sendCommand(string toyId, int command, int a, int b)
        {
            BrilenorToy toy = Connected(toyId);
            if (toy != null && Accept(toyId, command, a, b) && command == SET_TOUCH_VALUE)
            {
                toy.touchValues[a - 1] = b;
            }
        }

        public void sendCommand(string toyId, int command, int level, int strokeLow, int strokeHigh)
        {
            BrilenorToy toy = Connected(toyId);
            if (toy != null)
            {
                toy.strokeLow = strokeLow;
                toy.strokeHigh = strokeHigh;
            }
        }

        public void sendCommands(string toyId, int[] commands, int[] values, AndroidJavaProxy l)
        {
            if (ConnectedToy(toyId) == null)
            {
                l.Invoke("onError", NotConnected(toyId));
                return;
            }
            for (int i = 0; i < commands.Length; i++)
            {
                sendCommand(toyId, commands[i], values[i]);
            }
        }

        /// <summary>
        /// The toy when it is connected; else tells its listeners so and gives null.
        /// </summary>
        private BrilenorToy Connected(string toyId)
        {
            BrilenorToy toy = ConnectedToy(toyId);
            if (toy == null)
            {
                report(toyId, "OnSendCommandErrorListener", "sendCommandError", toyId, NotConnected(toyId));
            }
            return toy;
        }

        private static BrilenorToy ConnectedToy(string toyId)
        {
            return toys.Find(t => t.toyId == toyId && t.status == 1);
        }

        private static BrilenorError NotConnected(string toyId)
        {
            return new BrilenorError(TOY_NOT_CONNECTED, "Toy " + toyId + " is not connected");
        }

        /// <summary>
        /// Answers success when each value is from 0 to 20, else an error.
        /// </summary>
        private bool Accept(string toyId, int command, params int[] values)
        {
            bool accepted = values.All(v => v >= 0 && v <= 20);
            if (accepted)
            {
                report(toyId, "OnCommandSuccessListener", "commandSuccess", "Command " + command + " sent to " + toyId);
            }
            else
            {
                report(toyId, "OnCommandErrorListener", "commandError", "Command " + command + " has a value out of 0 to 20");
            }
            return accepted;
        }
    }
}
