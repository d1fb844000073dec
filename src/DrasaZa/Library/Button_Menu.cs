/*
 * On touch, calls the library scene manager's ChangeOpenStatusInLibraryScene routine.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

namespace DrasaZa.Library
{
	public class Button_Menu : UITouchClick 
	{
		protected override void _InputFunction()
		{
			LibrarySceneManager.My.ChangeOpenStatusInLibraryScene();
		}
	}
}
