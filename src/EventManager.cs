/*
 * Routes UI events to registered handlers of 0 to 2 arguments, keyed by UIEventDefine. Each event
 * keeps a list of entries that pair a delegate with a const flag. Add ignores null and any
 * delegate already equal to one in the list, and Remove deletes by that same equality. A trigger
 * calls each handler on a copy of the list, directly when its delegate type matches the trigger's
 * and otherwise through Call. StartUp empties the whole table, const entries included.
 */
using System;
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// The UI event hub behind Singleton.Instance, keyed by UIEventDefine. Handlers take 0-2
    /// arguments. Const handlers survive CleanUp (run on every stage change); the others are
    /// dropped there. A handler whose argument types differ from the trigger's (e.g. an enum
    /// handler triggered with its int value) gets the arguments converted.
    /// </summary>
    public class EventManager
    {
        /// <summary>
        /// One registration: the delegate as given, plus whether CleanUp must keep it.
        /// </summary>
        private class Entry
        {
            public Delegate handler;
            public bool isConst;
        }

        private readonly Dictionary<UIEventDefine, List<Entry>> table = new Dictionary<UIEventDefine, List<Entry>>();

        public void StartUp()
        {
            table.Clear();
        }

        public void CleanUp()
        {
            foreach (List<Entry> list in table.Values)
                list.RemoveAll(e => !e.isConst);
        }

        public void AddClientHandler(UIEventDefine evt, Action handler) { Add(evt, handler, false); }
        public void AddClientHandler<T>(UIEventDefine evt, Action<T> handler) { Add(evt, handler, false); }
        public void AddClientHandler<T1, T2>(UIEventDefine evt, Action<T1, T2> handler) { Add(evt, handler, false); }
        /// <summary>
        /// Only the zero-argument form can register a const handler.
        /// </summary>
        public void AddConstClientHandler(UIEventDefine evt, Action handler) { Add(evt, handler, true); }

        public void RemoveClientHandler(UIEventDefine evt, Action handler) { Remove(evt, handler); }
        public void RemoveClientHandler<T>(UIEventDefine evt, Action<T> handler) { Remove(evt, handler); }
        public void RemoveClientHandler<T1, T2>(UIEventDefine evt, Action<T1, T2> handler) { Remove(evt, handler); }

        public void TriggerHandler(UIEventDefine evt)
        {
            foreach (Delegate d in Handlers(evt))
            {
                Action a = d as Action;
                if (a != null) a(); else Call(d);
            }
        }

        public void TriggerHandler<T>(UIEventDefine evt, T arg)
        {
            foreach (Delegate d in Handlers(evt))
            {
                Action<T> a = d as Action<T>;
                if (a != null) a(arg); else Call(d, arg);
            }
        }

        public void TriggerHandler<T1, T2>(UIEventDefine evt, T1 arg1, T2 arg2)
        {
            foreach (Delegate d in Handlers(evt))
            {
                Action<T1, T2> a = d as Action<T1, T2>;
                if (a != null) a(arg1, arg2); else Call(d, arg1, arg2);
            }
        }

        /// <summary>
        /// Same path as TriggerHandler: const and non-const handlers both run.
        /// </summary>
        public void TriggerConstHandler(UIEventDefine evt)
        {
            TriggerHandler(evt);
        }

        private void Add(UIEventDefine evt, Delegate handler, bool isConst)
        {
            if (handler == null) return;
            List<Entry> list;
            if (!table.TryGetValue(evt, out list))
            {
                list = new List<Entry>();
                table.Add(evt, list);
            }
            // Equality is delegate equality (same method, same target), so a second Add of the
            // same handler leaves a single entry.
            if (list.Exists(e => e.handler.Equals(handler))) return;
            list.Add(new Entry { handler = handler, isConst = isConst });
        }

        private void Remove(UIEventDefine evt, Delegate handler)
        {
            List<Entry> list;
            if (handler != null && table.TryGetValue(evt, out list))
                list.RemoveAll(e => e.handler.Equals(handler));
        }

        // A copy, so handlers may add or remove handlers while the event runs.
        private Delegate[] Handlers(UIEventDefine evt)
        {
            List<Entry> list;
            if (!table.TryGetValue(evt, out list) || list.Count == 0) return Array.Empty<Delegate>();
            return list.ConvertAll(e => e.handler).ToArray();
        }

        private static void Call(Delegate d, params object[] args)
        {
            // The handler's own parameter types come from its delegate type's Invoke method.
            var ps = d.GetType().GetMethod("Invoke").GetParameters();
            object[] call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                // Parameters past the given arguments get null, and extra arguments are dropped.
                // Example: an Action<int, string> triggered with one int gets (value, null).
                object v = i < args.Length ? args[i] : null;
                Type t = ps[i].ParameterType;
                if (v != null && !t.IsInstanceOfType(v))
                    v = t.IsEnum ? Enum.ToObject(t, v) : Convert.ChangeType(v, t);
                else if (v == null && t.IsValueType)
                    v = Activator.CreateInstance(t);
                call[i] = v;
            }
            // Exceptions from the handler come back wrapped in TargetInvocationException, as
            // DynamicInvoke does.
            d.DynamicInvoke(call);
        }
    }
}
