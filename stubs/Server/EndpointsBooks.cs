// Stand-in for the app's web server: the library endpoints (shelf, themes and levels, book info,
// FM list, word topics), the reading records the app posts (look/add, score/pass, score/add,
// score/pk-add, stat/add-fte) and the media URLs handed out with them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn.Server
{
    static partial class Endpoints
    {
        static string CoverUrl(Req r, Book b) => r.MediaBase + "/book/" + b.Id + "/cover.png";
        static string PageImageUrl(Req r, Book b, int n) => r.MediaBase + "/book/" + b.Id + "/p" + n + ".png";
        static string PageAudioUrl(Req r, Book b, int n) => r.MediaBase + "/book/" + b.Id + "/p" + n + ".mp3";
        static string ZipUrl(Req r, Book b) => r.MediaBase + "/book/" + b.Id + "/" + b.Id + ".zip";
        static string CardUrl(Req r, Book b, int level, int card) => r.MediaBase + "/word/" + b.Id + "/w" + level + "_" + card + ".png";
        static string WordAudioUrl(Req r, Book b, int level) => r.MediaBase + "/word/" + b.Id + "/r" + level + ".mp3";

        static bool IsRead(Api api, Account a, Book b) =>
            a.LookList.Contains(b.Id.ToString()) || api.State.Scores.Any(s => s.MemberId == a.MemberId && s.BookId == b.Id);

        static int BestReadScore(Api api, Account a, Book b) =>
            api.State.Scores.Where(s => s.MemberId == a.MemberId && s.BookId == b.Id && s.Type == 2).Select(s => s.Score).DefaultIfEmpty(0).Max();

        /// <summary>Parses "90,85,,-1,..." as the app joins page scores: one entry per page, where an
        /// empty, negative or non-numeric entry is a page without a score (kept as -1); entries
        /// past the book's last page are ignored.</summary>
        static List<int> PageScores(string scores, int pageCount)
        {
            string[] parts = (scores ?? "").Split(',');
            var list = new List<int>();
            for (int i = 0; i < pageCount; i++)
                list.Add(i < parts.Length && int.TryParse(parts[i], out int v) && v >= 0 && v <= 100 ? v : -1);
            return list;
        }

        public static void MapBooks(Api api)
        {
            var state = api.State;
            var cat = api.Catalogue;

            api.Map("/book/book/scene-shelf", true, r =>
            {
                int cid = r.Int("cid", 3);
                int sid = r.Int("sid", 5);
                int rows = r.Int("rows", int.MaxValue);
                // page is not used: the app asks for page 4 or 1000 and expects the whole shelf.
                var books = cat.Books.Where(b => b.Cid == cid && b.Sids.Contains(sid)).ToList();
                return Reply.Ok(new
                {
                    rows = books.Take(rows > 0 ? rows : int.MaxValue).Select(b => new
                    {
                        id = b.Id,
                        cid = b.Cid,
                        cat_name = cat.CatName(b.Cid),
                        sid = b.Sids,
                        scene = cat.SceneNames(b),
                        book_name = b.Name,
                        words_num = b.WordsNum,
                        pic = CoverUrl(r, b),
                        zipfile = ZipUrl(r, b),
                        orientation = b.Orientation,
                        difficulty = b.Difficulty,
                        is_show = 1,
                        read_time = b.ReadTime,
                        guest_readable = b.GuestReadable,
                        words_card = b.WordsCard,
                        is_read = IsRead(api, r.Account, b) ? 1 : 0,
                        read_score_max = BestReadScore(api, r.Account, b),
                    }).ToList(),
                    total = books.Count,
                    cid,
                    sid,
                });
            });

            api.Map("/book/scene/list2", true, r => Reply.Ok(cat.Themes.Select(t => new
            {
                id = t.Sid,
                name = t.Name,
                level = t.Levels.Select(c => new { id = c.ToString(), cat_name = cat.CatName(c) }).ToList(),
            }).ToList()));

            api.Map("/book/book/info", true, r =>
            {
                var b = int.TryParse(r.Get("id"), out int id) ? cat.FindBook(id) : null;
                if (b == null) return Reply.Fail(Codes.NotFound, "未找到该绘本");
                var a = r.Account;
                // type 1 is a scanned book: the first scan of an account without membership
                // starts its scan trial (limit_date days of practice games).
                if (r.Get("type") == "1" && a.Subcribe(r.Now) == 0 && a.QrcodeStartTime == 0)
                {
                    a.QrcodeStartTime = r.Now;
                    a.QrcodeEndTime = r.Now + cat.Config.LimitDate * 86400L;
                }
                var readers = state.Reads.Where(x => x.BookId == b.Id).Select(x => x.MemberId)
                    .Concat(state.Scores.Where(x => x.BookId == b.Id).Select(x => x.MemberId)).Distinct().Count();
                bool canRead = a.Subcribe(r.Now) == 1 || a.SpareDate(r.Now) > 0;
                return Reply.Ok(new
                {
                    id = b.Id,
                    cid = b.Cid,
                    book_name = b.Name,
                    words_num = b.WordsNum,
                    pic = CoverUrl(r, b),
                    zipfile = ZipUrl(r, b),
                    orientation = b.Orientation,
                    bookpages = b.Pages.Select(p => new { orientation = p.Orientation, page_content = p.Text, word = p.Word }).ToList(),
                    quiz = new List<object>(),
                    create_time = 1514736000,
                    update_time = 1514736000,
                    is_delete = 0,
                    is_show = 1,
                    visited_nums = state.Reads.Count(x => x.BookId == b.Id && x.Kind == "look"),
                    words_list = b.Pages.Select((p, i) => new
                    {
                        id = b.Id * 100 + i + 1,
                        name = p.Word,
                        pic_path = PageImageUrl(r, b, i + 1),
                        audio_path = PageAudioUrl(r, b, i + 1),
                        type = 1,
                        book_id = b.Id,
                    }).ToList(),
                    grade = Math.Max(0, b.Cid - 3),
                    difficulty = b.Difficulty,
                    new_difficulty = b.Difficulty,
                    author = b.Author,
                    illustrator = b.Illustrator,
                    guest_readable = b.GuestReadable,
                    words_card = b.WordsCard,
                    page_num = b.Pages.Count,
                    visual_style = "",
                    photo_credit = "",
                    cat_name = cat.CatName(b.Cid),
                    pid = 0,
                    read_time = b.ReadTime,
                    read_num = readers,
                    scene = cat.SceneNames(b),
                    sid = b.Sids,
                    topic = cat.TopicsOf(b.Id).Count > 0 ? 1 : 0,
                    isRecordingScore = b.RecordingScore,
                    is_read = IsRead(api, a, b) ? 1 : 0,
                    read_score_max = BestReadScore(api, a, b),
                    book_download = new { allow = canRead ? 1 : 0, notice = canRead ? 0 : 1 },
                });
            });

            api.Map("/member/fm/get-list", true, r => Reply.Ok(cat.Fm.Select(cat.FindBook).Where(b => b != null).Select(b => new
            {
                info = new
                {
                    id = b.Id,
                    cid = b.Cid,
                    cat_name = cat.CatName(b.Cid),
                    book_name = b.Name,
                    words_num = b.WordsNum,
                    pic = CoverUrl(r, b),
                    orientation = b.Orientation,
                },
                list = b.Pages.Select((p, i) => new
                {
                    book_id = b.Id,
                    page = i + 1,
                    pic_path = PageImageUrl(r, b, i + 1),
                    audio_path = PageAudioUrl(r, b, i + 1),
                    content = p.Text,
                }).ToList(),
            }).ToList()));

            api.Map("/topic/topic/book-topic", true, r =>
            {
                var b = int.TryParse(r.Get("book_id"), out int id) ? cat.FindBook(id) : null;
                if (b == null) return Reply.Fail(Codes.NotFound, "未找到该绘本");
                return Reply.Ok(cat.TopicsOf(b.Id).Select((t, level) => new
                {
                    id = b.Id * 100 + level + 1,
                    type = 1,
                    title = t.Word,
                    quiz = t.Cards.Select((c, card) => new
                    {
                        title = c,
                        pic_path = CardUrl(r, b, level, card),
                        flag = card == t.Right ? "true" : "false",
                    }).ToList(),
                    audio = WordAudioUrl(r, b, level),
                }).ToList());
            });

            api.Map("/member/look/add", true, r =>
            {
                var b = int.TryParse(r.Get("book_id"), out int id) ? cat.FindBook(id) : null;
                if (b == null) return Reply.Fail(Codes.NotFound, "未找到该绘本");
                if (!r.Account.LookList.Contains(b.Id.ToString())) r.Account.LookList.Add(b.Id.ToString());
                state.Reads.Add(new ReadRecord { MemberId = r.Account.MemberId, BookId = b.Id, Kind = "look", Time = r.Now });
                return Reply.Ok();
            });

            api.Map("/member/score/pass", true, r =>
            {
                var b = int.TryParse(r.Get("book_id"), out int id) ? cat.FindBook(id) : null;
                if (b == null) return Reply.Fail(Codes.NotFound, "未找到该绘本");
                // A passed (downloaded and opened) book counts as read, like one added by look/add.
                if (!r.Account.LookList.Contains(b.Id.ToString())) r.Account.LookList.Add(b.Id.ToString());
                state.Reads.Add(new ReadRecord { MemberId = r.Account.MemberId, BookId = b.Id, Kind = "pass", Duration = Math.Max(0, r.Int("duration")), Time = r.Now });
                return Reply.Ok();
            });

            Reply AddScore(Req r, int type)
            {
                var b = int.TryParse(r.Get("book_id"), out int id) ? cat.FindBook(id) : null;
                if (b == null) return Reply.Fail(Codes.NotFound, "未找到该绘本");
                var pages = PageScores(r.Get("score"), b.Pages.Count);
                if (pages.All(v => v < 0)) return Reply.Fail(Codes.BadParam, "没有分数");
                var rec = state.NewScore(r.Account, b.Id, type);
                rec.PageScores = pages;
                rec.Score = (int)Math.Round(pages.Where(v => v >= 0).Average());
                rec.Duration = Math.Max(0, r.Int("duration"));
                rec.Paths = r.Get("path");
                rec.PkType = type == 4 ? r.Get("type") : null;
                return Reply.Ok(new { report_sn = rec.ReportSn, score = rec.Score });
            }

            api.Map("/member/score/add", true, r => AddScore(r, 2));
            api.Map("/member/score/pk-add", true, r => AddScore(r, 4));

            api.Map("/stat/stat/add-fte", true, r =>
            {
                int num = r.Int("num", -1);
                if (num < 0) return Reply.Fail(Codes.BadParam, "缺少步骤");
                state.FteSteps.Add(new FteRecord { MemberId = r.Account.MemberId, Num = num, Time = r.Now });
                return Reply.Ok();
            });
        }

        static readonly Regex PageFile = new Regex(@"^p(\d+)\.(png|mp3)$");
        static readonly Regex WordAudioFile = new Regex(@"^r(\d+)\.mp3$");
        static readonly Regex CardFile = new Regex(@"^w(\d+)_(\d+)\.png$");

        public static void MapMedia(Api api)
        {
            var cat = api.Catalogue;
            const string png = "image/png", mp3 = "audio/mpeg";

            api.MapGet("/media/avatar.png", ctx => (cat.Media("avatar.png"), png));
            api.MapGet("/media/qrcode.png", ctx => (cat.Media("qrcode.png"), png));

            api.MapGet("/media/book/{id:int}/{file}", ctx =>
            {
                var b = cat.FindBook(int.Parse(ctx.Request.RouteValues["id"].ToString()));
                string file = ctx.Request.RouteValues["file"].ToString();
                if (b == null) return (null, null);
                if (file == "cover.png") return (cat.Media(b.Cover), png);
                if (file == b.Id + ".zip") return (cat.BuildZip(b), "application/zip");
                var m = PageFile.Match(file);
                if (m.Success && int.TryParse(m.Groups[1].Value, out int n) && n >= 1 && n <= b.Pages.Count)
                    return m.Groups[2].Value == "png" ? (cat.Media(b.Pages[n - 1].Pic), png) : (cat.Media(b.Pages[n - 1].Audio), mp3);
                return (null, null);
            });

            api.MapGet("/media/word/{id:int}/{file}", ctx =>
            {
                var b = cat.FindBook(int.Parse(ctx.Request.RouteValues["id"].ToString()));
                string file = ctx.Request.RouteValues["file"].ToString();
                var topics = b == null ? new List<TopicLevel>() : cat.TopicsOf(b.Id);
                var audio = WordAudioFile.Match(file);
                if (audio.Success && int.TryParse(audio.Groups[1].Value, out int level) && level < topics.Count)
                    return (cat.Media(topics[level].Audio), mp3);
                var card = CardFile.Match(file);
                if (card.Success && int.TryParse(card.Groups[1].Value, out int l) && int.TryParse(card.Groups[2].Value, out int c)
                    && l < topics.Count && c < topics[l].Cards.Count)
                    return (cat.Media(topics[l].Pic), png);
                return (null, null);
            });
        }
    }
}
