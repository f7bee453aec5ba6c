using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// A loaded bundle: a folder under StreamingAssets (e.g. "data", its files are the assets) or a
    /// single asset file (e.g. "12.txt", "SolidItem.prefab", placeholder when there is no file).
    /// Name is the lower-case name without extension.
    /// </summary>
    public class AssetBundleData
    {
        public string Name { get; private set; }
        private readonly AssetBundle bundle;
        private readonly string mainAsset;

        public AssetBundleData(string name, AssetBundle bundle, string mainAsset)
        {
            Name = System.IO.Path.GetFileNameWithoutExtension(name).ToLower();
            this.bundle = bundle;
            this.mainAsset = mainAsset;
        }

        /// <summary>The bundle's main asset.</summary>
        public T GetAsset<T>() where T : Object
        {
            return bundle.LoadAsset(mainAsset ?? Name, typeof(T)) as T;
        }

        /// <summary>An asset by name (a single-asset bundle holds only its main asset).</summary>
        public T getAsset<T>(string assetName) where T : Object
        {
            return bundle.LoadAsset(mainAsset ?? assetName, typeof(T)) as T;
        }
    }
}
