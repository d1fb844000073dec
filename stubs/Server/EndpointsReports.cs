// Stand-in for the app's web server: the parent centre's learning reports, computed from what
// the account did (books opened and passed, reading scores, PK results and their durations).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace StandIn.Server
{
    static partial class Endpoints
    {
        /// <summary>One thing the child did with a book, with the seconds it took.</summary>
        sealed class Activity
        {
            public int BookId;
            public int Duration;
            public DateTime Day;
        }

        static List<Activity> Activities(Api api, Account a) =>
            api.State.Reads.Where(x => x.MemberId == a.MemberId)
                .Select(x => new Activity { BookId = x.BookId, Duration = x.Duration, Day = LocalDay(x.Time) })
                .Concat(api.State.Scores.Where(x => x.MemberId == a.MemberId)
                    .Select(x => new Activity { BookId = x.BookId, Duration = x.Duration, Day = LocalDay(x.Time) }))
                .ToList();

        static DateTime WeekStart(DateTime day) => day.AddDays(-(((int)day.DayOfWeek + 6) % 7));

        static readonly string[] DayFormats = { "yyyy/M/d", "yyyy/MM/dd", "yyyy-M-d", "yyyy-MM-dd", "yyyyMMdd" };
        static readonly string[] MonthFormats = { "yyyy/M", "yyyy/MM", "yyyy-M", "yyyy-MM" };

        /// <summary>The [from, to) range a report list asks for: time_type 1 a day, 2 the week
        /// (Monday first), 3 the month, 4 everything; search_time names it ("yyyy/MM/dd", or
        /// "yyyy/MM" for a month), empty meaning now.</summary>
        static bool ReportRange(string timeType, string searchTime, out DateTime from, out DateTime to)
        {
            from = DateTime.MinValue;
            to = DateTime.MaxValue;
            DateTime day = DateTime.Now.Date;
            if (timeType == "4") return true;
            if (!string.IsNullOrEmpty(searchTime)
                && !DateTime.TryParseExact(searchTime, DayFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                && !DateTime.TryParseExact(searchTime, MonthFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                return false;
            switch (timeType)
            {
                case "1": from = day; to = day.AddDays(1); return true;
                case "2": from = WeekStart(day); to = from.AddDays(7); return true;
                case "3": from = new DateTime(day.Year, day.Month, 1); to = from.AddMonths(1); return true;
                default: return false;
            }
        }

        static Dictionary<string, object> ReportBook(Api api, Req r, Book b) => new Dictionary<string, object>
        {
            ["book_name"] = b.Name,
            ["cat_name"] = api.Catalogue.CatName(b.Cid),
            ["scene_name"] = api.Catalogue.SceneNames(b).FirstOrDefault() ?? "",
            ["words_num"] = b.WordsNum,
            ["pic"] = CoverUrl(r, b),
        };

        public static void MapReports(Api api)
        {
            var state = api.State;
            var cat = api.Catalogue;

            api.Map("/member/report/time", true, r =>
            {
                var acts = Activities(api, r.Account);
                DateTime today = DateTime.Now.Date;
                DateTime created = LocalDay(r.Account.CreateTime);
                var days = new List<object>();
                for (var d = Max(created, today.AddDays(-6)); d <= today; d = d.AddDays(1))
                {
                    var day = d;
                    days.Add(new { read_time = acts.Where(x => x.Day == day).Sum(x => x.Duration), read_date = day.ToString("yyyy/MM/dd") });
                }
                var weeks = new List<object>();
                for (var w = Max(WeekStart(created), WeekStart(today).AddDays(-42)); w <= today; w = w.AddDays(7))
                {
                    var week = w;
                    weeks.Add(new { read_date = week.ToString("yyyy/MM/dd"), read_time = acts.Where(x => x.Day >= week && x.Day < week.AddDays(7)).Sum(x => x.Duration) });
                }
                var months = new List<object>();
                var thisMonth = new DateTime(today.Year, today.Month, 1);
                for (var m = Max(new DateTime(created.Year, created.Month, 1), thisMonth.AddMonths(-6)); m <= thisMonth; m = m.AddMonths(1))
                {
                    var month = m;
                    months.Add(new { read_date = month.ToString("yyyy/MM"), read_time = acts.Where(x => x.Day >= month && x.Day < month.AddMonths(1)).Sum(x => x.Duration) });
                }
                return Reply.Ok(new { Days = days, Weeks = weeks, Months = months });
            });

            api.Map("/member/report/list", true, r =>
            {
                if (!ReportRange(r.Get("time_type"), r.Get("search_time"), out DateTime from, out DateTime to))
                    return Reply.Fail(Codes.BadParam, "查询时间有误");
                var a = r.Account;
                var acts = Activities(api, a).Where(x => x.Day >= from && x.Day < to).ToList();
                var records = state.Scores.Where(s => s.MemberId == a.MemberId && LocalDay(s.Time) >= from && LocalDay(s.Time) < to)
                    .OrderByDescending(s => s.Time).ThenByDescending(s => s.Id).ToList();
                var books = acts.Select(x => x.BookId).Distinct().Select(cat.FindBook).Where(b => b != null).ToList();
                int Average(int type) => (int)Math.Round(records.Where(s => s.Type == type).Select(s => s.Score).DefaultIfEmpty(0).Average());
                int page = Math.Max(1, r.Int("pages", 1));
                int rows = Math.Max(1, r.Int("rows", 20));
                return Reply.Ok(new
                {
                    info = new
                    {
                        pkScore = Average(4),
                        readScore = Average(2),
                        readTime = acts.Sum(x => x.Duration),
                        readNum = books.Count,
                        wordNum = books.Sum(b => b.WordsNum),
                        readDay = acts.Select(x => x.Day).Distinct().Count(),
                    },
                    list = records.Skip((page - 1) * rows).Take(rows).Select(s =>
                    {
                        var b = cat.FindBook(s.BookId);
                        int best = state.Scores.Where(x => x.MemberId == s.MemberId && x.BookId == s.BookId && x.Type == s.Type).Max(x => x.Score);
                        return new
                        {
                            id = s.Id,
                            member_id = s.MemberId,
                            book_id = s.BookId,
                            cid = b.Cid,
                            type = s.Type,
                            score = s.Score,
                            duration = s.Duration,
                            map_num = b.Pages.Count,
                            emoji = 0,
                            report_sn = s.ReportSn,
                            is_send = 0,
                            read_date = int.Parse(LocalDay(s.Time).ToString("yyyyMMdd")),
                            is_max = s.Score == best ? 1 : 0,
                            source = 3,
                            score_source = 1,
                            create_time = (int)s.Time,
                            book_name = b.Name,
                            cat_name = cat.CatName(b.Cid),
                            pic = CoverUrl(r, b),
                            words_num = b.WordsNum,
                        };
                    }).ToList(),
                });
            });

            api.Map("/member/member/report", true, r =>
            {
                var s = state.Scores.FirstOrDefault(x => x.ReportSn == r.Get("reportsn") && x.MemberId == r.Account.MemberId && x.Type == 2);
                if (s == null) return Reply.Fail(Codes.NotFound, "报告不存在");
                var b = cat.FindBook(s.BookId);
                var book = ReportBook(api, r, b);
                book["words"] = b.Pages.Select(p => p.Word).Distinct().ToList();
                book["storyWords"] = b.StoryWords();
                return Reply.Ok(new { baby_name = r.Account.BabyName, score = s.Score, duration = s.Duration, book });
            });

            api.Map("/member/member/pk-report", true, r =>
            {
                var s = state.Scores.FirstOrDefault(x => x.ReportSn == r.Get("reportsn") && x.MemberId == r.Account.MemberId && x.Type == 4);
                if (s == null) return Reply.Fail(Codes.NotFound, "报告不存在");
                var b = cat.FindBook(s.BookId);
                var book = ReportBook(api, r, b);
                book["bookpages"] = b.Pages.Select((p, i) => new
                {
                    orientation = p.Orientation,
                    page_content = p.Text,
                    word = p.Word,
                    score = i < s.PageScores.Count ? Math.Max(0, s.PageScores[i]) : 0,
                }).ToList();
                return Reply.Ok(new { baby_name = r.Account.BabyName, score = s.Score, duration = s.Duration, book });
            });
        }

        static DateTime Max(DateTime a, DateTime b) => a > b ? a : b;
    }
}
