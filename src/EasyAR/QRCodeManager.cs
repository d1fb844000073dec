/*
 * Runs the QR scan screen on EasyAR. Awake initializes the AR behaviour and subscribes to camera
 * and tracker events; only the text-message handler stores anything, the decoded text in
 * textMessage. Each frame GetQRCode starts one book lookup when text is pending and checkSwitch is
 * open, and GetBookInfo closes that gate before its request. A good result stores the text as the
 * book id and loads LibraryScene; each failure shows a popup whose retry button reopens the gate
 * and clears the text, so the next scan is looked up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DrasaZa;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using DrasaZa.TalkingData;
using DrasaZa.Apply.Pop;
using UnityEngine.UI;

namespace EasyAR
{
	public class QRCodeManager : MonoBehaviour
	{
		private const string title = "Please\u00A0enter\u00A0KEY\u00A0first!";
		private const string boxtitle = "===PLEASE\u00A0ENTER\u00A0YOUR\u00A0KEY\u00A0HERE===";
		private const string keyMessage = "Steps\u00A0to\u00A0create\u00A0the\u00A0key\u00A0for\u00A0this\u00A0sample:\n\u00A0\u00A01.\u00A0login\u00A0www.easyar.com\n\u00A0\u00A02.\u00A0create\u00A0app\u00A0with\n\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0Name:\u00A0HelloARQRCode\u00A0(Unity)\n\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0Bundle\u00A0ID:\u00A0cn.easyar.samples.unity.helloarqrcode\n\u00A0\u00A03.\u00A0find\u00A0the\u00A0created\u00A0item\u00A0in\u00A0the\u00A0list\u00A0and\u00A0show\u00A0key\n\u00A0\u00A04.\u00A0replace\u00A0all\u00A0text\u00A0in\u00A0TextArea\u00A0with\u00A0your\u00A0key";

		bool startShowMessage;
		bool isShowing;
		/// <summary>
		/// Last decoded text; non-null means a scan is waiting to be looked up or is being handled.
		/// </summary>
		string textMessage;

		/// <summary>
		/// True while no lookup or error popup is active; GetBookInfo sets it false and the retry
		/// buttons set it true.
		/// </summary>
		bool checkSwitch = true;

		public void Start ()
		{			
			// A start time of 0 leaves the title unchanged; otherwise both timestamps are
			// formatted into the trial-period label.
			if (MonoSingletonDontDestroy<ABCGDM>.My.info.data.qrcode_start_time != 0) {
				MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text> ("tital").text = "扫一扫体验期：" + GlobalFunctionStatic.GetTimeByTimeTamp (MonoSingletonDontDestroy<ABCGDM>.My.info.data.qrcode_start_time.ToString ()) + "——" + GlobalFunctionStatic.GetTimeByTimeTamp (MonoSingletonDontDestroy<ABCGDM>.My.info.data.qrcode_end_time.ToString ());
			}

		}

		void Awake ()
		{
			EasyARBehaviour easyar = FindObjectOfType<EasyARBehaviour> ();
			if (easyar.Key.Contains (boxtitle)) {
			}
			// Initialize runs in Awake, before Start, and handlers are attached to every camera
			// and tracker in the builder's lists.
			easyar.Initialize ();
			foreach (var arcamera in ARBuilder.Instance.ARCameraBehaviours) {
				arcamera.TargetFound += OnTargetFound;
				arcamera.TargetLost += OnTargetLost;				
				arcamera.TextMessage += OnTextMessage;
			}
			
			foreach (var tracker in ARBuilder.Instance.ImageTrackerBehaviours) {
				tracker.TargetLoad += OnTargetLoad;
				tracker.TargetUnload += OnTargetUnload;
			}
		}

		public void OnGUI ()
		{
		}

		void OnTargetFound (ARCameraBaseBehaviour arcameraBehaviour, TargetAbstractBehaviour targetBehaviour, Target target)
		{
		}

		void OnTargetLost (ARCameraBaseBehaviour arcameraBehaviour, TargetAbstractBehaviour targetBehaviour, Target target)
		{
		}

		void OnTargetLoad (ImageTrackerBaseBehaviour trackerBehaviour, ImageTargetBaseBehaviour targetBehaviour, Target target, bool status)
		{
		}

		void OnTargetUnload (ImageTrackerBaseBehaviour trackerBehaviour, ImageTargetBaseBehaviour targetBehaviour, Target target, bool status)
		{
		}

		void OnTextMessage (ARCameraBaseBehaviour arcameraBehaviour, string text)
		{		
			// Only stores the text; the lookup starts from Update.
			textMessage = text;
			startShowMessage = true;
		}

		void Update ()
		{			
			GetQRCode ();
		}

		void GetQRCode ()
		{
			// StartCoroutine runs GetBookInfo up to its first yield at once, so checkSwitch is
			// false before the next frame and one scan starts one request.
			if (textMessage != null && checkSwitch) {
			
				PopUICore pop = new PopUICore ();
				pop.InstantiatePopUI (EPopUI.ToostPopUI, EDestoryType.UserDefined, 1f, "正在打开绘本，请稍后…");
				StartCoroutine (GetBookInfo (textMessage));
			}
		}

		public void GetRightQrCode ()
		{
			// textMessage must hold a decimal integer such as "42" for int.Parse; the id and
			// isScanBook are set in ABCGDM before LibraryScene loads.
			MonoSingletonDontDestroy<ABCGDM>.My.haveBookid = int.Parse (textMessage);
			TalkingDataPlugin.TrackEventWithLabel ("TDEvent_QRCode_GetRightQRCode", "default");
			MonoSingletonDontDestroy<ABCGDM>.My.isScanBook = true;
			MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
		}

		public void NetWorkError ()
		{
			PopUICore pop = new PopUICore ();
			// Retry reopens the gate and drops the old text, so the next decoded message triggers
			// a fresh lookup.
			pop.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "网络连接错误", delegate {
				checkSwitch = true;
				textMessage = null;
			}, "重试");
		}

		public void UnknownQrCode ()
		{
			PopUICore pop = new PopUICore ();
			// Same retry reset as NetWorkError.
			pop.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "发现新事物，努力识别中", delegate {
				checkSwitch = true;
				textMessage = null;
			}, "重试");
		}

		public void ServerError ()
		{
			PopUICore pop = new PopUICore ();
			// Same retry reset as NetWorkError.
			pop.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "未知错误", delegate {
				checkSwitch = true;
				textMessage = null;
			}, "重试");
		}
			

		public IEnumerator GetBookInfo (string inputBookID)
		{
			// Set before the first yield so Update cannot start a second request for the same
			// text.
			checkSwitch = false;			
			yield return MonoSingletonDontDestroy<GARTARIX>.My.GetBookInfo (inputBookID, "1", delegate(NetworkingSend n) {
				// Cases are tested in order: all right, then communication failure, then bad
				// information; anything else counts as a server error.
				if (n.webErrorData.IsAllRight ()) {
					GetRightQrCode ();
				} else if (!n.webErrorData.isCommunicationRight) {
					NetWorkError ();
				} else if (!n.webErrorData.isInformationRight) {
					UnknownQrCode ();
				} else {
					ServerError ();
				}
			});		
		}
			
	}
}
