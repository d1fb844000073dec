/*
 * When the component starts, it sends a TalkingData event labelled "default" for the pay
 * agreement. It also wires the button so that each press opens the agreement page through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

using DrasaZa.TalkingData;
namespace DrasaZa.Pay
{
    public class Agreement : MonoBehaviour
    {

        
        public Button btn;
        void Start()
        {
            
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_agreement", "default");
            // btn must be assigned before Start runs, because the listener is attached to it here.
            btn.onClick.AddListener(() => { OpenUrl("http://www.readingapp.example/purchaseagreement.html"); });
        }
        void OpenUrl(string url)
        {
            Application.OpenURL(url);
        }
    }

}
