/*
 * Send-code button: reports its GameObject name from SignName, returns 1 from SetFingerNumber, and
 * on touch calls RegisterManager.VerificationCode to validate and send.
 */
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.MonoSingleton;
using DrasaZa.InputSystem;

namespace DrasaZa.Register
{
	public class VerificationCode : UITouchClick
	{		
		public override string SignName ()
		{
			return this.gameObject.name;
		}

		protected override int SetFingerNumber ()
		{			
			return 1;
		}

		protected override void _InputFunction ()
		{						
			MonoSingletonDontDestroy<RegisterManager>.My.VerificationCode ();							
		}

	}
}
