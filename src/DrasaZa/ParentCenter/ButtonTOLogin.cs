/*
 * On touch, passes Login and VisitorLogin to GARTARIX's SetTalkingDataEvent, then calls its
 * ButtonGotoLogin.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

namespace DrasaZa.ParentCenter
{
	public class ButtonTOLogin : UITouchClick
	{
		protected override void _InputFunction()
		{
			GARTARIX.My.SetTalkingDataEvent("Login", "VisitorLogin");
			GARTARIX.My.ButtonGotoLogin ();
		}
	}
}
