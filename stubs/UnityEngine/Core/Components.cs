// Stand-in for UnityEngine's renderer-side components (Camera, Canvas, Animator, ParticleSystem, AudioSource...):
// plain holders of the values set, with the state code reads back kept consistent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    // Screen/world conversions are plain linear maps: an orthographic camera at its transform, orthographicSize = half the screen height in world units.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in Scene.ObjectsOfType(typeof(Camera), false))
                {
                    var c = (Camera)o;
                    if (c.CompareTag("MainCamera")) return c;
                    // Falling back to an object named "Main Camera" when no camera carries the
                    // MainCamera tag is this stub's own rule, while Unity's main looks only at the
                    // tag.
                    if (first == null && c.name == "Main Camera") first = c;
                }
                return first;
            }
        }
        /// <summary>
        /// Here current is always the same camera as main, while in Unity it is the camera being
        /// rendered and is null outside rendering.
        /// </summary>
        public static Camera current => main;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        float PixelsPerUnit => Screen.height / (2f * orthographicSize);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            return new Vector3(Screen.width / 2f + l.x * PixelsPerUnit, Screen.height / 2f + l.y * PixelsPerUnit, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit, (s.y - Screen.height / 2f) / PixelsPerUnit, s.z));
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        /// <summary>
        /// Empty here, so nothing is drawn, unlike Unity, where Render draws the camera's view.
        /// </summary>
        public void Render() { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceCamera;
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public float planeDistance { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool isRootCanvas => rootCanvas == this;
        public Canvas rootCanvas { get { Canvas c = this; for (Transform t = transform.parent; t != null; t = t.parent) foreach (Component x in t.gameObject.components) if (x is Canvas p && !p.destroyed) c = p; return c; } }
        /// <summary>
        /// Empty here, whereas Unity rebuilds pending canvas layout and geometry.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
        /// <summary>
        /// Both getters give the same object here, unlike Unity, where reading material makes a
        /// per-renderer copy of the shared one.
        /// </summary>
        public Material sharedMaterial { get => material; set => mat = value; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        /// <summary>
        /// Here visible only means enabled on an active object, while Unity's isVisible asks
        /// whether any camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public void SetPosition(int index, Vector3 position) { if (index >= points.Length) positionCount = index + 1; points[index] = position; }
        public Vector3 GetPosition(int index) => points[index];
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash || Animator.StringToHash(name) == fullPathHash;
    }

    // Records the state asked for: Play/CrossFade set the current state, parameters are kept.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, int> states = new Dictionary<int, int>();
        readonly Dictionary<int, float> stateStart = new Dictionary<int, float>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        /// <summary>
        /// Fixed at one layer here, while Unity counts the controller's layers.
        /// </summary>
        public int layerCount => 1;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, 0f);
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            int l = layer < 0 ? 0 : layer;
            states[l] = stateNameHash;
            stateStart[l] = Time.time - normalizedTime * ClipLength;
        }
        /// <summary>
        /// All of these overloads ignore the transition duration, so the state switches at once,
        /// without Unity's blend.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(StringToHash(stateName), -1, 0f);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(StringToHash(stateName), layer, 0f);
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void CrossFade(int stateHashName, float transitionDuration) => Play(stateHashName, -1, 0f);
        public void CrossFade(int stateHashName, float transitionDuration, int layer) => Play(stateHashName, layer, 0f);
        public void CrossFade(int stateHashName, float transitionDuration, int layer, float normalizedTime) => Play(stateHashName, layer, normalizedTime);

        /// <summary>
        /// Every state takes its length from the controller's first clip, or 1 second when there is
        /// none, while Unity uses the clip of the state being played.
        /// </summary>
        float ClipLength => runtimeAnimatorController?.animationClips is AnimationClip[] c && c.Length > 0 ? c[0].length : 1f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            states.TryGetValue(layerIndex, out int hash);
            stateStart.TryGetValue(layerIndex, out float start);
            float len = ClipLength;
            return new AnimatorStateInfo { shortNameHash = hash, fullPathHash = hash, length = len, normalizedTime = len > 0 ? (Time.time - start) * speed / len : 1f };
        }

        /// <summary>
        /// Triggers stay set until ResetTrigger or Rebind, because nothing here consumes them as
        /// Unity's transitions do.
        /// </summary>
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void SetTrigger(int id) => parameters[id] = true;
        public void ResetTrigger(string name) => parameters[StringToHash(name)] = false;
        public void ResetTrigger(int id) => parameters[id] = false;
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is float f ? f : 0f;
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f;
        public void Rebind() { states.Clear(); parameters.Clear(); }
        /// <summary>
        /// Empty here, so no evaluation happens, unlike Unity's manual Update, which advances the
        /// animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public string playing { get; private set; }
        float started;
        public bool isPlaying => playing != null && Time.time - started < (clip?.length ?? 1f);
        public bool Play() => Play(clip?.name ?? "");
        public bool Play(string animation) { playing = animation; started = Time.time; return true; }
        public void Stop() => playing = null;
        public bool IsPlaying(string name) => isPlaying && playing == name;
    }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd)) { smooth = true };
        bool smooth;
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time > keys[i].time) continue;
                float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                if (smooth) t = t * t * (3f - 2f * t);
                return Mathf.LerpUnclamped(keys[i - 1].value, keys[i].value, t);
            }
            return keys[keys.Length - 1].value;
        }
    }
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        internal sealed class Settings
        {
            public bool loop = true, startSize3D;
            public float duration = 5f, simulationSpeed = 1f, startSizeMultiplier = 1f, startSizeX = 1f, startSizeY = 1f, startSizeZ = 1f;
            public MinMaxCurve startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f;
            public MinMaxGradient startColor = Color.white;
        }
        Settings settings = new Settings();

        // A view onto the system's settings, like Unity's module structs: writes go to the system.
        public struct MainModule
        {
            readonly Settings s;
            internal MainModule(Settings s) { this.s = s; }
            public bool loop { get => s.loop; set => s.loop = value; }
            public float duration { get => s.duration; set => s.duration = value; }
            public float simulationSpeed { get => s.simulationSpeed; set => s.simulationSpeed = value; }
            public MinMaxCurve startDelay { get => s.startDelay; set => s.startDelay = value; }
            public MinMaxCurve startLifetime { get => s.startLifetime; set => s.startLifetime = value; }
            public MinMaxCurve startSpeed { get => s.startSpeed; set => s.startSpeed = value; }
            public MinMaxCurve startSize { get => s.startSize; set => s.startSize = value; }
            public MinMaxGradient startColor { get => s.startColor; set => s.startColor = value; }
            public bool startSize3D { get => s.startSize3D; set => s.startSize3D = value; }
            public float startSizeMultiplier { get => s.startSizeMultiplier; set => s.startSizeMultiplier = value; }
            public float startSizeXMultiplier { get => s.startSizeX; set => s.startSizeX = value; }
            public float startSizeYMultiplier { get => s.startSizeY; set => s.startSizeY = value; }
            public float startSizeZMultiplier { get => s.startSizeZ; set => s.startSizeZ = value; }
        }

        public MainModule main => new MainModule(settings);
        public Color startColor { get => settings.startColor.color; set => settings.startColor = value; }
        public float startSize { get => settings.startSize.constant; set => settings.startSize = value; }
        public float duration => settings.duration;
        public bool loop { get => settings.loop; set => settings.loop = value; }
        bool playing;
        float started;
        public bool isPlaying => playing && (settings.loop || Time.time - started < settings.startDelay.constant + Math.Max(settings.duration, settings.startLifetime.constant));
        public bool isStopped => !isPlaying;
        public float time => playing ? Time.time - started : 0f;
        /// <summary>
        /// Always 0 here, and Clear, Simulate and Emit do nothing, unlike Unity, where particles
        /// are emitted and counted.
        /// </summary>
        public int particleCount => 0;
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; started = Time.time; if (withChildren) foreach (var p in Children()) p.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var p in Children()) p.Stop(false); }
        /// <summary>
        /// The stop behaviour is ignored, so both values just stop playing.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop(withChildren);
        /// <summary>
        /// Pause acts as Stop here with no paused state, while Unity keeps paused particles frozen
        /// so they can resume.
        /// </summary>
        public void Pause() => playing = false;
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
        IEnumerable<ParticleSystem> Children()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) yield return p;
        }

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var o = ((ParticleSystem)src).settings;
            settings = new Settings
            {
                loop = o.loop, startSize3D = o.startSize3D, duration = o.duration, simulationSpeed = o.simulationSpeed,
                startSizeMultiplier = o.startSizeMultiplier, startSizeX = o.startSizeX, startSizeY = o.startSizeY, startSizeZ = o.startSizeZ,
                startDelay = o.startDelay, startLifetime = o.startLifetime, startSpeed = o.startSpeed, startSize = o.startSize, startColor = o.startColor,
            };
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // Playing from Play until Stop/Pause, or until a non-looping clip's length has passed (unscaled time).
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get => playing ? Time.unscaledTime - started : 0f; set => started = Time.unscaledTime - value; }
        bool playing;
        float started;
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - started < clip.length);
        public void Play() { playing = true; started = Time.unscaledTime; }
        /// <summary>
        /// The delay argument is ignored and playback starts at once, unlike Unity's delayed start.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() => playing = false;
        public void Pause() { if (playing) { pausedAt = Time.unscaledTime - started; playing = false; } }
        float pausedAt = -1f;
        public void UnPause() { if (pausedAt >= 0) { playing = true; started = Time.unscaledTime - pausedAt; pausedAt = -1f; } }
        /// <summary>
        /// Plays nothing here, unlike Unity, which plays the clip over the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public static class RectTransformUtility
    {
        // Screen point -> the rect's local plane, through the camera's linear map (or screen = world when no camera).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0)) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(world);
            // Always true here, while Unity returns false when the point cannot be projected onto
            // the rect's plane.
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 p);
            return rect.rect.Contains(p);
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
    }
}
