// Stand-in for UnityEngine.MonoBehaviour: the message life cycle (found by reflection, like Unity) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;

        internal void Send(string message, params object[] args)
        {
            MethodInfo m = Scene.Message(GetType(), message);
            if (m != null) Scene.Call(this, m, args.Length == 0 ? null : args);
        }

        internal void DoAwakeAndEnable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabledFlag && !destroyed && gameObject_.activeInHierarchy) DoEnable();
        }
        internal void DoEnable()
        {
            if (!awoken) { DoAwakeAndEnable(); return; }
            if (enabledState) return;
            enabledState = true;
            Send("OnEnable");
        }
        internal void DoDisable()
        {
            if (!enabledState) return;
            enabledState = false;
            Send("OnDisable");
        }
        internal void Teardown()
        {
            if (destroyed) return;
            DoDisable();
            StopAllCoroutines();
            if (awoken) Send("OnDestroy");
            CancelInvoke();
            Scene.behaviours.Remove(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || !gameObject_.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            Scene.coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var co = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.routine == routine) co.Stop();
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.methodName == methodName) co.Stop();
        }
        /// <summary>
        /// Invoke and InvokeRepeating run as entries in this coroutines list, so StopAllCoroutines
        /// here also cancels pending Invoke calls. In Unity, StopAllCoroutines leaves those calls
        /// running and only CancelInvoke stops them.
        /// </summary>
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray()) co.Stop();
        }

        // Invoke/InvokeRepeating run as coroutines on scaled time.
        readonly List<(string name, Coroutine co)> invokes = new List<(string, Coroutine)>();
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
            Coroutine co = StartCoroutine(Invoker(m, time, repeatRate));
            if (co != null) invokes.Add((methodName, co));
        }
        IEnumerator Invoker(MethodInfo m, float time, float repeat)
        {
            if (time > 0) yield return new WaitForSeconds(time);
            while (true)
            {
                Scene.Call(this, m, null);
                if (repeat < 0) yield break;
                yield return new WaitForSeconds(repeat);
            }
        }
        public void CancelInvoke()
        {
            foreach (var i in invokes) i.co.Stop();
            invokes.Clear();
        }
        public void CancelInvoke(string methodName)
        {
            foreach (var i in invokes.ToArray()) if (i.name == methodName) { i.co.Stop(); invokes.Remove(i); }
        }
        public bool IsInvoking(string methodName) => invokes.Exists(i => i.name == methodName && !i.co.done);
        public bool IsInvoking() => invokes.Exists(i => !i.co.done);

        public static void print(object message) => Debug.Log(message);
    }
}
