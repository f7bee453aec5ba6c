/*
 * Weighted publish/subscribe keyed by T. A listener is registered under a key alone, or under a
 * key plus sub-key, which is stored under a string such as "Gold$3" for key Gold and sub-key 3.
 * Notify first calls every listener on the key, then, if a sub-key is given, those on the sub-key.
 * Each list runs in ascending weight order. Each list is re-sorted on every registration.
 * Notification walks a snapshot, so callbacks may register or remove listeners. One listener's
 * exception is logged and the others still run.
 */
using System;
using System.Collections.Generic;

namespace IxroLia
{
    public abstract class Observer<T,K,V>
    {
        private Dictionary<T, List<ListenerBean<K, V>>> listenerAll = new Dictionary<T, List<ListenerBean<K, V>>>();
        /// <summary>
        /// String keys let any sub-key object be combined with its parent key.
        /// </summary>
        private Dictionary<string, List<ListenerBean<K, V>>> listenerAllSub = new Dictionary<string, List<ListenerBean<K, V>>>();

        public void Notify(T key,KeyValues<K,V> kv)
        {
            // With no sub-key, only key-level listeners are called.
            Notify(key, null, kv);
        }

        public void Notify(T key,object subKey, KeyValues<K, V> kv)
        {
            List<ListenerBean<K,V>> listAll = null;
            //通知键最父键
            if (listenerAll.TryGetValue(key,out listAll))
            {
                Notify(listAll, kv);
            }
            //通知子键
            if (subKey != null)
            {
                string sk = CreateSubKey(key,subKey);
                List<ListenerBean<K, V>> listAllSub = null;
                if (listenerAllSub.TryGetValue(sk, out listAllSub))
                {
                    Notify(listAllSub, kv);
                }
            }
        }

        private void Notify(List<ListenerBean<K, V>> listAll, KeyValues<K, V> kv)
        {
            // The snapshot keeps the loop valid if a listener changes this list while running.
            foreach (var item in listAll.ToArray())
            {
                try
                {
                    item.Action(kv);
                }
                catch (Exception ex)
                {
                    Logger.LogError("notify error,er=" + ex.ToString());
                }
            }
        }

        public void Remove(T key, Action<KeyValues<K, V>> action)
        {
            RemoveSub(key, null, action);
        }

        /// <summary>
        /// A null sub-key targets the key-level list; an unknown key or sub-key does nothing.
        /// </summary>
        public void RemoveSub(T key, object subKey, Action<KeyValues<K, V>> action)
        {
            if (subKey == null)
            {
                List<ListenerBean<K, V>> listAll;
                if (!listenerAll.TryGetValue(key, out listAll))
                {
                    return;
                }
                RemoveListener(listAll, action);
            }
            else
            {
                string sk = CreateSubKey(key, subKey);
                List<ListenerBean<K, V>> listAllSub = null;
                if (!listenerAllSub.TryGetValue(sk, out listAllSub))
                {
                    return;
                }
                RemoveListener(listAllSub,action);
            }
        }

        private void RemoveListener(List<ListenerBean<K,V>> listAll, Action<KeyValues<K, V>> action)
        {
            // Only the first matching listener is removed, so an action registered twice needs two
            // calls.
            foreach (var item in listAll)
            {
                if (item.Action == action)
                {
                    listAll.Remove(item);
                    return;
                }
            }
        }

        public void Register(T key, Action<KeyValues<K, V>> action, int weight)
        {
            RegisterSub(key, null, action, weight);
        }

        public void RegisterSub(T key, object subKey, Action<KeyValues<K, V>> action, int weight)
        {
            if (subKey == null)
            {
                List<ListenerBean<K, V>> listAll;
                if (!listenerAll.TryGetValue(key, out listAll))
                {
                    listAll = new List<ListenerBean<K, V>>();
                    listenerAll.Add(key, listAll);
                }
                Register(listAll, action, weight);
            }
            else
            {
                string sk = CreateSubKey(key, subKey);
                List<ListenerBean<K, V>> listAllSub;
                if (!listenerAllSub.TryGetValue(sk, out listAllSub))
                {
                    listAllSub = new List<ListenerBean<K, V>>();
                    listenerAllSub.Add(sk, listAllSub);
                }
                Register(listAllSub, action, weight);
            }
        }

        private void Register(List<ListenerBean<K, V>> listAll, Action<KeyValues<K, V>> action,int weight)
        {
            // Duplicates are not checked; registering the same action twice calls it twice.
            ListenerBean<K,V> listBean = new ListenerBean<K,V>()
            {
                Weight = weight,
                Action = action,
            };
            listAll.Add(listBean);
            // List.Sort is not stable, so listeners with equal weights have no guaranteed order.
            listAll.Sort(new Comparison<ListenerBean<K,V>>((x,y) =>
            {
                return x.Weight.CompareTo(y.Weight);
            }));
        }

        private string CreateSubKey(T key,object subKey)
        {
            string sk = key.ToString();
            // A sub-key whose text is empty adds no suffix, so the entry is stored in the sub-key
            // map under the plain key text.
            if (subKey != null && !subKey.ToString().Equals(""))
            {
                sk += "$" + subKey.ToString();
            }
            return sk;
        }
    }
}
