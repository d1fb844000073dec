/*
 * On touch, starts the library scene manager's BookInput coroutine on this component, passing this
 * element's GameObject.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

namespace DrasaZa.Library
{
	public class Button_Book : UITouchClick 
	{
		protected override void _InputFunction()
		{
			StartCoroutine(LibrarySceneManager.My.BookInput(gameObject));
		}
	}
}
