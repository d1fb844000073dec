/*
 * Scene tracker behaviour that adds no members to ARSceneTrackerBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
    public class ARSceneTrackerBehaviour : ARSceneTrackerBaseBehaviour
    {
    }
}
