// Register (G1) and Pay (Y1): each scene's objects are built in a sceneLoaded handler as the scene
// holds them, and the jobs run from their buttons and managers against the server stand-in.
using System.Linq;
using AndroidStandIns;
using DrasaZa;
using DrasaZa.Pay;
using DrasaZa.Register;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    public class RegisterPayTests
    {
        /// <summary>
        /// Each call to TypePhoneAndCode takes the next number, so every registration in the run
        /// uses a phone the shared server has not seen. The numbers are eleven digits starting with
        /// 138, a form the send-code check accepts.
        /// </summary>
        static long nextPhone = 13800000001;

        /// <summary>
        /// Runs on every sceneLoaded and builds objects only for the scene whose name matches. Any
        /// other scene loads with nothing added here.
        /// </summary>
        static void BuildScene(Scene s)
        {
            // Each test is its own device, so its guest account on the shared server is its own.
            if (s.name == "AlteFenMain")
                GDM.My.myUUID = System.Guid.NewGuid().ToString("N");
            if (s.name == "Register" || s.name == "Pay")
                World.Make<PopCanvesType>("PopCanvas");
            if (s.name == "Register")
            {
                World.Make<Text>("Text_tital");
                foreach (var name in new[] { "InputFieldPhone", "InputFieldCode" })
                    World.Make<InputField>(name);
                // VerificationCode sits on the same object as the text, so a click on TextSendCode
                // reaches it and it can rewrite that text with its countdown.
                World.Make<Text>("TextSendCode").gameObject.AddComponent<VerificationCode>();
                World.Make<ButtonRegister>("ButtonRegister");
                World.Make<ButtonReturn>("ReturnButton");
                World.Make<RegisterManager>("RegisterManager");
            }
            else if (s.name == "Pay")
            {
                foreach (var name in new[] { "aboutus", "Price", "Discount" })
                    World.Make<Text>(name);
                foreach (var name in new[] { "Mask", "SeletedHalfImg", "SeletedOneImg", "CouponContent" })
                    World.Make<Transform>(name);
                World.Make<ButtonChooseProducts>("SeleteHalf");
                World.Make<ButtonChooseProducts>("SeleteOne");
                // PressTopay is the parent of the fill image and the press button. The Pay test
                // expects the whole gate to go inactive after a long enough hold.
                var gate = World.Make<Transform>("PressTopay");
                World.Make<Image>("PressPower", gate).fillAmount = 0;
                // One object carries the down, up and pointer-out handlers, so a single
                // PointerDown/PointerUp pair drives the gate.
                var press = World.Make<ButtonDownPress>("ButtonPress", gate).gameObject;
                press.AddComponent<ButtonUPPress>();
                press.AddComponent<ButtonDownOut>();
                var link = World.Make<Button>("AgreementLink");
                // The Agreement component is handed the Button on its own object.
                link.gameObject.AddComponent<Agreement>().btn = link;
                // ButtonPayFromServer reads this toggle. Clicking pay without ticking it shows the
                // agreement popup instead of creating an order.
                World.Make<ButtonPayFromServer>("ButtonPay").toggle = World.Make<Toggle>("ToggleAgreement");
                World.Make<PayManager>("PayManager");
            }
        }

        static GameObject Find(string name) => GM.My.GetGameObject(name);
        static string TextOf(string name) => Find(name).GetComponent<Text>().text;

        /// <summary>
        /// Returns the first popup whose Content text, or Title text when there is no Content,
        /// equals the given string. Returns null when none matches, which the tests use to check
        /// that a toast has gone.
        /// </summary>
        static PopUIDateBase Popup(string content) =>
            Object.FindObjectsOfType<PopUIDateBase>().FirstOrDefault(p => (p.Content != null ? p.Content.text : p.Title.text) == content);

        /// <summary>
        /// Passing booted: true lets a test boot once and open several scenes in turn within the
        /// same session. The 30 frames after arrival give the scene time to run its start work
        /// before the test looks at it.
        /// </summary>
        static void Open(string scene, bool booted = false)
        {
            if (!booted)
                World.BootToLibrary(BuildScene);
            GM.My.LoadNextScene(scene);
            Assert.True(World.RunToScene(scene, 100));
            EngineLoop.RunFrames(30);
        }

        /// <summary>Register scene: types the phone, asks for a code and types the code the server sent.</summary>
        static string TypePhoneAndCode(bool rightCode = true)
        {
            string phone = (nextPhone++).ToString();
            Find("InputFieldPhone").GetComponent<InputField>().text = phone;
            EngineLoop.Click(Find("TextSendCode"));
            Assert.True(EngineLoop.RunUntil(() => World.Server.State.SmsCodeFor(phone) != null, 300));
            string code = World.Server.State.SmsCodeFor(phone);
            // A wrong code is "000000", or "111111" when the real code happens to be "000000", so
            // the typed code always differs from the real one.
            Find("InputFieldCode").GetComponent<InputField>().text = rightCode ? code : (code == "000000" ? "111111" : "000000");
            // One frame lets the scene react to the typed input, which is what makes
            // ButtonRegister active.
            EngineLoop.Frame();
            return phone;
        }

        [Fact]
        public void RegisterSendsCodeAndLogsInByPhone()
        {
            Open("Register");
            Assert.Equal("新用户注册可获得精美绘本、专属学习计划", TextOf("Text_tital"));
            // The register button stays hidden until a phone has been entered and a code typed.
            Assert.False(Find("ButtonRegister").activeSelf);
            string phone = TypePhoneAndCode();
            Assert.StartsWith("再次发送(", TextOf("TextSendCode"));
            Assert.True(Find("ButtonRegister").activeSelf);

            // The login count is read before the click so the test can check that exactly one more
            // login happened.
            int logins = ABCGDM.My.LoginTimes;
            EngineLoop.Click(Find("ButtonRegister"));
            Assert.True(World.RunToScene("LibraryScene", 600));
            var account = World.Server.State.FindByPhone(phone);
            Assert.Equal(phone, ABCGDM.My.Phone);
            Assert.Equal(account.MemberId.ToString(), ABCGDM.My.MemberID);
            Assert.Equal(account.Token, ABCGDM.My.Token);
            Assert.Equal(account.MemberId, ABCGDM.My.info.data.member_id);
            Assert.Equal(logins + 1, ABCGDM.My.LoginTimes);
        }

        [Theory]
        [InlineData("", "手机号不能为空")]
        [InlineData("1381234567", "请输入正确的手机号")]
        [InlineData("12812345678", "请输入正确的手机号")]
        [InlineData("16612345678", "请输入正确的手机号")]
        [InlineData("15912345678", null)]
        public void SendCodeChecksPhoneNumber(string phone, string popup)
        {
            Open("Register");
            Find("InputFieldPhone").GetComponent<InputField>().text = phone;
            EngineLoop.Click(Find("TextSendCode"));
            int start = EngineLoop.FrameCount;
            EngineLoop.RunFrames(31);
            // The server holds a code for the phone exactly when no popup is expected, so a
            // rejected number never reaches the server.
            Assert.Equal(popup == null, World.Server.State.SmsCodeFor(phone) != null);
            if (popup != null)
            {
                Assert.NotNull(Popup(popup));
                return;
            }
            var send = Find("TextSendCode").GetComponent<VerificationCode>();
            // The engine runs 30 frames per second, so 31 frames after the click the 60-second
            // countdown shows 59 or 58.
            Assert.Matches("^再次发送\\(5[89]\\)$", TextOf("TextSendCode"));
            Assert.False(send.isOpen);
            Assert.True(EngineLoop.RunUntil(() => send.isOpen, 1900));
            // A 60-second countdown at 30 frames per second is 1800 frames. The accepted window is
            // 1770 to 1801 frames after the click.
            Assert.InRange(EngineLoop.FrameCount - start, 59 * 30, 60 * 30 + 1);
            Assert.Equal("重新发送验证码", TextOf("TextSendCode"));
        }

        [Fact]
        public void WrongCodeShowsToastAndReturnGoesToLibraryAsGuest()
        {
            Open("Register");
            // The guest member id is kept so the test can check that a refused registration leaves
            // the guest session unchanged.
            string guest = ABCGDM.My.MemberID;
            string phone = TypePhoneAndCode(rightCode: false);
            // What ButtonRegister waits on ends after the refusal.
            World.Run(GARTARIX.My.PhoneLogin(phone, Find("InputFieldCode").GetComponent<InputField>().text, null, null), 300);
            EngineLoop.RunFrames(31);
            EngineLoop.Click(Find("ButtonRegister"));
            Assert.True(EngineLoop.RunUntil(() => Popup("验证码输入有误") != null, 300));
            EngineLoop.RunFrames(31);
            // The toast must already be gone 31 frames after it appeared.
            Assert.Null(Popup("验证码输入有误"));
            Assert.Equal("Register", SceneManager.GetActiveScene().name);

            EngineLoop.Click(Find("ReturnButton"));
            Assert.True(World.RunToScene("LibraryScene", 600));
            // The member id is still the guest's and no phone has been stored.
            Assert.Equal((guest, ""), (ABCGDM.My.MemberID, ABCGDM.My.Phone));
        }

        [Fact]
        public void PayShowsProductsBehindHoldGate()
        {
            Open("Pay");
            Assert.Equal("联系我们：微信号learnapp_kids", TextOf("aboutus"));
            // The one-year choice is selected on entry, and its price and discount texts are shown
            // without any click.
            Assert.True(Find("SeletedOneImg").activeSelf);
            Assert.Equal(("¥32850", "已优惠¥3650"), (TextOf("Price"), TextOf("Discount")));
            var gate = Find("PressPower").GetComponent<Image>();
            var press = Find("ButtonPress");
            EngineLoop.PointerDown(press);
            EngineLoop.RunFrames(30);
            // After 30 frames of holding, the fill is part way, between 0.3 and 0.5.
            Assert.InRange(gate.fillAmount, 0.3f, 0.5f);
            EngineLoop.PointerUp(press);
            // Releasing resets the fill to 0 at once, within the same call, with no frame run.
            Assert.Equal(0, gate.fillAmount);
            EngineLoop.PointerDown(press);
            EngineLoop.RunFrames(80);
            EngineLoop.PointerUp(press);
            EngineLoop.Frame();
            // An 80-frame hold followed by release opens the gate.
            Assert.False(Find("PressTopay").activeSelf);

            EngineLoop.Click(Find("AgreementLink"));
            // Single also checks that only one URL was opened.
            Assert.Equal("http://www.readingapp.example/purchaseagreement.html", Application.OpenedUrls.Single());
            EngineLoop.Click(Find("ButtonPay"));
            EngineLoop.Frame();
            Assert.NotNull(Popup("请阅读并勾选使用协议"));
            // No order exists on the server for this member, so the refused pay made no request
            // that created one.
            Assert.Empty(World.Server.State.Orders.Where(o => o.MemberId.ToString() == ABCGDM.My.MemberID));
        }

        [Fact]
        public void ProductChoiceFiltersCouponsAndSetsPriceTexts()
        {
            Open("Pay");
            EngineLoop.Click(Find("SeleteHalf"));
            EngineLoop.RunFrames(2);
            var coupons = Find("CouponContent").GetComponentsInChildren<CouponData>();
            // Choosing the half-year product leaves exactly one coupon listed, id 12.
            Assert.Equal(12, coupons.Single().coupons_id);
            Assert.Equal("半年会员立减券", coupons[0].transform.parent.GetChild(1).GetComponent<Text>().text);
            // With the coupon applied the texts read 18800 and 1000. With it cleared they read
            // 19800 and 0. In both states the two numbers add up to 19800.
            Assert.Equal(("¥18800", "已优惠¥1000"), (TextOf("Price"), TextOf("Discount")));
            // Clicking the applied coupon clears it. After two frames, a second click applies it
            // again.
            EngineLoop.Click(coupons[0].gameObject);
            Assert.Equal(("¥19800", "已优惠¥ 0"), (TextOf("Price"), TextOf("Discount")));
            EngineLoop.RunFrames(2);
            EngineLoop.Click(coupons[0].gameObject);
            Assert.Equal(("¥18800", "已优惠¥1000"), (TextOf("Price"), TextOf("Discount")));
        }

        /// <summary>Pay scene: ticks the agreement, orders, waits for the WeChat question and answers yes.</summary>
        static StandIn.Server.Order OrderAndConfirm(bool paidInWeChat)
        {
            // The agreement must be ticked first, or ButtonPay shows the agreement popup and no
            // order is made.
            EngineLoop.Click(Find("ToggleAgreement"));
            EngineLoop.Click(Find("ButtonPay"));
            Assert.True(EngineLoop.RunUntil(() => Popup("正在下单，是否跳转微信支付") != null, 300));
            // The order is found by the number the app stored from its create-order reply.
            var order = World.Server.State.FindOrder(ABCGDM.My.OrderNumber);
            if (paidInWeChat)
                World.Server.MarkOrderPaid(order.OrderNo);
            EngineLoop.Click(Popup("正在下单，是否跳转微信支付").Btn0.gameObject);
            // Exactly one WeChat pay request is sent, carrying the prepayid from the create-order
            // reply.
            Assert.Equal(ABCGDM.My.getCreateOrderData.data.pay.prepayid, IWXAPI.Requests.Single().prepayId);
            return order;
        }

        [Fact]
        public void UnpaidOrderStaysOnPay()
        {
            Open("Pay");
            var order = OrderAndConfirm(paidInWeChat: false);
            // The default one-year product with coupon 11 is charged 32850.
            Assert.Equal((32850, 11), (order.MoneyPaid, order.CouponId));
            EngineLoop.RunFrames(120);
            int polls = World.Server.State.Requests.Count(r => r.Contains("get-status"));
            EngineLoop.RunFrames(30);
            // No status requests are added in the 30 frames after frame 120, so the app has
            // stopped polling by then. Between 2 and 90 polls are allowed.
            Assert.Equal(polls, World.Server.State.Requests.Count(r => r.Contains("get-status")));
            Assert.InRange(polls, 2, 90);
            Assert.Equal((1, false, "Pay"), (order.Status, ABCGDM.My.isPaySuccess, SceneManager.GetActiveScene().name));
            Assert.Equal(0, World.Server.State.FindAccount(order.MemberId).Subcribe(StandIn.Server.ServerState.Now()));
        }

        [Theory]
        [InlineData(false, "Register")]
        [InlineData(true, "ParentCenter")]
        public void PaidOrderSubscribesAndLeaves(bool member, string next)
        {
            // The boot runs once here so the registration and the payment share one session.
            World.BootToLibrary(BuildScene);
            if (member)
            {
                Open("Register", booted: true);
                TypePhoneAndCode();
                EngineLoop.Click(Find("ButtonRegister"));
                Assert.True(World.RunToScene("LibraryScene", 600));
            }
            Open("Pay", booted: true);
            var order = OrderAndConfirm(paidInWeChat: true);
            Assert.True(World.RunToScene(next, 300));
            // isVisitorPay is true only when a guest paid.
            Assert.Equal((true, !member), (ABCGDM.My.isPaySuccess, ABCGDM.My.isVisitorPay));
            Assert.Equal(1, World.Server.State.FindAccount(order.MemberId).Subcribe(StandIn.Server.ServerState.Now()));
            if (member)
                return;
            // The paid guest binds a phone to the account it paid with, then opens the parent centre.
            EngineLoop.RunFrames(30);
            // A paid guest cannot leave Register, and the title asks for a phone to be bound.
            Assert.False(Find("ReturnButton").activeSelf);
            Assert.Equal(" 绑定手机号，账户更安全哦～", TextOf("Text_tital"));
            string phone = TypePhoneAndCode();
            EngineLoop.Click(Find("ButtonRegister"));
            Assert.True(World.RunToScene("ParentCenter", 600));
            // The new phone is bound to the same member that paid the order rather than to a new
            // account.
            Assert.Equal(order.MemberId, World.Server.State.FindByPhone(phone).MemberId);
            Assert.Equal(order.MemberId.ToString(), ABCGDM.My.MemberID);
        }
    }
}
