// Stand-in for the Unity engine: Handheld — full-screen movies end at once (no video here) and the activity
// indicator is only a flag.
namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0 }
    public enum FullScreenMovieControlMode { Full = 0, CancelOnInput = 2 }
    public enum FullScreenMovieScalingMode { Fill = 3 }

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
