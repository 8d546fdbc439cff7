/*
 * Connects a Unity app to an Android Java SDK. A hook that runs before the first scene loads
 * starts the SDK, but only on Android. Each AndroidJavaProxy subclass implements the Java callback
 * interface named in its base constructor. Unity calls its private methods by name when Java
 * fires, and they turn Java objects, getters, fields and lists of maps into C# values before
 * passing them to delegates. Those delegates are set through initCallback or initCallBack. Until
 * that call, every null check drops the event with no error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Brilenor.UnityKit.Android
{
    /// <summary>
    /// Holds the startup hook that Unity finds through its RuntimeInitializeOnLoadMethod attribute,
    /// so nothing has to call it by hand.
    /// </summary>
    public class JavaInterface
    {
        /// <summary>
        /// AwakeAndroidSDK is called before the Scene is loaded
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void AwakeAndroidSDK()
        {
            // Java classes exist only in an Android player, so the editor and other platforms skip
            // the SDK call.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                // BeforeSceneLoad means this runs before the first scene's objects get Awake, so
                // scene scripts can rely on the SDK having been started.
                ZenveLinSDK.SceneAwake();
            }
        }
    }

    /// <summary>
    /// Plain data holder for one search result, filled by OnSearchToyListener.onSearchToy.
    /// </summary>
    public class ZenveLinToy
    {
        public string toyId;
        public int version;
        public string type;
        /// <summary>
        /// battery starts at -1 and rssi at 50, but onSearchToy overwrites both from Java getters.
        /// toyVersion is not set there; the device-type callback carries it separately.
        /// </summary>
        public int battery = -1;
        public bool connected;
        public int rssi = 50;
        public string deviceName;
        public string uuid;
        public string toyVersion;
        public string macAddress;
    }

    /// <summary>
    /// Receives search results one toy at a time, plus an error event and an end-of-search signal.
    /// </summary>
    internal class OnSearchToyListener : AndroidJavaProxy
    {
        public Action<string, string> onErrorEvent;
        public Action<ZenveLinToy> onSearchToyEvent;
        public Action onFinishSearch;

        /// <summary>
        /// Any of the three delegates may be null; the matching Java event is then ignored.
        /// </summary>
        public void initCallback(Action<string, string> error, Action<ZenveLinToy> get, Action finish)
        {
            this.onErrorEvent = error;
            this.onSearchToyEvent = get;
            this.onFinishSearch = finish;
        }
        
        /// <summary>
        /// The string is the fully qualified Java interface; Unity's proxy forwards calls on it to
        /// same-named methods here.
        /// </summary>
        public OnSearchToyListener() : base("com.brilenor.sdklibrary.callBack.OnSearchToyListener")
        {
        }

        /// <summary>
        /// Reads the code and message fields directly with Get, not through getters. The int code
        /// becomes a string so the delegate takes a string pair.
        /// </summary>
        void onError(AndroidJavaObject o)
        {
            if (onErrorEvent != null)
            {
                onErrorEvent(o.Get<int>("code").ToString(), o.Get<string>("message"));
            }
        }

        /// <summary>
        /// Copies values through Java getter methods into a new ZenveLinToy before raising the
        /// event, so the C# side holds no Java reference.
        /// </summary>
        void onSearchToy(AndroidJavaObject o)
        {
            ZenveLinToy toy = new ZenveLinToy();
            toy.toyId = o.Call<string>("getToyId");
            toy.version = o.Call<int>("getVersion");
            toy.type = o.Call<string>("getType");
            toy.deviceName = o.Call<string>("getDeviceName");
            toy.battery = o.Call<int>("getBattery");
            // getStatus is mapped to a bool: 1 gives connected = true; 0 or any other value gives
            // false.
            toy.connected = o.Call<int>("getStatus") == 1;
            toy.rssi = o.Call<int>("getRssi");
            toy.uuid = o.Call<string>("getUuid");
            toy.macAddress = o.Call<string>("getMacAddress");
            if (onSearchToyEvent != null)
            {
                onSearchToyEvent(toy);
            }
        }

        private string GetNullStringValue(AndroidJavaObject o, string key)
        {
            AndroidJavaObject value = o.Get<AndroidJavaObject>(key);
            return value != null ? value.Get<string>(key) : "";
        }

        private int GetNullIntValue(AndroidJavaObject o, string key)
        {
            AndroidJavaObject value = o.Get<AndroidJavaObject>(key);
            return value != null ? value.Get<int>(key) : 0;
        }

        /// <summary>
        /// Takes no arguments and only relays that the search has finished.
        /// </summary>
        void finishSearch()
        {
            if (onFinishSearch != null)
            {
                onFinishSearch();
            }
        }
    }

    /// <summary>
    /// Relays connection state changes and connection errors for a toy.
    /// </summary>
    internal class OnConnectListener : AndroidJavaProxy
    {
        private Action<string, string> onConnectFunc;
        private Action<string, string> onErrorFunc;
        public void initCallBack(Action<string, string> funConnect, Action<string, string> funError)
        {
            this.onConnectFunc = funConnect;
            this.onErrorFunc = funError;
        }
        
        public OnConnectListener() : base("com.brilenor.sdklibrary.callBack.OnConnectListener") {}
        
        /// <summary>
        /// toyId and status arrive as Java strings and are passed through unchanged.
        /// </summary>
        void onConnect(string toyId, string status)
        {
            if (onConnectFunc != null)
            {
                onConnectFunc(toyId, status);
            }
        }
        
        /// <summary>
        /// Reads code and message as string fields of the Java error object and forwards them as a
        /// pair.
        /// </summary>
        void onError(AndroidJavaObject o)
        {
            if (onErrorFunc != null)
            {
                onErrorFunc(o.Get<string>("code"), o.Get<string>("message"));
            }
        }
    }

    /// <summary>
    /// Reports a failed command together with the id of the toy it was sent to.
    /// </summary>
    internal class OnSendCommandErrorListener : AndroidJavaProxy
    {
        private Action<string, string, string> onSendCommandErrorFunc;
        public void initCallBack(Action<string, string, string> onSendCommandError)
        {
            onSendCommandErrorFunc = onSendCommandError;
        }
        public OnSendCommandErrorListener() : base("com.brilenor.sdklibrary.callBack.OnSendCommandErrorListener") {}
        
        /// <summary>
        /// The delegate gets three strings: the toy id, then the error's code and message fields.
        /// </summary>
        void sendCommandError(String toyId, AndroidJavaObject brilenorError)
        {
            if(onSendCommandErrorFunc != null)
            {
                onSendCommandErrorFunc(toyId, brilenorError.Get<string>("code"), brilenorError.Get<string>("message"));
            }
        }
    }

    /// <summary>
    /// Delivers type, address and version details for a toy as a DeviceTypeUpdateInfo.
    /// </summary>
    internal class OnCallBackDeviceTypeListener : AndroidJavaProxy
    {
        public void initCallBack(Action<string, DeviceTypeUpdateInfo> func){ onCallBackDeviceTypListenerFunc = func;}
        private Action<string, DeviceTypeUpdateInfo> onCallBackDeviceTypListenerFunc;
        /// <summary>
        /// The proxy binds to the Java interface spelled in this string, not to the C# class name.
        /// </summary>
        public OnCallBackDeviceTypeListener() : base("com.brilenor.sdklibrary.callBack.OnCallBackDeviceTypListener") {}
        
        /// <summary>
        /// The four getters are called before the null check, so the Java calls happen even when no
        /// delegate is set.
        /// </summary>
        void deviceType(String toyId, AndroidJavaObject brilenorToy)
        {
            string type = brilenorToy.Call<string>("getType");
            string macAddress = brilenorToy.Call<string>("getMacAddress");
            int version = brilenorToy.Call<int>("getVersion");
            string toyVersion = brilenorToy.Call<string>("getToyVersion");
            if (onCallBackDeviceTypListenerFunc != null)
            {
                onCallBackDeviceTypListenerFunc(toyId, new DeviceTypeUpdateInfo()
                {
                    type = type, macAddress = macAddress, version = version, toyVersion = toyVersion
                });
            }
               
        }
    }

    /// <summary>
    /// Forwards a toy's battery reading as the int Java supplies, with no scaling.
    /// </summary>
    internal class OnCallBackBatteryListener : AndroidJavaProxy
    {
        public void initCallBack(Action<String, int> func)
        {
            this.onCallBackBatteryListener = func;
        }
        private Action<String, int> onCallBackBatteryListener;
        public OnCallBackBatteryListener() : base("com.brilenor.sdklibrary.callBack.OnCallBackBatteryListener") {}
        
        void battery(String toyId, int battery)
        {
            if(onCallBackBatteryListener != null)
            {
                onCallBackBatteryListener(toyId, battery);
            }
        }
    }

    /// <summary>
    /// Forwards a toy's light status as a raw int; this code gives its values no meaning.
    /// </summary>
    internal class OnCallBackLightStatusListener : AndroidJavaProxy
    {
        public void initCallBack(Action<String, int> func)
        {
            this.onCallBackLightStatusListener = func;
        }
        private Action<String, int> onCallBackLightStatusListener;
        public OnCallBackLightStatusListener() : base("com.brilenor.sdklibrary.callBack.OnCallBackLightStatusListener") {}
        
        void lightStatus(string toyId, int status)
        {
            if(onCallBackLightStatusListener != null)
            {
                onCallBackLightStatusListener(toyId, status);
            }
        }
    }

    /// <summary>
    /// Relays a success message string from Java for a command.
    /// </summary>
    internal class OnCommandSuccessListener : AndroidJavaProxy
    {
        public void initCallBack(Action<String> func)
        {
            this.onCommandSuccessListener = func;
        }
        private Action<String> onCommandSuccessListener;

        public OnCommandSuccessListener() : base("com.brilenor.sdklibrary.callBack.OnCommandSuccessListener") {}
        
        void commandSuccess(String msg)
        {
            if(onCommandSuccessListener != null)
            {
                onCommandSuccessListener(msg);
            }
        }
    }

    /// <summary>
    /// Relays a failure message string from Java for a command; it carries no toy id or code.
    /// </summary>
    internal class OnCommandErrorListener : AndroidJavaProxy
    {
        public void initCallBack(Action<String> func)
        {
            onCommandErrorListener = func;
        }
        private Action<String> onCommandErrorListener;
        public OnCommandErrorListener() : base("com.brilenor.sdklibrary.callBack.OnCommandErrorListener") {}
        
        void commandError(String msg)
        {
            if(onCommandErrorListener != null)
            {
                onCommandErrorListener(msg);
            }
        }
    }

    /// <summary>
    /// General error channel: the int code field is turned into a string, as in
    /// OnSearchToyListener.onError.
    /// </summary>
    internal class OnErrorListener : AndroidJavaProxy
    {
        private Action<string, string> onErrorListener;
        public void initCallBack(Action<string, string> func){ this.onErrorListener = func;}
        public OnErrorListener() : base("com.brilenor.sdklibrary.callBack.OnErrorListener") {}
        
        void onError(AndroidJavaObject error)
        {
            if(onErrorListener != null)
            {
                onErrorListener(error.Get<int>("code").ToString(),error.Get<string>("message"));
            }
        }
    }

    /// <summary>
    /// Handles four Mission2 events: touch mode, a list of direction, speed and position feedback,
    /// three strength values and a touch level.
    /// </summary>
    internal class OnCallBackMission2Listener : AndroidJavaProxy
    {
        private Action<TouchModeOfMission2> onGetTouchMode;
        private Action<List<FeedBackDataForMission2>> onGetResult;
        private Action<int, int, int> onGetStrengths;
        private Action<int> onGetTouchLevel;
        
        public OnCallBackMission2Listener() : base("com.brilenor.sdklibrary.callBack.OnCallBackMission2Listener") {}
        
        public void initCallBack(Action<TouchModeOfMission2> onGetTouchMode, Action<List<FeedBackDataForMission2>> onGetResult, Action<int, int, int> onGetStrengths,Action<int> onGetTouchLevel)
        {
            this.onGetTouchMode = onGetTouchMode;
            this.onGetResult = onGetResult;
            this.onGetStrengths = onGetStrengths;
            this.onGetTouchLevel = onGetTouchLevel;
        }
        
        /// <summary>
        /// The int is cast to TouchModeOfMission2 with no range check. A value with no named member
        /// still arrives as that number in the enum type.
        /// </summary>
        void getTouchMode(int touchMode)
        {
            if(onGetTouchMode != null)
            {
                onGetTouchMode((TouchModeOfMission2)touchMode);
            }
        }

        void touchModeFeedback(AndroidJavaObject list)
        {
            List<FeedBackDataForMission2> resultOfMission2 = new List<FeedBackDataForMission2>();
            // The item count comes from the list's size() method, and each index is fetched
            // with get(i).
            int size = list.Call<int>("size");
            for (int i = 0; i < size; i++)
            {
                // Each item is read as a map: its keys are walked and get(key) looks up the value.
                // The item is disposed with the key set, iterator and values.
                using (AndroidJavaObject item = list.Call<AndroidJavaObject>("get", i))
                using (AndroidJavaObject keySet = item.Call<AndroidJavaObject>("keySet")) 
                using (AndroidJavaObject iterator = keySet.Call<AndroidJavaObject>("iterator"))
                {
                    // A new record per item; any of the three keys missing from the map leaves
                    // that field at its default.
                    FeedBackDataForMission2 data = new FeedBackDataForMission2();

                    while (iterator.Call<bool>("hasNext"))
                    {
                        string key = iterator.Call<string>("next");
                        // Each value is disposed after use, so long maps don't pile up local Java
                        // references.
                        using (AndroidJavaObject value = item.Call<AndroidJavaObject>("get", key))
                        {
                            if (value != null)
                            {
                                // Assumes every non-null value answers intValue, as a
                                // java.lang.Number does. For example, {direction=1, speed=3} gives
                                // direction 1, speed 3 and position left at its default.
                                int intValue = value.Call<int>("intValue");
                                // Keys other than direction, speed and position are read but
                                // ignored.
                                if (key == "direction")
                                {
                                    data.direction = intValue;
                                }
                                else if (key == "speed")
                                {
                                    data.speed = intValue;
                                }
                                else if (key == "position")
                                {
                                    data.position = intValue;
                                }
                            }
                        }
                    }
                    // The record is added even when no known key matched, so the result has one
                    // entry per Java item.
                    resultOfMission2.Add(data);
                }
            }
            // The delegate is called once, after the whole list has been converted, never per
            // item.
            if(onGetResult != null)
            {
                onGetResult(resultOfMission2);
            }
        }

        /// <summary>
        /// Three strength values are passed through in the order Java sends them.
        /// </summary>
        void getTouchValue(int strength1, int strength2, int strength3)
        {
            if(onGetStrengths != null)
            {
                onGetStrengths(strength1, strength2, strength3);
            }
        }

        /// <summary>
        /// The touch level is passed on as the raw int from Java.
        /// </summary>
        void getTouchLevel(int level)
        {
            if(onGetTouchLevel != null)
            {
                onGetTouchLevel(level);
            }
        }
    }

    /// <summary>
    /// Handles SolacePro events: a two-int site report and a feedback list shaped like Mission2's.
    /// </summary>
    internal class OnCallBackSolaceProListener : AndroidJavaProxy
    {
        private Action<int, int> getSiteCallback;
        
        private Action<List<FeedBackDataForSolacePro>> onGetResult;

        public OnCallBackSolaceProListener() : base("com.brilenor.sdklibrary.callBack.OnCallBackSolaceProListener") {}

        public void initCallBack(Action<int, int> getSiteCallback, Action<List<FeedBackDataForSolacePro>> onGetResult)
        {
            this.getSiteCallback = getSiteCallback;
            this.onGetResult = onGetResult;
        }

        /// <summary>
        /// var1 and var2 are forwarded unchanged; this code gives them no meaning.
        /// </summary>
        void getSite(int var1, int var2)
        {
            if(getSiteCallback != null)
            {
                getSiteCallback(var1, var2);
            }
        }

        void touchModeFeedback(AndroidJavaObject list)
        {
            List<FeedBackDataForSolacePro> result = new List<FeedBackDataForSolacePro>();
            // Same parsing as the Mission2 feedback: the count comes from size(), and each
            // item is a map whose numeric values fill direction, speed and position.
            int size = list.Call<int>("size");
            for (int i = 0; i < size; i++)
            {
                using (AndroidJavaObject item = list.Call<AndroidJavaObject>("get", i))
                using (AndroidJavaObject keySet = item.Call<AndroidJavaObject>("keySet")) 
                using (AndroidJavaObject iterator = keySet.Call<AndroidJavaObject>("iterator"))
                {
                    // Fields for keys missing from the map stay at their defaults, and the record
                    // is still added.
                    FeedBackDataForSolacePro data = new FeedBackDataForSolacePro();
                    while (iterator.Call<bool>("hasNext"))
                    {
                        string key = iterator.Call<string>("next");
                        using (AndroidJavaObject value = item.Call<AndroidJavaObject>("get", key))
                        {
                            if (value != null)
                            {
                                // Each non-null value must answer intValue; a null value is
                                // skipped.
                                int intValue = value.Call<int>("intValue");
                                if (key == "direction")
                                {
                                    data.direction = intValue;
                                }
                                else if (key == "speed")
                                {
                                    data.speed = intValue;
                                }
                                else if (key == "position")
                                {
                                    data.position = intValue;
                                }
                            }
                        }
                    }
                    result.Add(data);
                }
            }
            // The full list is delivered in a single call once the loop ends.
            if(onGetResult != null)
            {
                onGetResult(result);
            }
        }
    }
}
