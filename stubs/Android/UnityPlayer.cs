// Stand-in for the Android Java class com.unity3d.player.UnityPlayer (reached by name through
// AndroidJavaClass): its static currentActivity.
using UnityEngine;

namespace AndroidStandIns
{
    /// <summary>The app's Android activity (an opaque context handed to other Java calls).</summary>
    public sealed class Activity
    {
    }

    [JavaClass("com.unity3d.player.UnityPlayer")]
    public sealed class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
    }
}
