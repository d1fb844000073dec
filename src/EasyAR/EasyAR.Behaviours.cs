/*
 * Declares nine empty classes, one for each base behaviour. Each class adds no members and takes
 * all of its behaviour from its base.
 */
namespace EasyAR
{
    public class ImageTargetBehaviour : ImageTargetBaseBehaviour { }
    public class ImageTrackerBehaviour : ImageTrackerBaseBehaviour { }
    public class ObjectTargetBehaviour : ObjectTargetBaseBehaviour { }
    public class ObjectTrackerBehaviour : ObjectTrackerBaseBehaviour { }
    public class QRCodeScannerBehaviour : QRCodeScannerBaseBehaviour { }
    public class RealityPlaneBehaviour : RealityPlaneBaseBehaviour { }
    public class RecorderBehaviour : RecorderBaseBehaviour { }
    public class RenderCameraBehaviour : RenderCameraBaseBehaviour { }
    public class VideoPlayerBehaviour : VideoPlayerBaseBehaviour { }
}
