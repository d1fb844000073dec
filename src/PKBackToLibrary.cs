/*
 * On a click, calls PKManager.My.TKEnd and then TKResultPageEnd, and finally
 * GARTARIX.My.LoadLibrary with this component.
 */
using DrasaZa;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using DrasaZa.PK;
using UnityEngine;
public class PKBackToLibrary : UITouchClick
{
    protected override void _InputFunction()
    {
        PKManager.My.TKEnd();
        PKManager.My.TKResultPageEnd();
        GARTARIX.My.LoadLibrary(this);
    }
}
