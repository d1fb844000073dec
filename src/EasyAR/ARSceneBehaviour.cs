/*
 * Scene behaviour that adds no members to ARSceneBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
    public class ARSceneBehaviour : ARSceneBaseBehaviour
    {
    }
}
