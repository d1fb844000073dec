/*
 * On touch, calls the library scene manager's GuidEnterBook step.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DG.Tweening;
using DrasaZa.Library;

public class ButtonFTEOpenBookInput : UITouchClick 
{
	protected override void _InputFunction()
	{
		LibrarySceneManager.My.GuidEnterBook ();	
	}
}
