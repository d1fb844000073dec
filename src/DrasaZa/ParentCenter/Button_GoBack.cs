/*
 * On a click, calls ParentCenterManager.Button_GoBack, a method with the same name as this class,
 * without arguments.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_GoBack : UITouchClick
    {
        protected override void _InputFunction()
        {
           
            MonoSingleton<ParentCenterManager>.My.Button_GoBack();
        }
    }
}
