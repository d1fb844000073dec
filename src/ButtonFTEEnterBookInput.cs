/*
 * On touch, sets ABCGDM's current input book id to "3" before passing the scene name FTEReadWords
 * to GM.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

public class ButtonFTEEnterBookInput : UITouchClick 
{
	protected override void _InputFunction()
	{
		ABCGDM.My.currentInputBookID = "3";
		GM.My.LoadNextScene ("FTEReadWords");
	}
}
