/*
 * On touch, calls Button_BookLock on the library scene manager without passing which element was
 * touched.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

namespace DrasaZa.Library
{
	public class Button_BookLock : UITouchClick 
	{
		protected override void _InputFunction()
		{
			LibrarySceneManager.My.Button_BookLock();
		}
	}
}
