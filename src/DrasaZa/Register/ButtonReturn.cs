/*
 * On touch, clears this button's isOpen flag, then calls RegisterManager's GoTOLibrary.
 */
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.MonoSingleton;
using DrasaZa.InputSystem;

namespace DrasaZa.Register
{
	public class ButtonReturn : UITouchClick
	{

		protected override void _InputFunction ()
		{
			isOpen = false;
			MonoSingletonDontDestroy<RegisterManager>.My.GoTOLibrary ();
		}
	}
}
