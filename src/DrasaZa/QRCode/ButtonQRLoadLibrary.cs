/*
 * On touch, plays the "back" sound through ABCGDM, records a labeled analytics event, then calls
 * GM's LoadNextScene with LibraryScene, in that order.
 */
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.MonoSingleton;
using DrasaZa.InputSystem;
using DrasaZa.TalkingData;

namespace DrasaZa.QRCode
{
	public class ButtonQRLoadLibrary : UITouchClick
	{		
		protected override void _InputFunction ()
		{			
			MonoSingletonDontDestroy<ABCGDM>.My.PlayAudio ("back");
			TalkingDataPlugin.TrackEventWithLabel ("TDEvent_QRCode_back", "default");
			MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
		}

	}
}
