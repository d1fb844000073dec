// Stand-in for the app's web server: its in-memory state (accounts, SMS codes, orders, scores,
// reading records). Tests read it through ServerInstance.State; lock State.Sync while reading
// the lists if the app may be sending requests at the same time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace StandIn.Server
{
    public sealed class Account
    {
        public int MemberId;
        /// <summary>Device id of the guest login that made the account.</summary>
        public string Uuid;
        /// <summary>Empty for a guest.</summary>
        public string Phone = "";
        public string Token;
        /// <summary>1 phone account, 2 guest.</summary>
        public int Type;
        public string Nickname = "";
        public string BabyName = "";
        public int BabySex;
        public string BabyBirthday = "";
        public int Grade;
        public int SchoolType;
        /// <summary>Shelf level (cid) the app opens on; grade + 3 once child info is saved.</summary>
        public int Level = 3;
        public long CreateTime;
        /// <summary>Unix seconds when the experience period or the membership ends.</summary>
        public long ExpireTime;
        /// <summary>Set only by a paid order.</summary>
        public bool Paid;
        public long VipStartTime;
        /// <summary>Start and end of the scan trial (0 until the first scan).</summary>
        public long QrcodeStartTime;
        public long QrcodeEndTime;
        /// <summary>Book ids the child has read (score/pass, look/add), as the app's lookList keeps them.</summary>
        public List<string> LookList = new List<string>();

        /// <summary>Whole days left, rounded up; 0 once expired.</summary>
        public int SpareDate(long now) => ExpireTime <= now ? 0 : (int)((ExpireTime - now + 86399) / 86400);

        public int Subcribe(long now) => Paid && ExpireTime > now ? 1 : 0;

        /// <summary>For tests: make the account's period end in the given number of days (0 = expired now).</summary>
        public void SetDaysLeft(int days) => ExpireTime = ServerState.Now() + days * 86400L;
    }

    public sealed class SmsCode
    {
        public string Phone;
        public string Code;
        public long SentTime;
        public bool Used;
    }

    public sealed class Order
    {
        /// <summary>pay_order_no, the number the app stores and polls with.</summary>
        public string OrderNo;
        public string MerchantOrderNo;
        public int MemberId;
        public string ProductId;
        public string GoodsName;
        public int GoodsType;
        public int TotalPrice;
        public int MoneyPaid;
        public string PayType;
        public string PaymentType;
        public string TradeType;
        public int CouponId;
        /// <summary>1 unpaid, 2 paid (the values the app's order polling reads).</summary>
        public int Status = 1;
        public long CreateTime;
        public long PayTime;
    }

    /// <summary>A submitted reading score (score/add, type 2) or PK result (score/pk-add, type 4).</summary>
    public sealed class ScoreRecord
    {
        public int Id;
        public int MemberId;
        public int BookId;
        /// <summary>2 reading, 4 PK (the ListItem types the report list shows).</summary>
        public int Type;
        /// <summary>The PK request's own type field (single / double).</summary>
        public string PkType;
        public int Score;
        /// <summary>One per page of the book; -1 for a page without a score.</summary>
        public List<int> PageScores = new List<int>();
        public string Paths;
        public int Duration;
        public string ReportSn;
        public long Time;
    }

    /// <summary>score/pass (a book downloaded or read, with its duration) or look/add (a book opened).</summary>
    public sealed class ReadRecord
    {
        public int MemberId;
        public int BookId;
        public int Duration;
        /// <summary>"pass" or "look".</summary>
        public string Kind;
        public long Time;
    }

    public sealed class FteRecord
    {
        public int MemberId;
        public int Num;
        public long Time;
    }

    public sealed class ServerState
    {
        public readonly object Sync = new object();
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, SmsCode> SmsCodes = new Dictionary<string, SmsCode>();
        public readonly List<Order> Orders = new List<Order>();
        public readonly List<ScoreRecord> Scores = new List<ScoreRecord>();
        public readonly List<ReadRecord> Reads = new List<ReadRecord>();
        public readonly List<FteRecord> FteSteps = new List<FteRecord>();
        /// <summary>One line per request: "POST /v2/member/passport/guest-login -> 200".</summary>
        public readonly List<string> Requests = new List<string>();
        /// <summary>While true every API request answers 888 (system maintenance).</summary>
        public volatile bool Maintenance;

        readonly Catalogue catalogue;
        int nextMemberId = 10001;
        int nextRecordId = 1;
        int nextOrder = 1;

        internal ServerState(Catalogue catalogue)
        {
            this.catalogue = catalogue;
        }

        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public Account FindAccount(int memberId)
        {
            lock (Sync) return Accounts.FirstOrDefault(a => a.MemberId == memberId);
        }

        public Account FindByPhone(string phone)
        {
            lock (Sync) return Accounts.FirstOrDefault(a => a.Phone == phone && phone != "");
        }

        /// <summary>The latest SMS code sent to the phone, or null.</summary>
        public string SmsCodeFor(string phone)
        {
            lock (Sync) return SmsCodes.TryGetValue(phone, out var c) ? c.Code : null;
        }

        public Order FindOrder(string orderNo)
        {
            lock (Sync) return Orders.FirstOrDefault(o => o.OrderNo == orderNo);
        }

        // ---- used by the endpoints (under Sync) ----

        internal static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

        internal Account NewAccount(int type, string uuid, string phone)
        {
            long now = Now();
            var a = new Account
            {
                MemberId = nextMemberId++,
                Uuid = uuid,
                Phone = phone ?? "",
                Type = type,
                Token = NewToken(),
                CreateTime = now,
                ExpireTime = now + catalogue.Config.ExperienceDays * 86400L,
            };
            a.Nickname = type == 2 ? "游客" + a.MemberId : "用户" + phone.Substring(phone.Length - 4);
            Accounts.Add(a);
            return a;
        }

        internal SmsCode NewSmsCode(string phone)
        {
            var code = new SmsCode { Phone = phone, Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6"), SentTime = Now() };
            SmsCodes[phone] = code;
            return code;
        }

        /// <summary>Checks (and uses up) the code last sent to the phone.</summary>
        internal bool UseSmsCode(string phone, string code)
        {
            if (string.IsNullOrEmpty(phone) || !SmsCodes.TryGetValue(phone, out var c)) return false;
            if (c.Used || c.Code != code || Now() - c.SentTime > catalogue.Config.SmsCodeMinutes * 60L) return false;
            c.Used = true;
            return true;
        }

        internal bool SmsCodeMatches(string phone, string code)
        {
            if (string.IsNullOrEmpty(phone) || !SmsCodes.TryGetValue(phone, out var c)) return false;
            return !c.Used && c.Code == code && Now() - c.SentTime <= catalogue.Config.SmsCodeMinutes * 60L;
        }

        internal Order NewOrder(Account a)
        {
            long now = Now();
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            var o = new Order
            {
                OrderNo = "P" + stamp + (nextOrder).ToString("D5"),
                MerchantOrderNo = "M" + stamp + (nextOrder).ToString("D5"),
                MemberId = a.MemberId,
                CreateTime = now,
            };
            nextOrder++;
            Orders.Add(o);
            return o;
        }

        internal ScoreRecord NewScore(Account a, int bookId, int type)
        {
            var r = new ScoreRecord { Id = nextRecordId++, MemberId = a.MemberId, BookId = bookId, Type = type, Time = Now() };
            r.ReportSn = (type == 4 ? "PK" : "RD") + DateTime.Now.ToString("yyyyMMdd") + r.Id.ToString("D6");
            Scores.Add(r);
            return r;
        }

        /// <summary>What a payment notice does: the order turns paid and the account subscribes
        /// for the product's days. Only ServerInstance.MarkOrderPaid (a test's own call) gets here.</summary>
        internal void MarkOrderPaid(string orderNo)
        {
            lock (Sync)
            {
                var o = Orders.FirstOrDefault(x => x.OrderNo == orderNo)
                        ?? throw new ArgumentException("no order " + orderNo);
                if (o.Status == 2) return;
                var a = Accounts.First(x => x.MemberId == o.MemberId);
                var p = catalogue.FindProduct(o.ProductId);
                long now = Now();
                o.Status = 2;
                o.PayTime = now;
                if (!a.Paid || a.ExpireTime < now) a.VipStartTime = now;
                a.ExpireTime = Math.Max(a.ExpireTime, now) + p.Days * 86400L;
                a.Paid = true;
                Console.WriteLine("[server] order " + orderNo + " paid: member " + a.MemberId + " subscribed for " + p.Days + " days");
            }
        }
    }
}
