// Stand-in for the Unity engine, which does not run here: only the members the kit calls.
// AndroidJavaObject, AndroidJavaClass and AndroidJavaProxy play Unity's Java bridge, over the
// C# classes of stubs/Java.cs that carry the Java names in place of the Java objects.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimeInitializeLoadType
    {
        BeforeSceneLoad
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        /// <summary>
        /// The load type is dropped in this stub; Unity keeps it in the attribute's loadType
        /// property.
        /// </summary>
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Settable in this stub; in Unity Application.platform is read-only and reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly object javaObject;
        private readonly Type javaClass;

        internal AndroidJavaObject(object javaObject, Type javaClass)
        {
            this.javaObject = javaObject;
            this.javaClass = javaClass;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Instance, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, BindingFlags.Instance, args));
        }

        public T Get<T>(string fieldName)
        {
            return Wrap<T>(Field(fieldName, BindingFlags.Instance));
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        internal static AndroidJavaObject Wrap(object javaObject)
        {
            return javaObject == null ? null : new AndroidJavaObject(javaObject, javaObject.GetType());
        }

        protected object Invoke(string methodName, BindingFlags kind, object[] args)
        {
            object[] javaArgs = args.Select(a => a is AndroidJavaObject o ? o.javaObject : a).ToArray();
            return InvokeMethod(javaClass, kind | BindingFlags.Public, javaObject, methodName, javaArgs);
        }

        /// <summary>
        /// Calls the method of that name and number of parameters, as the bridge finds a method.
        /// </summary>
        internal static object InvokeMethod(Type type, BindingFlags flags, object target, string methodName, object[] args)
        {
            MethodInfo method = type.GetMethods(flags).First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        protected object Field(string fieldName, BindingFlags kind)
        {
            return javaClass.GetField(fieldName, kind | BindingFlags.Public | BindingFlags.NonPublic).GetValue(javaObject);
        }

        protected static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)Wrap(value);
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, Find(className)) { }

        private static Type Find(string className)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new InvalidOperationException("The Java bridge is only available on Android.");
            }
            return typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, BindingFlags.Static, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(Field(fieldName, BindingFlags.Static));
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        /// <summary>
        /// What Java calls: the proxy's own method of that name and parameter count, with each
        /// Java object among the arguments wrapped as Unity's bridge hands it on.
        /// </summary>
        public void Invoke(string methodName, params object[] args)
        {
            object[] wrapped = args.Select(a => a == null || a is string || a.GetType().IsPrimitive ? a : AndroidJavaObject.Wrap(a)).ToArray();
            AndroidJavaObject.InvokeMethod(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, this, methodName, wrapped);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEvent<T0>
    {
        private UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) { listeners += call; }
        public void Invoke(T0 arg0) { listeners?.Invoke(arg0); }
    }

    public abstract class UnityEvent<T0, T1>
    {
        private UnityAction<T0, T1> listeners;
        public void AddListener(UnityAction<T0, T1> call) { listeners += call; }
        public void Invoke(T0 arg0, T1 arg1) { listeners?.Invoke(arg0, arg1); }
    }

    public abstract class UnityEvent<T0, T1, T2>
    {
        private UnityAction<T0, T1, T2> listeners;
        public void AddListener(UnityAction<T0, T1, T2> call) { listeners += call; }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { listeners?.Invoke(arg0, arg1, arg2); }
    }
}

namespace UnityEngine.Android { }

namespace SimpleJSON { }
