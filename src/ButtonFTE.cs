/*
 * On touch, passes the name NewTalent and false to GM, then calls GuidChangeBookShelf on the
 * library scene manager.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DrasaZa.Library;

public class ButtonFTE : UITouchClick 
{
	protected override void _InputFunction()
	{
		GM.My.SetGameObjectSelfActive ("NewTalent", false);
		LibrarySceneManager.My.GuidChangeBookShelf ();
	}
}
