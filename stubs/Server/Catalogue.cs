// Stand-in for the app's web server: the catalogue (config, themes, levels, books, FM list, word
// topics, products, coupons) read from the plain JSON files in stubs/Server/data, the media files
// beside them, and the password-protected book zips built from them on request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Ionic.Zip;

namespace StandIn.Server
{
    /// <summary>The update block keeps the app's own camelCase names (ConfData's updateAndroid).</summary>
    public sealed class UpdateInfo
    {
        [JsonPropertyName("remoteApiVersion")] public string RemoteApiVersion;
        [JsonPropertyName("updateTitle")] public string UpdateTitle;
        [JsonPropertyName("updateTip")] public string UpdateTip;
        [JsonPropertyName("appURL")] public string AppURL;
    }

    public sealed class LevelName
    {
        public string Level;
        public string Name;
    }

    /// <summary>data/config.json. Public fields, so a test may change a value (e.g. the remote
    /// version) before the app asks for conf-data.</summary>
    public sealed class ServerConfig
    {
        public string ApiKey;
        public string ZipPassword;
        public string PayAppId;
        public string PayPartnerId;
        public string PayKey;
        public int ExperienceDays;
        public int SmsCodeMinutes;
        public float Notice;
        public int IsShowPay;
        public int UnlockNum;
        public int LimitDate;
        public int QrcodeDate;
        public int GuestStatus;
        public int ScanStatus;
        public int UpdateStatus;
        public int LevelVersion;
        public int LibraryExpiretime;
        public int LibraryAllBookIndexListVersion;
        public string WechatName;
        public string WechatNotice;
        public string BuyNotice;
        public string NewUserNotice;
        public UpdateInfo UpdateAndroid;
        public List<LevelName> AndroidLevelList;
    }

    public sealed class Level
    {
        public int Cid;
        public string CatName;
    }

    public sealed class Theme
    {
        public int Sid;
        public string Name;
        public List<int> Levels;
    }

    public sealed class BookPage
    {
        public string Text;
        public string Word;
        public string Orientation;
        public string Pic;
        public string Audio;
        /// <summary>Start and end in milliseconds for each word of Text, in order.</summary>
        public List<int[]> Cues;

        public string[] Words() => Text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    }

    public sealed class Book
    {
        public int Id;
        public string Name;
        public int Cid;
        public List<int> Sids;
        public string Author;
        public string Illustrator;
        public string Cover;
        public string CoverAudio;
        public int ReadTime;
        public int Orientation;
        public int Difficulty;
        public int GuestReadable;
        public int WordsCard;
        public int RecordingScore;
        public List<BookPage> Pages;

        public int WordsNum => Pages.Sum(p => p.Words().Length);

        /// <summary>The distinct words of the story, lower case, in reading order.</summary>
        public List<string> StoryWords() => Pages.SelectMany(p => p.Words())
            .Select(w => w.Trim('.', ',', '!', '?').ToLowerInvariant()).Where(w => w.Length > 0).Distinct().ToList();
    }

    public sealed class TopicLevel
    {
        public string Word;
        public List<string> Cards;
        public int Right;
        public string Audio;
        public string Pic;
    }

    public sealed class Product
    {
        public string ProductId;
        public string ProductName;
        public int Price;
        public int Type;
        public int Days;
    }

    public sealed class Coupon
    {
        public int CouponsId;
        public int Type;
        public int CouponsMoney;
        public string CouponsName;
        public int UseScope;
        public string StartDate;
        public string EndDate;
        public int Price;
        public double Discount;
        public string ProductId;
    }

    public sealed class Catalogue
    {
        public string DataDir { get; }
        public ServerConfig Config;
        public List<Level> Levels;
        public List<Theme> Themes;
        public List<Book> Books;
        public List<int> Fm;
        public Dictionary<string, List<TopicLevel>> Topics;
        public List<Product> Products;
        public List<Coupon> Coupons;

        static readonly JsonSerializerOptions ReadOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
        };

        public Catalogue(string dataDir)
        {
            DataDir = dataDir;
            Config = Read<ServerConfig>("config.json");
            Levels = Read<List<Level>>("levels.json");
            Themes = Read<List<Theme>>("themes.json");
            Books = Read<List<Book>>("books.json");
            Fm = Read<List<int>>("fm.json");
            Topics = Read<Dictionary<string, List<TopicLevel>>>("topics.json");
            Products = Read<List<Product>>("products.json");
            Coupons = Read<List<Coupon>>("coupons.json");
            foreach (var b in Books)
            {
                foreach (var p in b.Pages)
                {
                    if (p.Cues.Count != p.Words().Length)
                        throw new InvalidDataException("book " + b.Id + ": cues do not match the words of \"" + p.Text + "\"");
                }
            }
        }

