using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DrasaZa;
using DrasaZa.Networking;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace StandIn.Tests
{
    public class BootTests
    {
        [Fact]
        public void GuestLoginSignIsSha256OfSortedPairsAndKey()
        {
            World.Fresh();
            var values = new System.Collections.Generic.SortedDictionary<string, string>
            {
                { "uuid", SystemInfo.deviceUniqueIdentifier }, { "version", ABCGDM.My.version },
                { "source_id", ABCGDM.My.source_id }, { "source", ABCGDM.My.source },
            };
            string query = string.Join("&", values.Select(p => p.Key + "=" + p.Value));
            // The signed text is each key directly followed by its value, with no separators, in
            // sorted-key order, and the key is appended at the end.
            string plain = string.Concat(values.Select(p => p.Key + p.Value)) + ABCGDM.My.AlteFenKey;
            string expected = Convert(SHA256.HashData(Encoding.UTF8.GetBytes(plain)));

            Assert.Equal(expected, new AlteFenEncryptionSHA256().EncryptionURL("http://x/y?" + query));
        }

        /// <summary>
        /// Gives lowercase hex with two digits per byte, so a 32-byte hash becomes 64 characters.
        /// </summary>
        static string Convert(byte[] hash) => string.Concat(hash.Select(b => b.ToString("x2")));

        [Fact]
        public void BootCopiesTutorialBookAndOpensAlteFenMain()
        {
            World.Fresh();
            Host.Boot.CreateBootObject();
            Assert.True(World.RunToScene("AlteFenMain", 100));
            string lrc = Path.Combine(Application.persistentDataPath, "3/lrc.json");
            // The file is polled for separately after the scene check, with its own limit of 100.
            Assert.True(EngineLoop.RunUntil(() => File.Exists(lrc), 100));

            Assert.False(string.IsNullOrEmpty(GDM.My.myGUID));
            // TrimEnd lets localReadAndWritePath carry trailing slashes and still match.
            Assert.Equal(Application.persistentDataPath, GDM.My.localReadAndWritePath.TrimEnd('/'));
            Assert.NotNull(Object.FindObjectOfType<DrasaZa.AlteFenMain.AlteFenMainManager>());
            Assert.Contains(AndroidStandIns.TalkingDataAppCpa.Recorded, r => r.Method == "init");
        }
    }
}
