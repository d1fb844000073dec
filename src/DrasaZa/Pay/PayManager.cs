/*
 * Drives a membership purchase screen: after commodity data arrives it binds two product choices
 * to price-list entries, builds coupon cards matching the selected product's type, and keeps the
 * price and discount labels in step with the chosen product and coupon. Paying creates an order on
 * the server, asks the user to jump to WeChat, launches payment with the server-supplied signature
 * fields and polls the order status for up to three seconds. Shared state lives in currentProduct
 * and currentCoupon, which InstanceCoupon resets, and in ABCGDM.My, which holds commodity data,
 * the created order and the trade amount. A press-and-hold gate and a three-digit entry check also
 * live here: the hold fills a bar from Update until the gate hides, and typed digits are compared
 * against randomly drawn ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DrasaZa.Apply.Pop;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using DrasaZa.TalkingData;
using UnityEngine;
using UnityEngine.UI;

namespace DrasaZa.Pay {
	public class PayManager :
	DrasaZa.MonoSingleton.MonoSingleton<PayManager> {

		/// <summary>
		/// Set only after the WeChat launch succeeds; CheckOrder does nothing unless it is true and
		/// clears it, so each launch gets at most one status poll.
		/// </summary>
		public bool needCheckWeiXin = false;

		public ProductData half;

		public ProductData oneYear;

		/// <summary>
		/// Coupon id to the selection marker, which is child 5 of a coupon card; rebuilt by each
		/// InstanceCoupon call.
		/// </summary>
		private Dictionary<int, GameObject> couponDictionary = new Dictionary<int, GameObject> ();

		/// <summary>
		/// Product id to its selection image; the ContainsKey checks in InitProduct keep a second
		/// call from throwing on duplicate keys.
		/// </summary>
		private Dictionary<string, GameObject> productDictionary = new Dictionary<string, GameObject> ();

		GameObject _coupon;

		private GameObject subScreen;

		private GameObject mainScreen;

		private GameObject MainPanel;

		private GameObject Board;

		private GameObject popUI;

		private string subScreenText = "SubScreenText";

		private string mainScreenText = "Maintext";

		private bool CanInput = true;

		/// <summary>
		/// The three target digits, redrawn by Renew; settleAccounts checks the typed digits
		/// against them.
		/// </summary>
		private int[] demandNumberDic = new int[3];

		private int[] answerNumDic = new int[3] { 10, 10, 10 };

		/// <summary>
		/// Digits typed so far; the top of the stack is the latest, which is why settleAccounts
		/// walks the targets from the end.
		/// </summary>
		private Stack<int> answer = new Stack<int>();

		private Dictionary<int, string> convertDic = new Dictionary<int, string>();

		private bool onPress = false;

		/// <summary>
		/// Seconds of continuous press needed to fill the PressPower bar.
		/// </summary>
		private float PowerTime = 2.5f;

		/// <summary>
		/// While true, Update keeps running PowerUP; cleared once the bar is full and the gate is
		/// hidden.
		/// </summary>
		private bool lockopen = true;

		/// <summary>
		/// Current selection; SetTradeAmount, the price labels and order creation all read these,
		/// and currentCoupon null means no discount applies.
		/// </summary>
		public ProductData currentProduct = null;
		public CouponData currentCoupon = null;

		// Use this for initialization
		public void Awake() {
			InitParentsControlerAwake();
		}

		public void Start() {

			Handheld.StartActivityIndicator();
			// Everything that reads getCommodityDatav2 waits for this callback; the busy indicator
			// stays up until the products are built.
			StartCoroutine(
				GARTARIX.My.InitGetCommodity(
					(NetworkingSend n) => {
						Init();
						InitProduct();
						Handheld.StopActivityIndicator();
					}
				)
			);
			// Runs at once rather than in the callback, so confData must already be loaded when
			// the scene starts.
			GM.My.GetOrAddComponent<Text>("aboutus").text = "联系我们：微信号" + ABCGDM.My.confData.data.wechatName;
		}

		public void Init() {

			_coupon = Resources.Load<GameObject>("Coupon");

			GM.My.GetGameObject("Mask").SetActive(false);
		}

		void Update() {
			if (lockopen) {
				PowerUP();
			}
		}

		public void InitProduct() {
			half = GM.My.GetOrAddComponent<ProductData>("SeleteHalf", true);
			oneYear = GM.My.GetOrAddComponent<ProductData>("SeleteOne", true);

			// Index 1 of the price list feeds the half-year option and index 0 the one-year
			// option, so the list needs at least two entries. The type values 1 and 2 pick which
			// coupons InstanceCoupon shows and which tracking event SetProductOpen sends.
			half.product_id = ABCGDM.My.getCommodityDatav2.data.priceList[1].product_id;
			half.product_name = "AlteFen半年会员";
			half.price = ABCGDM.My.getCommodityDatav2.data.priceList[1].price;
			half.type = 1;

			oneYear.product_id = ABCGDM.My.getCommodityDatav2.data.priceList[0].product_id;
			oneYear.product_name = "AlteFen一年会员";
			oneYear.price = ABCGDM.My.getCommodityDatav2.data.priceList[0].price;
			oneYear.type = 2;

			if (!productDictionary.ContainsKey(half.product_id)) {
				productDictionary.Add(half.product_id, GM.My.GetGameObject("SeletedHalfImg"));
			}

			if (!productDictionary.ContainsKey(oneYear.product_id)) {
				productDictionary.Add(oneYear.product_id, GM.My.GetGameObject("SeletedOneImg"));
			}

			// Both markers start hidden so SetProductOpen sees the one-year marker inactive and
			// builds its coupons, making it the default choice.
			productDictionary[oneYear.product_id].SetActive(false);
			productDictionary[half.product_id].SetActive(false);

			SetProductOpen(oneYear);

		}

		/// <summary>
		/// Expects coupon.coupons_id to be a key built by InstanceCoupon, or the lookup throws.
		/// Picking a different coupon shows only its marker and its price; picking the current one
		/// again deselects it and falls back to the product price with zero discount.
		/// </summary>
		public void SetCouponOpen(CouponData coupon) {
			TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_checkCoupon", "default");
			if (currentCoupon != coupon) {
				currentCoupon = coupon;
				if (!couponDictionary[coupon.coupons_id].activeInHierarchy) {
					foreach (KeyValuePair<int, GameObject> item in couponDictionary) {
						item.Value.SetActive(false);
					}
					couponDictionary[coupon.coupons_id].SetActive(true);
					GM.My.GetOrAddComponent<Text>("Price").text = "¥" + currentCoupon.price;
					GM.My.GetOrAddComponent<Text>("Discount").text = "已优惠¥" + currentCoupon.coupons_money;
				}
			} else {
				currentCoupon = null;
				couponDictionary[coupon.coupons_id].SetActive(false);
				GM.My.GetOrAddComponent<Text>("Price").text = "¥" + currentProduct.price;
				GM.My.GetOrAddComponent<Text>("Discount").text = "已优惠¥ 0";
			}

		}


		/// <summary>
		/// Switches only when the product differs and its marker is hidden; it then shows that
		/// marker alone and rebuilds the coupon list, which auto-selects the first matching coupon,
		/// so the labels show that coupon's price when one exists. The tracking event fires on
		/// every call, repeat clicks included.
		/// </summary>
		public void SetProductOpen(ProductData product) {
			if (currentProduct != product) {
				currentProduct = product;
				if (!productDictionary[product.product_id].activeInHierarchy) {
					foreach (KeyValuePair<string, GameObject> item in productDictionary) {
						item.Value.SetActive(false);
					}

					productDictionary[product.product_id].SetActive(true);
					InstanceCoupon(product.type);

					if (currentCoupon != null) {
						GM.My.GetOrAddComponent<Text>("Price").text = "¥" + currentCoupon.price;
						GM.My.GetOrAddComponent<Text>("Discount").text = "已优惠¥" + currentCoupon.coupons_money;
					} else {
						GM.My.GetOrAddComponent<Text>("Price").text = "¥" + currentProduct.price;
						GM.My.GetOrAddComponent<Text>("Discount").text = "已优惠¥0";
					}
				}
			}
			if (currentProduct.type == 1) {
				TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_helfYear", "default");
			} else {
				TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_oneYear", "default");
			}
		}

		/// <summary>
		/// Same rebuild as SetProductOpen without the change check, so after GetCommodity reloads
		/// data the coupon list reflects the new server list for the product already chosen.
		/// </summary>
		public void RefreshCouponOFCurrentProduct(ProductData currentProduct) {
			foreach (KeyValuePair<string, GameObject> item in productDictionary) {
				item.Value.SetActive(false);
			}

			productDictionary[currentProduct.product_id].SetActive(true);
			InstanceCoupon(currentProduct.type);

			if (currentCoupon != null) {
				GM.My.GetOrAddComponent<Text>("Price").text = "¥" + currentCoupon.price;
				GM.My.GetOrAddComponent<Text>("Discount").text = "已优惠¥" + currentCoupon.coupons_money;
			} else {
				GM.My.GetOrAddComponent<Text>("Price").text = "¥" + currentProduct.price;
				GM.My.GetOrAddComponent<Text>("Discount").text = "已优惠¥0";
			}
		}

		/// <summary>
		/// Rebuilds the coupon cards for one product type and resets the selection: old cards are
		/// scheduled for destruction, a Coupon prefab is made for each server coupon of that type,
		/// its CouponData on child 4 is filled and its marker on child 5 registered. The first
		/// match stays marked and becomes currentCoupon; later markers are hidden. Example: coupons
		/// of types 2, 1, 2 with type 2 give two cards, the first selected. A repeated coupons_id
		/// makes Dictionary.Add throw.
		/// </summary>
		public void InstanceCoupon(int type) {

			Transform couponContent = GM.My.GetGameObject("CouponContent").transform;

			couponDictionary.Clear();

			currentCoupon = null;

			//删除物体
			for (int i = 0; i < couponContent.childCount; i++) {
				// Destroy is deferred, so childCount and the indices stay stable across this loop.
				Destroy(couponContent.GetChild(i).gameObject, 0.01f);
			}

			for (int i = 0; i < ABCGDM.My.getCommodityDatav2.data.couponsList.Count; i++) {
				if (ABCGDM.My.getCommodityDatav2.data.couponsList[i].type == type) {
					GameObject coupon = GameObject.Instantiate(_coupon, couponContent);
					CouponData cd = coupon.transform.GetChild(4).GetComponent<CouponData>();

					cd.coupons_id = ABCGDM.My.getCommodityDatav2.data.couponsList[i].coupons_id;
					cd.type = ABCGDM.My.getCommodityDatav2.data.couponsList[i].type;
					cd.coupons_money = ABCGDM.My.getCommodityDatav2.data.couponsList[i].coupons_money;
					cd.coupons_name = ABCGDM.My.getCommodityDatav2.data.couponsList[i].coupons_name;
					cd.use_scope = ABCGDM.My.getCommodityDatav2.data.couponsList[i].use_scope;
					cd.start_date = ABCGDM.My.getCommodityDatav2.data.couponsList[i].start_date;
					cd.end_date = ABCGDM.My.getCommodityDatav2.data.couponsList[i].end_date;
					cd.price = ABCGDM.My.getCommodityDatav2.data.couponsList[i].price;
					cd.discount = ABCGDM.My.getCommodityDatav2.data.couponsList[i].discount;
					cd.product_id = ABCGDM.My.getCommodityDatav2.data.couponsList[i].product_id;

					SetCouponText(coupon, cd);

					couponDictionary.Add(cd.coupons_id, coupon.transform.GetChild(5).gameObject);

					if (couponDictionary.Count == 1) {
						currentCoupon = cd;
					} else {
						coupon.transform.GetChild(5).gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Children 0 to 2 of the card hold the discount, name and expiry texts.
		/// </summary>
		public void SetCouponText(GameObject coupon, CouponData couponData) {
			coupon.transform.GetChild(0).GetComponent<Text>().text = couponData.discount.ToString();
			coupon.transform.GetChild(1).GetComponent<Text>().text = couponData.coupons_name.ToString();
			coupon.transform.GetChild(2).GetComponent<Text>().text = "有效期至:" + couponData.end_date;
		}

		public void InstanceProduct() {

		}


		/// <summary>
		/// 点击微信支付的时候发送订单需要打开虚弱屏障
		/// </summary>
		/// <returns>The order form server.</returns>
		public IEnumerator CreatOrderFormServer() {

			//网络是否完成
			bool isDone = false;

			//返回的结果
			WebErrorData webErrorData = null;


			// Without a coupon the product price is sent as both amounts and the coupon fields are
			// null; with one, the coupon price, id, name and amount are sent under a different
			// type code. Each callback stores the created order and its pay_order_no, which the
			// payment launch and polling read later.
			if (currentCoupon == null) {
				StartCoroutine(GARTARIX.My.PostCreateOrderToServer(currentProduct.price.ToString(),
						currentProduct.price.ToString(),
						currentProduct.product_id,
						currentProduct.product_name,
						currentProduct.type.ToString(),
						"3",
						null,
						null,
						null,
						(NetworkingSend n) => {
							isDone = true;
							webErrorData = n.webErrorData;
							ABCGDM.My.getCreateOrderData = n.Get<GetCreateOrderData, SwitchJson>();
							ABCGDM.My.OrderNumber = (ABCGDM.My.getCreateOrderData.data.pay_order_no);
							SetTradeAmount();
						}, "3"));
			} else {
				StartCoroutine(GARTARIX.My.PostCreateOrderToServer(currentProduct.price.ToString(),
						currentCoupon.price.ToString(),
						currentProduct.product_id,
						currentProduct.product_name,
						currentProduct.type.ToString(),
						"5",
						currentCoupon.coupons_id.ToString(),
						currentCoupon.coupons_name,
						currentCoupon.coupons_money.ToString(),
						(NetworkingSend n) => {
							isDone = true;
							webErrorData = n.webErrorData;
							ABCGDM.My.getCreateOrderData = n.Get<GetCreateOrderData, SwitchJson>();
							ABCGDM.My.OrderNumber = (ABCGDM.My.getCreateOrderData.data.pay_order_no);
							SetTradeAmount();
						}, "3"));
			}

			// The mask shows for 0.4 s; if the request is still running after that, a waiting
			// pop-up stays until the callback sets isDone.
			GM.My.GetGameObject("Mask").SetActive(true);
			yield return new WaitForSeconds(0.4f);
			GM.My.GetGameObject("Mask").SetActive(false);


			if (!isDone) {
				popUI = GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.UserDefined, 0.5f, string.Empty, "正在下单，请稍后", () => { });
			}


			while (!isDone) {
				yield return null;
			}

			if (popUI != null) {
				Destroy(popUI);
			}
			// Ends as soon as the callback has stored non-null error data.
			while (webErrorData == null) {
				yield return null;
			}

			// A communication failure ends here with a notice and no retry; other server errors
			// below offer retry, which restarts this whole coroutine, or cancel, which returns to
			// ParentCenter.
			if (!webErrorData.isCommunicationRight) {
				popUI = GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, EDestoryType.UserDefined,
							0.5f, "系统提示", "网络繁忙，请重试", () => { });
				yield break;
			}


			// On success the order is reported to tracking, the trade amount set again and the
			// WeChat prompt opened.
			if (webErrorData.IsAllRight()) {

				OrderSuccess();
				SetTradeAmount();
				//下单成功拉起微信支付的界面
				StartCoroutine(RedirectingWeixin());

			} else {
				popUI = GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, EDestoryType.All,
							0.5f, string.Empty, "服务器错误，请您稍后重试", () => {
								StartCoroutine(CreatOrderFormServer());
							}, "重试", () => {
								GM.My.LoadNextScene("ParentCenter");
							}, "取消");// 下单失败 返回上一场景
				yield break;
			}
		}

		/// <summary>
		/// Both buttons set isOk, so CheckOrder starts after either choice, but it only polls when
		/// the confirm path launched WeChat and set needCheckWeiXin. Cancel reloads commodity data
		/// instead, and a failed launch reports that WeChat is not installed.
		/// </summary>
		IEnumerator RedirectingWeixin() {
			bool isOk = false;
			popUI = GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, EDestoryType.All, 0.5f, string.Empty, "正在下单，是否跳转微信支付", () => {
				isOk = true;
				TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_skipWeiXin", "default");

				bool rw = WeiXinPayFromServer();

				if (!rw) {
					Destroy(popUI);
					GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, 0.5f, string.Empty,
								"尚未安装微信", () => { });
				} else {
					needCheckWeiXin = true;
				}
			}, "确认", () => {
				isOk = true;
				TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_cancelSkipWeiXin", "default");
				StartCoroutine(GetCommodity());
			}, "取消");
			while (!isOk) {
				yield return null;
			}
			yield return StartCoroutine(CheckOrder());
		}

		/// <summary>
		/// Records the amount actually charged, the coupon price when one is selected; only the
		/// no-coupon branch also saves it to PlayerPrefs.
		/// </summary>
		void SetTradeAmount() {
			if (currentCoupon != null) {
				ABCGDM.My.TradeAmount = currentCoupon.price;
			} else {
				ABCGDM.My.TradeAmount = currentProduct.price;
				PlayerPrefs.SetInt("tradeAmount", currentProduct.price);
			}

		}

		/// <summary>
		/// 获取微信支付的预支付ID
		/// </summary>
		/// <returns>The wei xin pay pre I.</returns>
		/// <param name="weiXinOrderXML">Wei xin order XM.</param>
		protected string GetWeiXinPayPreID(string weiXinOrderXML) {
			// Replaces both tags with spaces and takes the second piece after splitting. Example:
			// '<xml><prepay_id><![CDATA[abc]]></prepay_id></xml>' becomes '<xml> abc </xml>',
			// whose split index 1 is 'abc'. Any space before the tag would shift the index.
			string xmlString = weiXinOrderXML.Replace("<prepay_id><![CDATA[", " ");
			xmlString = xmlString.Replace("]]></prepay_id>", " ");

			string[] prepayID = xmlString.Split(' ');

			return prepayID[1];

		}

		private void OrderSuccess() {
			TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_orderSuccess", "default");
			// Reports the full product price, not the coupon price, under the order number saved
			// in PlayerPrefs.
			TalkingDataOrder order1 = TalkingDataOrder.CreateOrder(PlayerPrefs.GetString("out_trade_no"), currentProduct.price, "CNY");
			order1.AddItem(currentProduct.product_id, "VIP", currentProduct.product_name, currentProduct.price, currentProduct.price);
			TalkingDataPlugin.OnPlaceOrder(PlayerPrefs.GetInt("member_id").ToString(), order1);
		}

		/// <summary>
		/// 从服务器的生成微信支付
		/// </summary>
		/// <returns><c>true</c>, if pay from server was wewied, <c>false</c> otherwise.</returns>
		public bool WeiXinPayFromServer() {
			// Returns the launch result, which RedirectingWeixin treats as false when WeChat is
			// absent. Every field comes from the order created in CreatOrderFormServer, so this
			// must run after that callback.
			return GlobalFunctionStatic.TuningUpPayWithSign(
								ABCGDM.My.getCreateOrderData.data.pay.appid,
								ABCGDM.My.getCreateOrderData.data.pay.partnerid,
								ABCGDM.My.getCreateOrderData.data.pay.prepayid,
								ABCGDM.My.getCreateOrderData.data.pay.package,
								ABCGDM.My.getCreateOrderData.data.pay.noncestr,
								ABCGDM.My.getCreateOrderData.data.pay.timestamp,
								ABCGDM.My.getCreateOrderData.data.pay.sign);


		}

		/// <summary>
		/// 微信本地支付拉起
		/// </summary>
		public void WeiXinPayFromWeiXin() {

			//微信商户 ID 公共订单号  随机码 时间戳 apiKey

			GlobalFunctionStatic.TuningUpPay("WECHAT_APP_ID",
					"WECHAT_MERCHANT_ID",
					ABCGDM.My.weiXinPayPreID,
					"Sign=WXPay", GlobalFunctionStatic.GetRandomString(32), GlobalFunctionStatic.CreateTimesTamp(), "WECHAT_PAY_API_KEY")
				.ToString();

		}


		/// <summary>
		/// 得到当前商品详情
		/// </summary>
		/// <returns>The commodity.</returns>
		public IEnumerator GetCommodity() {
			// Reloads commodity data and rebuilds coupons for the current product, which also
			// resets currentCoupon to the first matching coupon.
			yield return GARTARIX.My.GetCreateOrderToServer((NetworkingSend n) => {
				ABCGDM.My.getCommodityDatav2 = n.Get<GetCommodityDataV2, SwitchJson>();
				RefreshCouponOFCurrentProduct(currentProduct);
			});
		}

		/// <summary>
		/// 支付按键响应
		/// </summary>
		/// <param name="isTrue">If set to <c>true</c> is true.</param>
		public void ButtonPayFromServer(bool isTrue) {

			// isTrue is the agreement check state; when unchecked, a reminder shows and no order
			// is created.
			if (isTrue) {
				TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_pointPayButton", "default");
				StartCoroutine(CreatOrderFormServer());
			} else {
				popUI = GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First,
							0.0f, string.Empty, "请阅读并勾选使用协议", () => { });
			}
		}

		public void LoadLibrary() {
			ABCGDM.My.PlayAudio("back");
			GM.My.LoadNextScene("LibraryScene");
		}

		#region 家长中心


		/// <summary>
		/// Maps each digit 0 to 9 to a word used by Renew; running it twice would throw on
		/// duplicate keys.
		/// </summary>
		public void InitParentsControlerAwake() {
			convertDic.Add(1, "one");
			convertDic.Add(2, "two");
			convertDic.Add(3, "three");
			convertDic.Add(4, "four");
			convertDic.Add(5, "five");
			convertDic.Add(6, "six");
			convertDic.Add(7, "seven");
			convertDic.Add(8, "eight");
			convertDic.Add(9, "nine");
			convertDic.Add(0, "zero");
		}

		void Renew() {
			string str = string.Empty;
			for (int i = 0; i < demandNumberDic.Length; i++) {
				// Random.Range with int bounds excludes 10, so each digit is 0 to 9 and always a
				// key of convertDic.
				demandNumberDic[i] = UnityEngine.Random.Range(0, 10);
				if (i == 0) {
					str = convertDic[demandNumberDic[i]];
				} else {
					str = str + " , " + convertDic[demandNumberDic[i]];
				}
			}
		}

		/// <summary>
		/// Ignored while the wrong-answer shake runs; the check starts once as many digits as
		/// targets have been typed.
		/// </summary>
		public void Input(int num) {
			if (CanInput) {
				if (answer.Count < demandNumberDic.Length) {
					answer.Push(num);
					Show();
				}
				if (answer.Count == demandNumberDic.Length) {
					settleAccounts();
				}
			}

		}

		void settleAccounts() {
			// Compares the latest input with the last target, popping on each match and moving
			// left. Example: targets 4,7,1 typed as 4,7,1 leave 1 on top, then 7, then 4; when the
			// first target matches, Right runs. Any mismatch calls Wrong at once.
			for (int i = demandNumberDic.Length; i > 0; i--) {
				if (demandNumberDic[i - 1] != answer.Peek()) {
					Wrong();
					break;
				} else {
					if (i == 1) {
						Right();
						break;
					} else {
						answer.Pop();
					}
				}
			}
		}

		void Show() {
			Text text = subScreen.GetComponent<Text>();
			text.text += " " + answer.Peek() + " ";
		}

		void Wrong() {
			CanInput = false;
			// Input stays locked until the 0.6 s shake ends and Onwrong draws new targets and
			// clears the entry.
			Board.transform.DOShakeRotation(0.6f, new Vector3(0, 0, 30), 50, 50).SetEase(Ease.InOutFlash).OnComplete(Onwrong);
		}

		void Onwrong() {
			Renew();

			answer.Clear();
			CleanSubScreen();

			Board.transform.localPosition = new Vector3(Board.transform.localPosition.x, Board.transform.localPosition.y, 0);
			CanInput = true;
		}

		void Right() {
			TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_enterRandomCodeCorrectly.", "default");
			MainPanel.SetActive(false);
		}

		void CleanSubScreen() {
			subScreen.GetComponent<Text>().text = string.Empty;
		}

		/// <summary>
		/// Setting false resets the fill, so a released press must start the full hold over.
		/// </summary>
		public bool SetOnPress {
			get {
				return onPress;
			}
			set {
				onPress = value;
				if (!onPress) {
					GM.My.GetGameObject("PressPower").GetComponent<Image>().fillAmount = 0;
				}
			}
		}

		/// <summary>
		/// Adds deltaTime divided by PowerTime each frame while pressed: at 60 fps each frame adds
		/// about 0.0067, so a full bar takes 2.5 s of holding. At 1 the gate hides and lockopen
		/// stops further calls from Update.
		/// </summary>
		public void PowerUP() {
			if (GM.My.GetGameObject("PressPower").GetComponent<Image>().fillAmount >= 1) {
				TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_unlockAndEnter.", "default");
				GM.My.GetGameObject("PressTopay").SetActive(false);
				lockopen = false;
			} else {
				if (SetOnPress) {
					GM.My.GetGameObject("PressPower").GetComponent<Image>().fillAmount += (1 / PowerTime) * Time.deltaTime;
				}
			}
		}


		/// <summary>
		/// Asks WeChat directly for the trade state and treats only the exact string SUCCESS as
		/// paid; the amount sent to advertising tracking is TradeAmount times 100.
		/// </summary>
		private void CheckPayStatus() {
			StartCoroutine(CheckOrderFromWeiXinPay((string re) => {
				if (re == "SUCCESS") {
					PaySuccess();
					TalkingDataAdvertising.onPay(ABCGDM.My.login.data.member_id.ToString(), ABCGDM.My.OrderNumber,
						ABCGDM.My.TradeAmount * 100, "CNY", "WeiXinpay");
				}
			}));
		}

		public IEnumerator CheckOrderFromWeiXinPay(Action<string> checkEnd) {
			yield return GM.My.CheckOrderToWeiXin(null, "WECHAT_APP_ID", "WECHAT_MERCHANT_ID",
				 ABCGDM.My.OrderNumber, (NetworkingSend data) => {
					 string login = data.downloadHandler.text;
					 // Spaces are stripped first, so the only spaces left are those replacing the
					 // tags and split index 1 is the trade_state value.
					 login = login.Replace(" ", string.Empty);
					 login = login.Replace("<trade_state><![CDATA[", " ");
					 login = login.Replace("]]></trade_state>", " ");
					 string[] prepayID = login.Split(' ');
					 checkEnd(prepayID[1]);
				 });
		}

		/// <summary>
		/// 微信成功的回调
		/// </summary>
		public void PaySuccess() {
			TalkingDataPlugin.TrackEventWithLabel("TDEvent_pay_paySuccess", "default");
			// Uses TradeAmount, so a coupon purchase reports the discounted price, unlike
			// OrderSuccess.
			TalkingDataOrder order = TalkingDataOrder.CreateOrder(ABCGDM.My.OrderNumber, ABCGDM.My.TradeAmount, "CNY");
			order.AddItem(ABCGDM.My.getCreateOrderData.data.product_id, "VIP", ABCGDM.My.getCreateOrderData.data.product_id, ABCGDM.My.TradeAmount, ABCGDM.My.TradeAmount);
			TalkingDataPlugin.OnOrderPaySucc(ABCGDM.My.MemberID, "WeiXinpay", order);
		}



		/// <summary>
		/// 查询订单支付状态
		/// </summary>
		/// <returns>The order check.</returns>
		public IEnumerator CheckOrder() {
			if (needCheckWeiXin) {
				needCheckWeiXin = false;
				string order = ABCGDM.My.OrderNumber;

				if (string.IsNullOrEmpty(order)) {
					yield break;
				}

				OrderRoot orderRoot = null;
				Handheld.StartActivityIndicator();
				// Started alongside the polling to refresh commodity and coupon data while the
				// order is checked.
				StartCoroutine(GetCommodity());

				float time = 0;

				bool isDoing = false;

				// Polls the server with at most one request in flight, until a reply with a status
				// other than 1 arrives or 3 s of frame time pass.
				while ((orderRoot == null || orderRoot.data.status == 1) && time < 3) {
					time += Time.deltaTime;
					if (!isDoing) {
						isDoing = true;
						StartCoroutine(GARTARIX.My.CheckOrderToServer((NetworkingSend data) => {
							orderRoot = data.Get<OrderRoot, SwitchJson>();
							isDoing = false;
						}));
					}
					yield return null;
				}

				Handheld.StopActivityIndicator();
				// time below 3 means the loop ended on a reply, so orderRoot is non-null; status 2
				// counts as paid, and any other status or a timeout sets isPaySuccess false.
				if (time < 3) {
					if (orderRoot.data.status == 2) {
						ABCGDM.My.isPaySuccess = true;
						PaySuccess();
						TalkingDataAdvertising.onPay(ABCGDM.My.login.data.member_id.ToString(), ABCGDM.My.OrderNumber,
							ABCGDM.My.TradeAmount * 100, "CNY", "WeiXinpay");

						// Guests are logged in again and sent to Register; members go to
						// ParentCenter.
						if (ABCGDM.My.isGuestLogin) {
							yield return GARTARIX.My.PostGuestLogin();
							GM.My.LoadNextScene("Register");
							ABCGDM.My.isVisitorPay = true;
						} else {
							GM.My.LoadNextScene("ParentCenter");
						}
					} else {
						ABCGDM.My.isPaySuccess = false;
					}
				} else {
					ABCGDM.My.isPaySuccess = false;
				}
			}
		}

		#endregion

	}
}
