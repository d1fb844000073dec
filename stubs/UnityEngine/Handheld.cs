// Stand-in for the Unity engine: Handheld — full-screen movies end at once (no video here) and the activity
// indicator is only a flag.
namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public class Handheld
    {
        internal static bool ActivityIndicatorShown;
        internal static AndroidActivityIndicatorStyle ActivityIndicatorStyle = AndroidActivityIndicatorStyle.DontShow;

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => true;

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) => true;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { ActivityIndicatorStyle = style; }
        public static void StartActivityIndicator() { ActivityIndicatorShown = true; }
        public static void StopActivityIndicator() { ActivityIndicatorShown = false; }
    }
}
