/*
 * On a click, passes this component's GameObject name to ParentCenterManager.ButtonForDate, so the
 * object's name carries the value.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class TimeButtonInput : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.ButtonForDate(this.name);
        }
    }
}
