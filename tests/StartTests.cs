using Brilenor.UnityKit.Android;
using com.brilenor.sdklibrary;
using com.unity3d.player;
using UnityEngine;
using Xunit;

// The kit and its stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brilenor.UnityKit.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsTheKitOnlyOnAndroid()
        {
            // Off Android the bridge throws at its first Java call, so this returns only if none is made.
            Application.platform = RuntimePlatform.WindowsEditor;
            JavaInterface.AwakeAndroidSDK();

            Application.platform = RuntimePlatform.Android;
            JavaInterface.AwakeAndroidSDK();
            Assert.Same(UnityPlayer.currentActivity, BrilenorSDK.getInstance(null).context);
        }
    }
}
