/*
 * On touch, calls PlayAudio on the WordManager singleton; it holds no state.
 */
using UnityEngine;

using UnityEngine.UI;
using DrasaZa.MonoSingleton;
using DrasaZa.InputSystem;

namespace DrasaZa.Word
{
	public class ButtonPlayAudio : UITouchClick
	{
		protected override void _InputFunction ()
		{		
			MonoSingletonDontDestroy<WordManager>.My.PlayAudio ();
		}
	}

}
