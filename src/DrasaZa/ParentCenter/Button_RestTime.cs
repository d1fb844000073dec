/*
 * On a click, hands this GameObject to ParentCenterManager.ButtonRestTime, passing the object
 * itself rather than its name.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_RestTime : UITouchClick
    {
        protected override void _InputFunction()
        {

            MonoSingleton<ParentCenterManager>.My.ButtonRestTime(this.gameObject);
        }
    }
}
