/*
 * When the component starts, wires the assigned button so each click opens the agreement page URL
 * with Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrasaZa.Register
{	
	public class PrivacyStrategy : MonoBehaviour
	{
		public Button btn;

		void Start ()
		{	
			btn.onClick.AddListener (() => { OpenUrl ("http://www.bookapp.example/agreement.html"); });
		}

		void OpenUrl (string url)
		{
			Application.OpenURL (url);
		}
	}
}
