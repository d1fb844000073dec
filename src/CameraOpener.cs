/*
 * Starts a coroutine that asks for webcam and microphone permission and stops if webcam access is
 * refused; otherwise it reads the list of camera devices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraOpener : MonoBehaviour
{

	void Start ()
	{
		StartCoroutine (OpenCamera ());
	}

	void Update ()
	{
		
	}

	IEnumerator OpenCamera ()
	{
		yield return Application.RequestUserAuthorization (UserAuthorization.WebCam | UserAuthorization.Microphone);
		if (!Application.HasUserAuthorization (UserAuthorization.WebCam)) {
			yield break;
		}
		WebCamDevice[] devices = WebCamTexture.devices;
	}
}
