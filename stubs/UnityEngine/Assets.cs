// Stand-in for the Unity engine: simple asset types — TextAsset, AssetBundle (raw bundle bytes), Material,
// PhysicMaterial.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public override string ToString() => text;
    }

    public class AssetBundle : Object
    {
        internal byte[] Data;

        AssetBundle() { }

        /// <summary>Accepts data that carries an asset bundle signature; otherwise logs an error and returns null.</summary>
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null) throw new NullReferenceException("binary is null");
            foreach (string sig in new[] { "UnityFS", "UnityWeb", "UnityRaw", "UnityArchive" })
            {
                byte[] s = Encoding.ASCII.GetBytes(sig);
                if (binary.Length < s.Length) continue;
                bool match = true;
                for (int i = 0; i < s.Length && match; i++) match = binary[i] == s[i];
                // Only the leading signature is checked and the bytes are kept as they are,
                // whereas Unity parses the bundle's contents.
                if (match) return new AssetBundle { Data = binary };
            }
            Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
            return null;
        }
    }

    public class Material : Object
    {
    }

    public class PhysicMaterial : Object
    {
    }
}
