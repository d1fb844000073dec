using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Library
{
    /// <summary>
    /// Opens the parent centre from the library through GARTARIX.
    /// </summary>
    public class Button_GOTOParentCenter : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingletonDontDestroy<GARTARIX>.My.ButtonGoToParentCenter();
        }
    }
}
