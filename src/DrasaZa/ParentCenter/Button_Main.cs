/*
 * On a click, sends this GameObject's name to ParentCenterManager.Button_Main, so renaming the
 * object changes what the manager gets.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_Main: UITouchClick
    {
        protected override void _InputFunction()
        {

            MonoSingleton<ParentCenterManager>.My.Button_Main(gameObject.name);
        }
    }
}
