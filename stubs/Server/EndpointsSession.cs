// Stand-in for the app's web server: the session endpoints (guest login, SMS code, phone login,
// binding a phone to a guest, member info, conf-data, child info) and the account replies shaped
// as the app's GuestLogin, Login, Info, ConfData and Edit_Baby_Info models.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn.Server
{
    static partial class Endpoints
    {
        static readonly Regex PhonePattern = new Regex(@"^1[3-9]\d{9}$");

        public static void MapSession(Api api)
        {
            var state = api.State;
            var cat = api.Catalogue;

            api.Map("/member/passport/guest-login", false, r =>
            {
                string uuid = r.Get("uuid");
                if (string.IsNullOrEmpty(uuid)) return Reply.Fail(Codes.BadParam, "缺少设备号");
                var a = state.Accounts.FirstOrDefault(x => x.Type == 2 && x.Uuid == uuid) ?? state.NewAccount(2, uuid, null);
                a.Token = ServerState.NewToken();
                return Reply.Ok(GuestLoginData(api, r, a));
            });

            api.Map("/member/message/send", false, r =>
            {
                string phone = r.Get("phone") ?? "";
                if (!PhonePattern.IsMatch(phone)) return Reply.Fail(Codes.BadPhone, "手机号格式错误");
                var code = state.NewSmsCode(phone);
                // No text message is sent here, unlike a real SMS service, which would deliver the
                // code to the phone; this stub only writes the code to the console and keeps it in
                // server state, where a test can read it through ServerState.SmsCodeFor.
                Console.WriteLine("[server] SMS to " + phone + ": code " + code.Code);
                return Reply.Ok();
            });

            api.Map("/member/message/check", false, r =>
                state.SmsCodeMatches(r.Get("phone"), r.Get("code")) ? Reply.Ok() : Reply.Fail(Codes.WrongCode, "验证码错误"));

            api.Map("/member/passport/login", false, r =>
            {
                string phone = r.Get("phone") ?? "";
                if (!PhonePattern.IsMatch(phone)) return Reply.Fail(Codes.BadPhone, "手机号格式错误");
                if (!state.UseSmsCode(phone, r.Get("code"))) return Reply.Fail(Codes.WrongCode, "验证码错误");
                var a = state.Accounts.FirstOrDefault(x => x.Phone == phone) ?? state.NewAccount(1, r.Get("uuid"), phone);
                a.Token = ServerState.NewToken();
                return Reply.Ok(LoginData(api, r, a));
            });

            api.Map("/member/passport/guest-register", false, r =>
            {
                string phone = r.Get("phone") ?? "";
                if (!PhonePattern.IsMatch(phone)) return Reply.Fail(Codes.BadPhone, "手机号格式错误");
                if (state.Accounts.Any(x => x.Phone == phone)) return Reply.Fail(Codes.PhoneTaken, "该手机号已注册");
                var guest = state.Accounts.FirstOrDefault(x => x.Type == 2 && x.Uuid == r.Get("uuid"));
                if (guest == null) return Reply.Fail(Codes.NotFound, "游客账户不存在");
                if (!state.UseSmsCode(phone, r.Get("code"))) return Reply.Fail(Codes.WrongCode, "验证码错误");
                guest.Phone = phone;
                guest.Type = 1;
                guest.Nickname = "用户" + phone.Substring(phone.Length - 4);
                guest.Token = ServerState.NewToken();
                return Reply.Ok(LoginData(api, r, guest));
            });

            api.Map("/member/member/info", true, r => Reply.Ok(InfoData(api, r, r.Account)));

            api.Map("/api/api/conf-data", false, r =>
            {
                var c = cat.Config;
                return Reply.Ok(new
                {
                    level_version = c.LevelVersion,
                    library_expiretime = c.LibraryExpiretime,
                    library_all_book_index_list_version = c.LibraryAllBookIndexListVersion,
                    scan_status = c.ScanStatus,
                    date = DateTime.Now.ToString("yyyy-MM-dd"),
                    update_status = c.UpdateStatus,
                    wx_qrcode_path = r.MediaBase + "/qrcode.png",
                    lookList = new List<string>(),
                    guest_status = c.GuestStatus,
                    androidLevelList = c.AndroidLevelList.Select(l => new { level = l.Level, name = l.Name }).ToList(),
                    updateAndroid = new
                    {
                        remoteApiVersion = c.UpdateAndroid.RemoteApiVersion,
                        updateTitle = c.UpdateAndroid.UpdateTitle,
                        updateTip = c.UpdateAndroid.UpdateTip,
                        appURL = c.UpdateAndroid.AppURL,
                    },
                    experienceDays = c.ExperienceDays.ToString(),
                    unlockNum = c.UnlockNum,
                    wechatName = c.WechatName,
                    wechatNotice = c.WechatNotice,
                    qrcode_date = c.QrcodeDate,
                    limit_date = c.LimitDate,
                });
            });

            api.Map("/member/member/edit-baby-info", true, r =>
            {
                var a = r.Account;
                string name = (r.Get("baby_name") ?? "").Trim();
                int grade = r.Int("grade", -1);
                int sex = r.Int("baby_sex", -1);
                bool birthdayOk = DateTime.TryParseExact(r.Get("baby_birthday") ?? "", new[] { "yyyy-M-d", "yyyy-MM-dd" },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birthday);
                if (name.Length == 0 || name.Length > 20 || grade < 0 || grade >= cat.Config.AndroidLevelList.Count
                    || sex < 0 || sex > 2 || !birthdayOk)
                    return Reply.Fail(Codes.BadParam, "您输入的格式有误");
                a.BabyName = name;
                a.BabySex = sex;
                a.BabyBirthday = birthday.ToString("yyyy-M-d");
                a.Grade = grade;
                a.SchoolType = r.Int("school_type");
                a.Level = grade + 3;
                var data = LoginFields(api, r, a);
                data["notice"] = r.Get("is_new") == "1" ? cat.Config.NewUserNotice : "0";
                return Reply.Ok(data);
            });
        }

        // ---- account replies ----

        /// <summary>Fields shared by the account models, in the models' order.</summary>
        static Dictionary<string, object> AccountFields(Api api, Req r, Account a)
        {
            return new Dictionary<string, object>
            {
                ["member_id"] = a.MemberId,
                ["nickname"] = a.Nickname,
                ["phone"] = a.Phone,
                ["baby_name"] = a.BabyName,
                ["baby_sex"] = a.BabySex,
                ["baby_birthday"] = a.BabyBirthday,
                ["head_img"] = r.MediaBase + "/avatar.png",
                ["uuid"] = a.Uuid ?? "",
                ["grade"] = a.Grade,
                ["type"] = a.Type,
                ["subcribe"] = a.Subcribe(r.Now),
                ["school_type"] = a.SchoolType,
                ["read_continue_days"] = ReadContinueDays(api, a),
                ["token"] = a.Token,
                ["level"] = a.Level,
                ["sound"] = 1,
                ["music"] = 1,
                ["rest_time"] = 0,
            };
        }

        static object GuestLoginData(Api api, Req r, Account a)
        {
            var d = AccountFields(api, r, a);
            d["spare_date"] = a.SpareDate(r.Now);
            d["create_time"] = (int)a.CreateTime;
            d["notice"] = api.Catalogue.Config.Notice;
            d["is_showPay"] = api.Catalogue.Config.IsShowPay;
            d["unlockNum"] = api.Catalogue.Config.UnlockNum;
            return d;
        }

        /// <summary>Login_Data / Edit_Baby_Info_Data (notice and book_nums are strings there).</summary>
        static Dictionary<string, object> LoginFields(Api api, Req r, Account a)
        {
            var d = AccountFields(api, r, a);
            d["expire_time"] = (int)a.ExpireTime;
            d["create_time"] = (int)a.CreateTime;
            d["notice"] = api.Catalogue.Config.Notice.ToString(CultureInfo.InvariantCulture);
            d["spare_date"] = a.SpareDate(r.Now);
            d["is_showPay"] = api.Catalogue.Config.IsShowPay;
            d["book_nums"] = BookNums(api, r, a).ToString();
            return d;
        }

        static object LoginData(Api api, Req r, Account a) => LoginFields(api, r, a);

        static object InfoData(Api api, Req r, Account a)
        {
            var d = AccountFields(api, r, a);
            bool vip = a.Subcribe(r.Now) == 1;
            d["expire_time"] = (int)a.ExpireTime;
            d["create_time"] = (int)a.CreateTime;
            d["notice"] = api.Catalogue.Config.Notice;
            d["start_date"] = vip ? Date(a.VipStartTime) : "";
            d["end_date"] = vip ? Date(a.ExpireTime) : "";
            d["spare_date"] = a.SpareDate(r.Now);
            d["is_showPay"] = api.Catalogue.Config.IsShowPay;
            d["book_nums"] = BookNums(api, r, a).ToString();
            d["buy_notice"] = api.Catalogue.Config.BuyNotice;
            d["lookList"] = a.LookList.ToList();
            d["qrcode_time"] = a.QrcodeEndTime > r.Now ? (int)((a.QrcodeEndTime - r.Now + 86399) / 86400) : 0;
            d["qrcode_start_time"] = (int)a.QrcodeStartTime;
            d["qrcode_end_time"] = (int)a.QrcodeEndTime;
            return d;
        }

        /// <summary>Books the account may read: all of them with a membership, else the free ones.</summary>
        static int BookNums(Api api, Req r, Account a) =>
            a.Subcribe(r.Now) == 1 ? api.Catalogue.Books.Count : api.Catalogue.Config.UnlockNum;

        static string Date(long unix) => DateTimeOffset.FromUnixTimeSeconds(unix).ToLocalTime().ToString("yyyy-MM-dd");

        internal static DateTime LocalDay(long unix) => DateTimeOffset.FromUnixTimeSeconds(unix).ToLocalTime().Date;

        /// <summary>Days in a row, up to today, on which the child opened, read or played a book.</summary>
        static int ReadContinueDays(Api api, Account a)
        {
            var days = new HashSet<DateTime>(api.State.Reads.Where(x => x.MemberId == a.MemberId).Select(x => LocalDay(x.Time))
                .Concat(api.State.Scores.Where(x => x.MemberId == a.MemberId).Select(x => LocalDay(x.Time))));
            int n = 0;
            for (var d = DateTime.Now.Date; days.Contains(d); d = d.AddDays(-1)) n++;
            return n;
        }
    }
}
