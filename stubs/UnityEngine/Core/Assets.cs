// Stand-in for UnityEngine's assets: TextAsset and renderer-side asset holders, AssetBundle/Resources over files
// under StreamingAssets (a file with no stand-in reader, or no file at all, gives a blank placeholder named after it), WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
        public byte[] bytes => data;
        public string text => Encoding.UTF8.GetString(data);
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; this.format = format; }
        internal Texture2D() { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        // A blank image: the stand-in renders nothing, so encoders give an empty payload.
        public byte[] EncodeToJPG() => Array.Empty<byte>();
        public byte[] EncodeToJPG(int quality) => Array.Empty<byte>();
        public byte[] EncodeToPNG() => Array.Empty<byte>();
        /// <summary>
        /// Any non-null array gives true and the size stays; Unity decodes the image, resizes the
        /// texture to it and returns false for data it cannot decode.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null;
        /// <summary>
        /// Pixels are not kept: SetPixel and ReadPixels do nothing and GetPixel always gives
        /// Color.clear, while Unity reads back the texture's pixels.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) => Color.clear;
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Rect rect { get; internal set; } = new Rect(0, 0, 1, 1);
        public Rect textureRect => rect;
        public Vector2 pivot { get; internal set; } = new Vector2(0.5f, 0.5f);
        public float pixelsPerUnit { get; internal set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        public int samples => (int)(length * frequency);
        /// <summary>
        /// Frequency and channels are fixed and length defaults to one second, unlike Unity, where
        /// these come from the clip's audio data.
        /// </summary>
        public int frequency => 44100;
        public int channels => 2;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Any name gives a new Shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    // Keeps the values set, so code reads back what it wrote.
    public class Material : Object
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        /// <summary>
        /// Only shader, name and values set through the Set methods are copied; mainTexture and
        /// renderQueue keep their defaults, whereas Unity copies the whole source material.
        /// </summary>
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        internal Material() { }
        public void SetFloat(string name, float value) => props[Shader.PropertyToID(name)] = value;
        public void SetFloat(int id, float value) => props[id] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => props.TryGetValue(id, out object v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => props[Shader.PropertyToID(name)] = value;
        public void SetColor(int id, Color value) => props[id] = value;
        public Color GetColor(string name) => props.TryGetValue(Shader.PropertyToID(name), out object v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 value) => props[Shader.PropertyToID(name)] = value;
        public void SetTexture(string name, Texture value) => props[Shader.PropertyToID(name)] = value;
        /// <summary>
        /// True only once a value was set under that name; Unity's HasProperty asks whether the
        /// material's shader declares the property.
        /// </summary>
        public bool HasProperty(string name) => props.ContainsKey(Shader.PropertyToID(name));
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public bool isLooping { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        // A placeholder controller holds one blank clip, so code reading clips finds a length.
        public AnimationClip[] animationClips { get; internal set; } = { new AnimationClip { name = "Default" } };
    }

    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets { get; internal set; }
    }
    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    // A bundle is a folder (its files are the assets), a single file, or a path with no file (placeholders only).
    public class AssetBundle : Object
    {
        readonly string path;
        AssetBundle(string path) { this.path = path; name = System.IO.Path.GetFileName(path); }

        /// <summary>
        /// Returns a bundle for any path, even one with nothing there, and ignores the crc; Unity
        /// returns null when the bundle cannot be loaded.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle(path);
        public static AssetBundle LoadFromFile(string path, uint crc) => new AssetBundle(path);
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) => LoadFromFileAsync(path);
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }

        IEnumerable<string> Files()
        {
            if (Directory.Exists(path)) return Directory.GetFiles(path);
            return File.Exists(path) ? new[] { path } : Array.Empty<string>();
        }
        string FileFor(string assetName)
        {
            string want = System.IO.Path.GetFileName(assetName);
            foreach (string f in Files())
            {
                string n = System.IO.Path.GetFileName(f);
                if (string.Equals(n, want, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(System.IO.Path.GetFileNameWithoutExtension(n), want, StringComparison.OrdinalIgnoreCase))
                    return f;
            }
            return null;
        }

        public string[] GetAllAssetNames()
        {
            var l = new List<string>();
            // Gives lowercase file names only, where Unity lists the lowercase asset paths the
            // bundle was built from.
            foreach (string f in Files()) l.Add(System.IO.Path.GetFileName(f).ToLowerInvariant());
            return l.ToArray();
        }
        public bool Contains(string name) => FileFor(name) != null;

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        /// <summary>
        /// A name with no matching file still gives a blank placeholder for most types, not
        /// TextAsset, where Unity returns null for a missing asset.
        /// </summary>
        public Object LoadAsset(string name, Type type) => AssetFiles.Load(FileFor(name), name, type);
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object a = LoadAsset(name, type);
            return new AssetBundleRequest { asset = a, allAssets = a == null ? new Object[0] : new[] { a } };
        }
        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public T[] LoadAllAssets<T>() where T : Object => (T[])LoadAllAssets(typeof(T));
        public Object[] LoadAllAssets(Type type)
        {
            var l = new List<Object>();
            foreach (string f in Files())
            {
                Object a = AssetFiles.Load(f, System.IO.Path.GetFileName(f), type);
                if (a != null) l.Add(a);
            }
            return Scene.ToArray(l, type);
        }
        public AssetBundleRequest LoadAllAssetsAsync() { var all = LoadAllAssets(); return new AssetBundleRequest { allAssets = all, asset = all.Length > 0 ? all[0] : null }; }
        /// <summary>
        /// Does nothing, so loaded assets stay alive and cached; Unity's Unload(true) destroys the
        /// objects loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    internal static class AssetFiles
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        // The type an untyped request gets, from the asset's extension.
        static Type Guess(string ext)
        {
            switch (ext)
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
                case ".mp3": case ".wav": case ".ogg": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                case ".anim": return typeof(AnimationClip);
                case ".controller": return typeof(RuntimeAnimatorController);
                case ".shader": return typeof(Shader);
                case ".ttf": case ".otf": return typeof(Font);
                case ".txt": case ".bytes": case ".json": case ".xml": case ".csv": return typeof(TextAsset);
                default: return typeof(GameObject);
            }
        }

        internal static Object Load(string file, string assetName, Type type)
        {
            string ext = System.IO.Path.GetExtension(assetName).ToLowerInvariant();
            string baseName = System.IO.Path.GetFileNameWithoutExtension(assetName);
            if (type == null || type == typeof(Object))
            {
                type = Guess(ext);
                if (type == typeof(GameObject) && file != null && ext != ".prefab") type = typeof(TextAsset);
            }
            bool text = type == typeof(TextAsset);
            if (text && file == null) return null;
            // Non-text assets are keyed by lowercase base name and type only, so same-named assets
            // from different bundles or folders share one object, unlike Unity.
            var key = (text ? System.IO.Path.GetFullPath(file) : baseName.ToLowerInvariant(), type);
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            Object a = text ? new TextAsset(baseName, File.ReadAllBytes(file))
                : type == typeof(GameObject) && file != null ? Skeleton(baseName, file) : Placeholder(baseName, type);
            if (a != null) cache[key] = a;
            return a;
        }

        // A .prefab file is a view skeleton: one line per child path under the root, then the engine
        // (or game) component types on it, e.g. "root/title Text"; a word "member=value" sets a property of the
        // component before it, e.g. "root/icon Image raycastTarget=false" (a Vector2 as "x,y", an asset as a blank placeholder of that name). The object stays lenient like a placeholder.
        static GameObject Skeleton(string name, string file)
        {
            var root = new GameObject(name, true, true) { lenient = true };
            foreach (string line in File.ReadAllLines(file))
            {
                var parts = new List<string>(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                if (parts.Count == 0 || parts[0].StartsWith("#")) continue;
                // A path may hold a space ("Scroll View/Viewport"): a word with a '/' goes on with the path.
                while (parts.Count > 1 && parts[1].Contains('/')) { parts[0] += " " + parts[1]; parts.RemoveAt(1); }
                GameObject go = parts[0] == "." ? root : root.transform.Find(parts[0]).gameObject;
                Component last = null;
                for (int i = 1; i < parts.Count; i++)
                {
                    int eq = parts[i].IndexOf('=');
                    if (eq > 0 && last != null)
                    {
                        var p = last.GetType().GetProperty(parts[i].Substring(0, eq));
                        string[] v = parts[i].Substring(eq + 1).Split(',');
                        var inv = System.Globalization.CultureInfo.InvariantCulture;
                        p.SetValue(last, p.PropertyType == typeof(Vector2) ? new Vector2(float.Parse(v[0], inv), float.Parse(v[1], inv))
                            : typeof(Object).IsAssignableFrom(p.PropertyType) ? Placeholder(v[0], p.PropertyType) : Convert.ChangeType(v[0], p.PropertyType, inv));
                        continue;
                    }
                    Type t = null;
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                        foreach (string ns in new[] { "UnityEngine.", "UnityEngine.UI.", "Spine.Unity.", "IxroLia." })
                            t = t ?? asm.GetType(ns + parts[i]);
                    if (t == null) throw new InvalidDataException(file + ": no engine component " + parts[i]);
                    last = go.Find(t) ?? go.AddComponent(t);
                }
            }
            return root;
        }

        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(GameObject)) return new GameObject(name, true, true) { lenient = true };
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true, true) { lenient = true };
                return go.GetComponent(type);
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            if (o is Sprite s) s.texture.name = name;
            return o;
        }
    }

    public static class Resources
    {
        // Resources paths have no extension: "a/b" is a file a/b.* under StreamingAssets.
        static string FileFor(string path)
        {
            string full = System.IO.Path.Combine(Application.streamingAssetsPath, path);
            string dir = System.IO.Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, System.IO.Path.GetFileName(full) + ".*")) return f;
            return File.Exists(full) ? full : null;
        }
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            string file = FileFor(path);
            string asset = System.IO.Path.GetFileName(file ?? path);
            // A path with no file gives a blank placeholder for most types, a GameObject when
            // untyped, where Unity's Resources.Load returns null.
            if (type == typeof(Object) && file == null) type = typeof(GameObject);
            return AssetFiles.Load(file, asset, type);
        }
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        // Scene objects of the type, active or not; the array's runtime type is type[] (callers cast with `as T[]`).
        public static Object[] FindObjectsOfTypeAll(Type type) => Scene.ToArray(Scene.ObjectsOfType(type, true), type);
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => (T[])FindObjectsOfTypeAll(typeof(T));
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    // GET, or POST when data is given; file:// reads the file. Finished when isDone, and yielding it waits for that.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] result = Array.Empty<byte>();
        public string url { get; }
        public string error { get; private set; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://")) result = File.ReadAllBytes(new Uri(url).LocalPath);
                    else
                    {
                        HttpResponseMessage resp = postData == null ? await http.GetAsync(url)
                            : await http.PostAsync(url, new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
                        result = await resp.Content.ReadAsByteArrayAsync();
                        if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
        public override bool keepWaiting => !done;
        public bool isDone => done;
        /// <summary>
        /// Progress is only 0 or 1 here; Unity reports fractions while the download runs.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public byte[] bytes => result;
        public string text => Encoding.UTF8.GetString(result);
        /// <summary>
        /// Each read gives a new blank 1x1 texture named after the URL, while Unity decodes the
        /// downloaded image.
        /// </summary>
        public Texture2D texture => new Texture2D(1, 1) { name = System.IO.Path.GetFileNameWithoutExtension(url) };
        public void Dispose() { }
    }
}
