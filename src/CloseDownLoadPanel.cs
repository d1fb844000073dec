/*
 * On touch, calls the library scene manager's CloseDownLoadPanel routine.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

public class CloseDownLoadPanel : UITouchClick
{
	protected override void _InputFunction()
	{
		LibrarySceneManager.My.CloseDownLoadPanel();
	}
}
