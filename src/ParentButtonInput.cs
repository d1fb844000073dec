/*
 * On touch, calls the library scene manager's ParentButtonInput routine.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

public class ParentButtonInput : UITouchClick 
{
	protected override void _InputFunction()
	{
		LibrarySceneManager.My.ParentButtonInput ();
	}
}
