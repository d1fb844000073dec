// Stand-in for the Unity engine: UnityEngine.Resources — loads assets from <project>/src/Resources/<path>.<ext>
// (.prefab.json prefab, .png/.jpg image, .wav/.mp3 audio, .json/.txt/.bytes text), cached per file so a path
// gives the same asset object each time, as in Unity. The prefab format is in PrefabLoader.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly string[] Extensions = { ".prefab.json", ".png", ".jpg", ".jpeg", ".wav", ".mp3", ".json", ".txt", ".bytes" };
        static readonly Dictionary<string, Object> mainAssets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        static Resources()
        {
            EngineLoop.OnReset += () => { mainAssets.Clear(); sprites.Clear(); };
        }

        internal static string Root => Path.Combine(Application.dataPath, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            if (systemTypeInstance == null) throw new ArgumentNullException(nameof(systemTypeInstance));
            foreach (string ext in Extensions)
            {
                string file = Path.Combine(Root, path.Replace('\\', '/') + ext);
                if (!File.Exists(file)) continue;
                Object found = AssetOfType(file, ext, systemTypeInstance);
                if (found != null) return found;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets() => new DoneOperation();

        static Object AssetOfType(string file, string ext, Type type)
        {
            Object main = MainAsset(file, ext);
            if (Object.IsNull(main)) return null;
            if (type.IsInstanceOfType(main)) return main;
            if (main is Texture2D tex && type.IsAssignableFrom(typeof(Sprite)))
            {
                if (!sprites.TryGetValue(file, out Sprite s) || Object.IsNull(s))
                {
                    s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100f);
                    s.name = tex.name;
                    sprites[file] = s;
                }
                return s;
            }
            if (main is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        static Object MainAsset(string file, string ext)
        {
            if (mainAssets.TryGetValue(file, out Object cached) && !Object.IsNull(cached)) return cached;
            string assetName = Path.GetFileName(file);
            assetName = assetName.Substring(0, assetName.Length - ext.Length);
            Object asset;
            switch (ext)
            {
                case ".prefab.json":
                    asset = PrefabLoader.Load(File.ReadAllText(file), assetName);
                    break;
                case ".png":
                case ".jpg":
                case ".jpeg":
                    asset = Texture2D.FromImageBytes(File.ReadAllBytes(file));
                    break;
                case ".wav":
                case ".mp3":
                    asset = AudioClip.FromBytes(assetName, File.ReadAllBytes(file));
                    break;
                default:
                    asset = new TextAsset(File.ReadAllBytes(file));
                    break;
            }
            if (Object.IsNull(asset)) return null;
            if (!(asset is GameObject)) asset.name = assetName;
            mainAssets[file] = asset;
            return asset;
        }
    }
}
