/*
 * Camera device behaviour that adds no members to CameraDeviceBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
    public class CameraDeviceBehaviour : CameraDeviceBaseBehaviour
    {
    }
}