        T Read<T>(string name)
        {
            string path = Path.Combine(DataDir, name);
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), ReadOptions);
        }

        public Book FindBook(int id) => Books.FirstOrDefault(b => b.Id == id);
        public Level FindLevel(int cid) => Levels.FirstOrDefault(l => l.Cid == cid);
        public Theme FindTheme(int sid) => Themes.FirstOrDefault(t => t.Sid == sid);
        public Product FindProduct(string id) => Products.FirstOrDefault(p => p.ProductId == id);
        public Coupon FindCoupon(int id) => Coupons.FirstOrDefault(c => c.CouponsId == id);

        public string CatName(int cid) => FindLevel(cid)?.CatName ?? cid.ToString();

        public List<string> SceneNames(Book b) =>
            b.Sids.Select(s => FindTheme(s)?.Name).Where(n => n != null).ToList();

        public List<TopicLevel> TopicsOf(int bookId) =>
            Topics.TryGetValue(bookId.ToString(), out var list) ? list : new List<TopicLevel>();

        public string MediaPath(string fileName) => Path.Combine(DataDir, "media", fileName);

        public byte[] Media(string fileName)
        {
            string path = MediaPath(fileName);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>The lrc.json the picture-book managers read: page 0 is the cover (title, no
        /// cues), page N is pN with one section whose words carry their cue times.</summary>
        public string BuildLyrics(Book b)
        {
            var pages = new List<object>();
            pages.Add(new
            {
                page_number = "0",
                sections = new[]
                {
                    new
                    {
                        section_sequence = "1",
                        text = b.Name,
                        audio_filename = "cover.mp3",
                        words = b.Name.Split(' ').Select((w, i) => LyricWord(i, w, null)).ToList(),
                    },
                },
            });
            for (int n = 0; n < b.Pages.Count; n++)
            {
                var p = b.Pages[n];
                string[] words = p.Words();
                pages.Add(new
                {
                    page_number = (n + 1).ToString(),
                    sections = new[]
                    {
                        new
                        {
                            section_sequence = "1",
                            text = p.Text,
                            audio_filename = "p" + (n + 1) + ".mp3",
                            words = words.Select((w, i) => LyricWord(i, w, p.Cues[i])).ToList(),
                        },
                    },
                });
            }
            return JsonSerializer.Serialize(new { book_id = b.Id.ToString(), pages }, Json.WriteOptions);
        }

        static object LyricWord(int index, string word, int[] cue) => new
        {
            word_sequence = (index + 1).ToString(),
            word_text = word,
            cue_start_ms = cue == null ? "" : cue[0].ToString(),
            cue_end_ms = cue == null ? "" : cue[1].ToString(),
            boundingbox_top = "",
            boundingbox_left = "",
            boundingbox_width = "",
            boundingbox_height = "",
        };

        /// <summary>The book's zip, entries at the root (mp3/cover.mp3, mp3/pN.mp3, pic/cover.png,
        /// pic/pN.png, lrc.json), every entry encrypted with the password the app unzips with.</summary>
        public byte[] BuildZip(Book b)
        {
            using var zip = new ZipFile(Encoding.UTF8);
            zip.Password = Config.ZipPassword;
            zip.Encryption = EncryptionAlgorithm.PkzipWeak;
            zip.AddEntry("mp3/cover.mp3", File.ReadAllBytes(MediaPath(b.CoverAudio)));
            zip.AddEntry("pic/cover.png", File.ReadAllBytes(MediaPath(b.Cover)));
            for (int n = 0; n < b.Pages.Count; n++)
            {
                zip.AddEntry("mp3/p" + (n + 1) + ".mp3", File.ReadAllBytes(MediaPath(b.Pages[n].Audio)));
                zip.AddEntry("pic/p" + (n + 1) + ".png", File.ReadAllBytes(MediaPath(b.Pages[n].Pic)));
            }
            zip.AddEntry("lrc.json", Encoding.UTF8.GetBytes(BuildLyrics(b)));
            using var ms = new MemoryStream();
            zip.Save(ms);
            return ms.ToArray();
        }
    }

    static class Json
    {
        public static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            IncludeFields = true,
        };
    }
}
