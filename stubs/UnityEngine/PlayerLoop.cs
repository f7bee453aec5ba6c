// Stand-in for the Unity player loop: the host (stubs/Player) and the tests drive frames through it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<Action> hooks = new List<Action>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();

        public static bool QuitRequested { get; private set; }
        public static IEnumerable<GameObject> Roots => Scene.roots.ToArray();

        public static void AddHook(Action hook) { if (!hooks.Contains(hook)) hooks.Add(hook); }
        public static void RemoveHook(Action hook) => hooks.Remove(hook);
        public static void Post(Action action) => posted.Enqueue(action);

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            foreach (var d in destroyQueue) if (ReferenceEquals(d.obj, obj) && d.at <= 0) return;
            destroyQueue.Add((obj, delay > 0 ? Time.time + delay : -1f));
        }

        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            while (posted.TryDequeue(out Action a)) Guard(a);

            StartNew();
            // FixedUpdate runs exactly once per RunFrame here, whatever deltaTime is; Unity runs
            // it zero or more times per frame on a fixed timestep.
            Each("FixedUpdate");
            Each("Update");
            foreach (Coroutine co in Scene.coroutines.ToArray())
                if (!co.done && co.Ready()) co.Step();
            foreach (Action h in hooks.ToArray()) Guard(h);
            Each("LateUpdate");
            foreach (Coroutine co in Scene.coroutines.ToArray())
                if (!co.done && co.WaitsForEndOfFrame) co.Step();
            Scene.coroutines.RemoveAll(c => c.done);

            foreach (var d in destroyQueue.ToArray())
            {
                if (d.at > 0 && Time.time < d.at) continue;
                destroyQueue.Remove(d);
                Object.DestroyImmediate(d.obj);
            }
            PlayerPrefs.Flush();
        }

        static void StartNew()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
                {
                    if (mb.started || !mb.enabledState || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = again = true;
                    MethodInfo m = Scene.Message(mb.GetType(), "Start");
                    if (m != null && Scene.Call(mb, m, null) is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
                if (mb.started && mb.enabledState && !mb.destroyed && Scene.Message(mb.GetType(), message) != null && mb.gameObject.activeInHierarchy) mb.Send(message);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // Simulated finger: pointer down, up and click, each to the first object up the parent chain with a handler.
        // As Unity's raycaster, it reaches an object only where it or an active child has a Graphic with raycastTarget on
        // (an object with no Graphic is reached as it is).
        public static bool Tap(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            var graphics = target.GetComponentsInChildren<UI.Graphic>();
            if (graphics.Length > 0 && !Array.Exists(graphics, g => g.raycastTarget)) return false;
            var data = new PointerEventData(EventSystem.current)
            {
                position = Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(target.transform.position) : (Vector2)target.transform.position,
                button = PointerEventData.InputButton.Left,
                clickCount = 1,
                clickTime = Time.unscaledTime,
                eligibleForClick = true,
            };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            data.rawPointerPress = target;
            EventSystem.pointerOver = target;
            try { return Deliver(target, data); } finally { EventSystem.pointerOver = null; }
        }

        // As Unity's input module: the press goes to the first down-handler up the chain (else the click handler),
        // up to the pressed object, and the click only when the pressed object is the click handler.
        static bool Deliver(GameObject target, PointerEventData data)
        {
            // Unlike Unity's input module, no enter, exit, potential-drag or drag events are sent,
            // and down, up and click all happen in one call instead of across frames.
            GameObject pressed = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown((PointerEventData)d));
            bool handled = pressed != null;
            pressed ??= ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.pointerPress = pressed;
            // The pressed object, or null, becomes the selection here; in Unity the input module
            // clears a selection that does not belong to the pressed object, and
            // Selectable.OnPointerDown selects the control.
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(pressed, data);
            handled |= ExecuteEvents.Execute<IPointerUpHandler>(pressed, data, (h, d) => h.OnPointerUp((PointerEventData)d));
            if (pressed != null && pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(target))
                handled |= ExecuteEvents.Execute<IPointerClickHandler>(pressed, data, (h, d) => h.OnPointerClick((PointerEventData)d));
            return handled;
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void SetPause(bool paused)
        {
            foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Send("OnApplicationPause", paused);
        }

        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
                if (!mb.destroyed) mb.Send("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    // The one scene: root objects, live behaviours and coroutines, activation bookkeeping.
    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            Type[] sig = name == "OnApplicationPause" ? new[] { typeof(bool) } : Type.EmptyTypes;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, sig, null);
            return messages[(type, name)] = m;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform c in go.transform.children) Subtree(c.gameObject, into);
        }

        // Applies a change that may switch objects in go's subtree on or off, then sends OnDisable / Awake+OnEnable.
        internal static void ChangeActivation(GameObject go, Action change)
        {
            var objs = new List<GameObject>();
            Subtree(go, objs);
            var was = new bool[objs.Count];
            for (int i = 0; i < objs.Count; i++) was[i] = objs[i].activeInHierarchy;
            change();
            for (int i = 0; i < objs.Count; i++)
                if (was[i] && !objs[i].activeInHierarchy)
                    foreach (Component c in objs[i].components.ToArray())
                        if (c is MonoBehaviour mb) { mb.DoDisable(); mb.StopAllCoroutines(); }
            for (int i = 0; i < objs.Count; i++)
                if (!was[i]) ActivateOne(objs[i]);
        }

        internal static void Activate(GameObject root)
        {
            var objs = new List<GameObject>();
            Subtree(root, objs);
            foreach (GameObject g in objs) ActivateOne(g);
        }

        static void ActivateOne(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.destroyed) mb.DoAwakeAndEnable();
            }
        }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Subtree(r, all);
            return all;
        }

        internal static IEnumerable<Object> ObjectsOfType(Type type, bool includeInactive)
        {
            foreach (GameObject g in AllSceneObjects())
            {
                if (g.destroyed || !includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) yield return c;
            }
        }

        internal static Object[] ToArray(IEnumerable<Object> items, Type type)
        {
            var l = new List<Object>(items);
            Array a = Array.CreateInstance(type, l.Count);
            for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
            return (Object[])a;
        }
    }
}
