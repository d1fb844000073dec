/*
 * On touch, starts RegisterManager's ButtonRegister routine as a coroutine owned by this button's
 * component rather than by the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.MonoSingleton;
using DrasaZa.InputSystem;
using DrasaZa.Networking;

namespace DrasaZa.Register
{
	public class ButtonRegister : UITouchClick
	{

		protected override void _InputFunction ()
		{									
			StartCoroutine (MonoSingletonDontDestroy<RegisterManager>.My.ButtonRegister ());

		}
	}
}
