/*
 * Calls the library scene manager's BuyNow routine whenever this element is touched.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa;
using DG.Tweening;
using DrasaZa.Library;

public class ButtonBuyNow : UITouchClick 
{
	protected override void _InputFunction()
	{
		LibrarySceneManager.My.BuyNow ();
	}
}
