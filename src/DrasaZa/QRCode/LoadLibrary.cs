/*
 * Touch handler that, when pressed, calls GM's LoadNextScene with LibraryScene.
 */
using UnityEngine;
using DrasaZa.MonoSingleton;
using DrasaZa.InputSystem;

namespace DrasaZa.QRCode
{
	public class LoadLibrary : UITouchClick
	{
		protected override void _InputFunction ()
		{
			MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
		}
	}
}
