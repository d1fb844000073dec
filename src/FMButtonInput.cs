/*
 * On touch, calls the library scene manager's FMButtonInput routine.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

public class FMButtonInput : UITouchClick 
{
	protected override void _InputFunction()
	{
		LibrarySceneManager.My.FMButtonInput ();
	}
	
}
