// Stand-in for the Unity engine: plain UnityEngine enums that src and the stand-ins use (Unity's numeric values).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum AudioType
    {
        MPEG = 13, WAV = 20,
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2,
    }

    public enum LogType
    {
        Error = 0, Warning = 2, Log = 3, Exception = 4,
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
    }

    public enum TouchPhase
    {
        Began = 0, Moved = 1, Stationary = 2, Ended = 3,
    }

    public enum KeyCode
    {
        Escape = 27,
    }
}
