/*
 * Declares an enum of eight members in the global namespace, implicitly numbered zero through
 * seven.
 */
using Ionic.Zip;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Profiling;
using UnityEngine.UI;


public enum LEType
{
    Debug,
    Log,
    Error,
    Event,
    Input,
    Pay,
    GuestLogin,
    NormalLogin,
}
