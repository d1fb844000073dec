/*
 * A MonoBehaviour whose Start and Update methods are empty, so attaching it adds no behaviour.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DrasaZa.MonoSingleton;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649
public class ButtonFTELock : MonoBehaviour
{
    void Start()
    {
    }
    
    void Update()
    {    
    }
}
