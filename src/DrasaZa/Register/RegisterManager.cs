/*
 * Drives the phone registration and login screen. Start caches the code field, register button and
 * send-code label, and runs a guest login to choose the title text. Each frame, Update shows the
 * register button only while a code is typed and, while switchRegister is set, counts the
 * send-code label down from a deadline held in time. Sending a code validates the phone, starts a
 * 60-second countdown and posts the number; registering validates again, sends phone and code,
 * stores the result in ABCGDM and routes to a scene chosen by scan, payment and first-login state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using UnityEngine.UI;
using System;
using DrasaZa.Apply.Pop;

namespace DrasaZa.Register
{
	public class RegisterManager : MonoSingletonDontDestroy<RegisterManager>
	{
		/// <summary>
		/// Cached once in Initialization; Update reads them every frame.
		/// </summary>
		InputField InputFieldstring;
		GameObject registerButton;
		Text yanzhengmaText;

		/// <summary>
		/// Absolute deadline in whole seconds of Time.time, set 60 seconds ahead when a code is
		/// sent.
		/// </summary>
		public int time;
		/// <summary>
		/// True while the resend countdown runs; cleared when the countdown reaches zero.
		/// </summary>
		public bool switchRegister;

		void Start ()
		{
			Initialization ();
		}

		void Update ()
		{			
			JudgeVerificationCode ();			
		}

		/// <summary>
		/// 注释输入检测+转账号+获取Info
		/// </summary>
		void Initialization ()
		{
			// The title text is set only after the guest login returns, later than the lookups
			// below.
			StartCoroutine (InitUser ());
			InputFieldstring = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField> ("InputFieldCode");
			registerButton = MonoSingletonDontDestroy<GM>.My.GetGameObject ("ButtonRegister");
			yanzhengmaText = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text> ("TextSendCode");
			switchRegister = false;
			// When isPaySuccess is set, the ReturnButton object is deactivated.
			if (MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess) {				
				MonoSingletonDontDestroy<GM>.My.GetGameObject ("ReturnButton").SetActive (false);
			}
		}

		public IEnumerator InitUser ()
		{				
			yield return MonoSingletonDontDestroy<GARTARIX>.My.PostGuestLogin ();
			// Paid or subscribed (subcribe == 1) users get the bind-phone title; everyone else
			// gets the new-user title.
			if (MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess || MonoSingletonDontDestroy<ABCGDM>.My.guestLogin.data.subcribe == 1) {
				MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text> ("Text_tital").text = " 绑定手机号，账户更安全哦～";
			} else {			
				MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text> ("Text_tital").text = "新用户注册可获得精美绘本、专属学习计划";
			}
		}

		public void GoTOLibrary ()
		{			
			// The toast is kept in toost so the callback can destroy it once AutoLoginAndInitCid
			// finishes, before the scene change.
			GameObject toost = MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.ToostPopUI, EDestoryType.None, 0f, "加载中，请稍等...");
			MonoSingletonDontDestroy<GARTARIX>.My.AutoLoginAndInitCid (delegate {						
				Destroy (toost);				
				MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
			});
		}


		/// <summary>
		/// 判断验证码有无数据进行相应操作
		/// </summary>
		void JudgeVerificationCode ()
		{
			// An empty code field hides the register button again on the next frame.
			if (!string.IsNullOrEmpty (InputFieldstring.text)) {
				registerButton.SetActive (true);
			} else {
				registerButton.SetActive (false);
			}

			if (switchRegister) {
				VerificationCodeTiming ();
			}					
		}

		/// <summary>
		/// 验证码倒计时
		/// </summary>
		void VerificationCodeTiming ()
		{
			// Remaining seconds are time minus the whole-second part of Time.time: sent at 12.7 s,
			// time is 72, so at 30.2 s the label shows 42.
			yanzhengmaText.text = "再次发送(" + (time - (int)Time.time).ToString () + ")";	
			// At zero or below, the send-code button's isOpen is restored, the label is reset and
			// the countdown stops updating it.
			if (time - (int)Time.time <= 0) {				
				MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<VerificationCode> ("TextSendCode").isOpen = true;
				yanzhengmaText.text = "重新发送验证码";
				switchRegister = false;
			}			
		}

		/// <summary>
		/// 识别手机号(正则表达式)
		/// </summary>
		/// <returns><c>true</c>, if phone number was checked, <c>false</c> otherwise.</returns>
		/// <param name="input">Input.</param>
		public bool CheckPhoneNumber (string input)
		{
			// Accepts exactly 11 digits starting with 1 and a second digit of 3, 4, 5, 7 or 8:
			// 13800000000 passes; 12800000000 and 1380000000 fail.
			Regex regex = new Regex (@"^1[34578]\d{9}$");
			return regex.IsMatch (input);
		}


		/// <summary>
		/// 发送给服务器手机号等待短信验证码
		/// </summary>
		public void VerificationCode ()
		{
			string phoneNumber = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField> ("InputFieldPhone").text;
			// The countdown starts as soon as the number is valid, before the send and regardless
			// of its result.
			if (CheckPhoneNumber (phoneNumber)) {
				VerificationCodeState ();
				if (phoneNumber.Length == 11) {
					// The callback is empty, so the send result is not inspected here.
					StartCoroutine (SendPhoneNumber (phoneNumber, delegate(NetworkingSend n) {}));
				}	
			} else if (phoneNumber.Length == 0) {
				EmptyPhoneNumber ();
			} else {
				WrongPhoneNumber ();
			}	
		}

		/// <summary>
		/// 发送手机号
		/// </summary>
		/// <returns>The phone number.</returns>
		/// <param name="phoneNum">Phone number.</param>
		/// <param name="send">Send.</param>
		public IEnumerator SendPhoneNumber (string phoneNum, Action<NetworkingSend> send)
		{						
			// Waits until GARTARIX.PostSendCode finishes, passing send through unchanged.
			yield return MonoSingletonDontDestroy<GARTARIX>.My.PostSendCode (phoneNum, send);
		}

		/// <summary>
		/// 弹框提示输入手机号
		/// </summary>
		void EmptyPhoneNumber ()
		{
			MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "手机号不能为空", delegate {								
			}, "确认");
		}

		/// <summary>
		/// /弹框提示手机号不正确
		/// </summary>
		void WrongPhoneNumber ()
		{
			MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "请输入正确的手机号", delegate {								
			}, "确认");
		}

		/// <summary>
		/// 发送验证码按钮的状态-倒计时+点击
		/// </summary>
		void VerificationCodeState ()
		{
			// The deadline is the current whole second plus 60, which VerificationCodeTiming
			// counts down to.
			MonoSingletonDontDestroy<RegisterManager>.My.time = (int)Time.time + 60;
			MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text> ("TextSendCode").text = "重新发送验证码";
			// VerificationCodeTiming sets this back to true when the countdown ends.
			MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<VerificationCode> ("TextSendCode").isOpen = false;
			MonoSingletonDontDestroy<RegisterManager>.My.switchRegister = true;
		}

		/// <summary>
		/// 提交宝贝信息,注册
		/// </summary>
		/// <returns>The commit child info.</returns>
		public IEnumerator ButtonCommitChildInfo ()
		{						
			string childName = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField> ("InputFieldNameChildrenInformation").text;			
			// Only a name of 3 to 20 characters proceeds; otherwise JudgeNameLength has already
			// shown a toast and the coroutine ends.
			if (JudgeNameLength (childName)) {
				string sex = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text> ("Text_Sex").text;			
				int sexint = JudgeSex (sex);
				Dropdown dropdown = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown> ("DropdownPreschoolChildrenInformation");
				int ageIndex = dropdown.value;			
				// The fetched data replaces ABCGDM.info, which the login routing and QRCodeManager
				// read.
				yield return MonoSingletonDontDestroy<GARTARIX>.My.GetInfo (delegate(NetworkingSend data) {								
					MonoSingletonDontDestroy<ABCGDM>.My.info = data.Get<Info, SwitchJson> ();					
				});				
			}
		}

		/// <summary>
		/// Maps the gender label text to a code: 男 gives 1, 女 gives 2, any other text, including
		/// empty, gives 0.
		/// </summary>
		public int JudgeSex (string sex)
		{
			int sexInt = 0;
			if (sex == "男") {
				sexInt = 1;
			} else if (sex == "女") {
				sexInt = 2;
			} 
			return sexInt;
		}

		void IncompleteInformation ()
		{
			MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0.5f, string.Empty, "请填写宝贝昵称", delegate {								
			}, "确认");

		}

		/// <summary>
		/// Length counts UTF-16 chars, 3 to 20 inclusive: "Tom" passes, "Al" and a 21-char name get
		/// a toast and false.
		/// </summary>
		bool JudgeNameLength (string Name)
		{
			if (Name.Length > 20 || Name.Length < 3) {
				MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.ToostPopUI, EDestoryType.UserDefined, 1f, "请输入正确昵称", string.Empty);
				return false;
			}			
			return true;
		}

		/// <summary>
		/// 判断输入手机与验证码,正确给服务器发送输入信息
		/// </summary>
		/// <returns>The register.</returns>
		public IEnumerator ButtonRegister ()
		{								
			string phoneNum = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField> ("InputFieldPhone").text;

										
			// Checks run empty first, then pattern, so an empty field never reaches the regex.
			if (phoneNum.Length == 0) {
				FillEmptyPhoneNumber ();
			} else if (!CheckPhoneNumber (phoneNum)) {
				FillWrongPhoneNumber ();				
			} else {							
				string code = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField> ("InputFieldCode").text;												
				// The indicator is stopped inside the network callbacks below.
				Handheld.StartActivityIndicator ();
				// Paid users bind the phone with PostPhoneGuestRegister; others go through
				// PhoneLogin.
				if (MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess) {
					yield return MonoSingletonDontDestroy<GARTARIX>.My.PostPhoneGuestRegister (phoneNum, code, delegate(NetworkingSend data) {
						// The parsed response replaces ABCGDM.login before JudgeLoginInfo reads
						// it.
						MonoSingletonDontDestroy<ABCGDM>.My.login = data.Get<Login, SwitchJson> ();
						JudgeLoginInfo ();
						Handheld.StopActivityIndicator ();
					});
					// Runs after the request finishes, so it reads the login the callback stored;
					// any code other than 200 shows the bind-unregistered-phone popup.
					if (MonoSingletonDontDestroy<ABCGDM>.My.login.code != 200) {
						MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.MidiumPopUI_one, EDestoryType.First, 0f, string.Empty, "小主，检测到您已付费，\n\n请绑定未注册的手机号，以便更安全地使用。", delegate {								
						}, "确认");
					}

				} else {					
					// The completion callback routes through JudgeLoginInfo and stops the
					// indicator.
					yield return MonoSingletonDontDestroy<GARTARIX>.My.PhoneLogin (phoneNum, code, null, delegate {
						JudgeLoginInfo ();
						Handheld.StopActivityIndicator ();
					});
				}
			}
		}

		void FillEmptyPhoneNumber ()
		{
			MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "手机号不能为空", delegate {								
			}, "确认");
		}

		void FillWrongPhoneNumber ()
		{
			MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "请输入正确的手机号", delegate {								
			}, "确认");
		}

		void WrongVerifyCode ()
		{
			MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI (EPopUI.SmallPopUI, EDestoryType.First, 0f, string.Empty, "请输入正确的验证码", delegate {								
			}, "确认");
		}

		/// <summary>
		/// 判断目前Info是否为空
		/// </summary>
		/// <returns>The login info.</returns>
		void JudgeLoginInfo ()
		{									
			if (MonoSingletonDontDestroy<ABCGDM>.My.login != null || MonoSingletonDontDestroy<ABCGDM>.My.info != null) {				
				// An empty baby_name marks a first login, which calls RegisterData instead of
				// LoginData.
				if (string.IsNullOrEmpty (MonoSingletonDontDestroy<ABCGDM>.My.login.data.baby_name)) {
					// Cid is grade plus 3 in both branches, so grade 0 gives Cid 3.
					MonoSingletonDontDestroy<ABCGDM>.My.Cid = MonoSingletonDontDestroy<ABCGDM>.My.login.data.grade + 3;
					FirstLoginAccount ();
				} else {					
					MonoSingletonDontDestroy<ABCGDM>.My.Cid = MonoSingletonDontDestroy<ABCGDM>.My.login.data.grade + 3;
					NotForTheFirstTimeLoginAccount ();
				}
			}
		}

		void FirstLoginAccount ()
		{
			Debug.Log ("ForTheFirstTimeLoginAccount");
			MonoSingletonDontDestroy<GARTARIX>.My.RegisterData ();
			// Scan-started logins go to LibraryScene when spare_date is 0, else to QRCode; paid
			// users go to ParentCenter; all others count a login and go to LibraryScene.
			if (MonoSingletonDontDestroy<ABCGDM>.My.isScanGoLogin) {				
				Debug.Log (MonoSingletonDontDestroy<ABCGDM>.My.info.data.spare_date);
				if (MonoSingletonDontDestroy<ABCGDM>.My.info.data.spare_date == 0) {
					MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
				} else {
					// Clearing the flag means a later login is not routed as a scan again.
					MonoSingletonDontDestroy<ABCGDM>.My.isScanGoLogin = false;
					MonoSingletonDontDestroy<GM>.My.LoadNextScene ("QRCode");
				}

			} else if (MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess) {
				MonoSingletonDontDestroy<GM>.My.LoadNextScene ("ParentCenter");
			} else {								
				MonoSingletonDontDestroy<GARTARIX>.My.AddLoginTimes ();
				MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
			}			
		}

		void NotForTheFirstTimeLoginAccount ()
		{					
			Debug.Log ("NotForTheFirstTimeLoginAccount");
			MonoSingletonDontDestroy<GARTARIX>.My.LoginData ();				
			// Same routing as FirstLoginAccount; only the preceding LoginData call differs.
			if (MonoSingletonDontDestroy<ABCGDM>.My.isScanGoLogin) {
				if (MonoSingletonDontDestroy<ABCGDM>.My.info.data.spare_date == 0) {
					MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
				} else {
					MonoSingletonDontDestroy<ABCGDM>.My.isScanGoLogin = false;
					MonoSingletonDontDestroy<GM>.My.LoadNextScene ("QRCode");
				}
			} else if (MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess) {
				MonoSingletonDontDestroy<GM>.My.LoadNextScene ("ParentCenter");
			} else {
				MonoSingletonDontDestroy<GARTARIX>.My.AddLoginTimes ();
				MonoSingletonDontDestroy<GM>.My.LoadNextScene ("LibraryScene");
			}
		}

	}
}
