/*
 * On touch, runs the library scene manager's DownLoadZipInput coroutine on this component, so the
 * coroutine belongs to this object.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

public class DownLoadZipInput : UITouchClick 
{

    protected override void _InputFunction()
    {
        StartCoroutine(LibrarySceneManager.My.DownLoadZipInput());
    }
}
