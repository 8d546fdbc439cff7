// Stand-in for the Java side, which does not run here: Unity's player activity and the toy
// library com.brilenor.sdklibrary, as C# classes under the Java names that the kit reaches
// through the bridge of stubs/UnityEngine.cs. Only the members the kit calls.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace com.brilenor.sdklibrary
{
    public class BrilenorSDK
    {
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
    }
}
