/*
 * Cloud recognizer behaviour that adds no members to CloudRecognizerBaseBehaviour.
 */
using UnityEngine;

namespace EasyAR
{
    public class CloudRecognizerBehaviour : CloudRecognizerBaseBehaviour
    {
    }
}
