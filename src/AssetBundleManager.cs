using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Loads assets by file name ("12.txt", "T_bang.png", "SolidItem.prefab") through the engine's
    /// AssetBundle over StreamingAssets; each file is its own bundle, "data" is a folder bundle.
    /// Async requests call back once, with non-null data, on the next frame.
    /// </summary>
    public class AssetBundleManager
    {
        private static AssetBundleManager instance;
        private readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public static AssetBundleManager GetInstance()
        {
            return instance ?? (instance = new AssetBundleManager());
        }

        public UnityEngine.Object LoadAsset(string name)
        {
            return LoadAsset(name, null, false);
        }

        public UnityEngine.Object LoadAsset(string name, Type type)
        {
            return LoadAsset(name, type, false);
        }

        /// <summary>With no type, the type follows the extension (.prefab GameObject, .png Texture2D, ...).</summary>
        public UnityEngine.Object LoadAsset(string name, Type type, bool unused)
        {
            return GetBundle(name).LoadAsset(name ?? "", type ?? typeof(UnityEngine.Object));
        }

        public void LoadAssetAsyncByName(string name, Action<AssetBundleData> callBack)
        {
            var data = Open(name);
            PlayerLoop.Post(() =>
            {
                if (callBack != null)
                {
                    callBack(data);
                }
            });
        }

        public AssetBundleDataGroup LoadAssetsAsyncByName(string[] names, Action<List<AssetBundleData>> callBack)
        {
            var group = new AssetBundleDataGroup();
            var list = new List<AssetBundleData>();
            foreach (string name in names)
            {
                list.Add(Open(name));
            }
            PlayerLoop.Post(() =>
            {
                if (callBack != null)
                {
                    callBack(list);
                }
                group.isDone = true;
            });
            return group;
        }

        /// <summary>
        /// A folder bundle. Called back at once: the only caller (ConfFact) starts nothing after it,
        /// and the tables must be ready before the first sound is looked up.
        /// </summary>
        public void loadAssetBunleAsyncByName(string bundleName, Action<AssetBundleData> callBack)
        {
            callBack(new AssetBundleData(bundleName, GetBundle(bundleName), null));
        }

        /// <summary>Closes a bundle named with or without extension ("comicpanel", "SettingPanel.prefab").</summary>
        public void unloadAssetBundle(string bundleName)
        {
            string baseName = Path.GetFileNameWithoutExtension(Key(bundleName));
            foreach (string key in new List<string>(bundles.Keys))
            {
                if (Path.GetFileNameWithoutExtension(key) == baseName)
                {
                    bundles[key].Unload(false);
                    bundles.Remove(key);
                }
            }
        }

        private AssetBundleData Open(string name)
        {
            name = name ?? "";
            return new AssetBundleData(name, GetBundle(name), name);
        }

        private AssetBundle GetBundle(string name)
        {
            string key = Key(name);
            AssetBundle bundle;
            if (!bundles.TryGetValue(key, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, name ?? ""));
                bundles[key] = bundle;
            }
            return bundle;
        }

        private static string Key(string name)
        {
            return (name ?? "").ToLower();
        }
    }
}
