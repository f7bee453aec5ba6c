/*
 * Static registry that holds one XPool per type and forwards get, put, put-all and clear calls to
 * it. A pool is created lazily on the first call that names its type, including Put, PutAll and
 * Clear. Pools are never removed from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class XPoolManager
    {
        // 池
        private static List<KeyValuePair<Type, XPool>> pools = new List<KeyValuePair<Type, XPool>>();

        // 通过List管理对象池,猜测检索速度较快因此舍弃字典的方式
        private static XPool GetPool(Type type)
        {
            // Lookup is a linear scan comparing Type references, so the cost grows with the number
            // of pooled types.
            for (int i = 0; i < pools.Count; i++)
            {
                if (pools[i].Key == type)
                {
                    return pools[i].Value;
                }
            }

            // The new pool uses the type's public parameterless constructor. Get<T>'s new()
            // constraint guarantees one exists for types that arrive through Get.
            XPool xPool = new XPool(type.GetConstructor(Type.EmptyTypes));
            pools.Add(new KeyValuePair<Type, XPool>(type, xPool));
            return xPool;
        }

        /// <summary> 从对象池获取一个对象 </summary>
        public static T Get<T>(GameObject prefab) where T : class, new()
        {
            XPool xPool = GetPool(typeof(T));
            // The "as T" cast matches because this pool constructs exactly T.
            return xPool.Get(prefab) as T;
        }

        /// <summary> 回收一个对象 </summary>
        public static void Put(IXPool free)
        {
            // Put finds the pool by the object's runtime type, which is the same T its pool built
            // it from.
            XPool xPool = GetPool(free.GetType());
            xPool.Put(free);
        }

        /// <summary> 将指定类型全部回收 </summary>
        public static void PutAll<T>()
        {
            XPool xPool = GetPool(typeof(T));
            xPool.PutAll();
        }

        /// <summary> 将所有对象池内未回收对象销毁以释放内存 </summary>
        public static void UnloadUnused()
        {
            for (int i = 0; i < pools.Count; i++)
            {
                pools[i].Value.UnloadUnused();
            }
        }

        /// <summary> 将指定类型对象池全部销毁 </summary>
        public static void Clear<T>()
        {
            // Clear<T> empties the pool but leaves it registered, so a later Get<T> reuses the
            // same root.
            XPool xPool = GetPool(typeof(T));
            xPool.Clear();
        }
    }
}
