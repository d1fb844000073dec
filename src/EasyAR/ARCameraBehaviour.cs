/*
 * Camera behaviour that adds no members to ARCameraBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
    public class ARCameraBehaviour : ARCameraBaseBehaviour
    {
    }
}
