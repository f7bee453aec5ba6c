/*
 * Object pool for one IXPool type. Get builds a new wrapper around a fresh prefab instance, or
 * reuses the last entry in freeList. Put reparents the object under a shared root, deactivates it
 * and moves it from useList to freeList. PutAll returns every in-use object. UnloadUnused destroys
 * only the free objects, while Clear destroys both lists' objects. The root GameObject survives
 * scene loads, so pooled objects parked under it do too.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace IxroLia
{
    public class XPool
    {
        // 当前被使用的对象
        private List<IXPool> useList;

        // 未被使用的对象
        private List<IXPool> freeList;

        // 构造器
        private ConstructorInfo constructorInfo;

        // 对象池父节点
        private Transform root;

        public XPool(ConstructorInfo constructorInfo)
        {
            useList = new List<IXPool>();
            freeList = new List<IXPool>();
            this.constructorInfo = constructorInfo;
            // The root is named after the constructor's reflected type plus "_Pool".
            // DontDestroyOnLoad keeps it, and its parked children, across scene changes.
            root = new GameObject(constructorInfo.ReflectedType.Name + "_Pool").transform;
            Object.DontDestroyOnLoad(root.gameObject);
        }

        /// <summary> 从对象池获取一个对象 </summary>
        public IXPool Get(GameObject prefab)
        {
            IXPool xPool;
            if (freeList.Count <= 0)
            {
                // A new prefab copy is made only when freeList is empty. A reused object keeps the
                // prefab it was built from, whatever prefab is passed now.
                GameObject gameObject = Object.Instantiate(prefab);
                // Invoke(null) calls the stored parameterless constructor, and Init then attaches
                // the new GameObject to the wrapper.
                xPool = constructorInfo.Invoke(null) as IXPool;
                xPool.Init(gameObject);
                useList.Add(xPool);
            }
            else
            {
                // Taking the last free entry lets RemoveAt avoid shifting the rest of the list.
                xPool = freeList[freeList.Count - 1];
                freeList.RemoveAt(freeList.Count - 1);
                xPool.OnPop();
                useList.Add(xPool);
            }

            return xPool;
        }

        /// <summary> 回收一个对象 </summary>
        public void Put(IXPool free)
        {
            // The object is parked and deactivated before OnPut runs, and then it becomes
            // available to the next Get.
            free.GetTransform().SetParent(root);
            free.GetTransform().gameObject.SetActive(false);

            useList.Remove(free);

            free.OnPut();
            freeList.Add(free);
        }

        /// <summary> 将全部使用中的对象回收 </summary>
        public void PutAll()
        {
            // The loop runs backwards because Put removes entries from useList; a forward loop
            // would skip the element after each removal.
            for (int i = useList.Count - 1; i > -1; i--)
            {
                Put(useList[i]);
            }
        }

        /// <summary> 卸载对象池 </summary>
        public void UnloadUnused()
        {
            // Only free objects are destroyed here, and objects still in use are left untouched.
            for (int i = 0; i < freeList.Count; i++)
            {
                freeList[i].OnDestroy();
            }

            freeList.Clear();
        }

        /// <summary> 销毁全部 </summary>
        public void Clear()
        {
            //  将已回收的Destroy
            for (int i = 0; i < freeList.Count; i++)
            {
                freeList[i].OnDestroy();
            }

            freeList.Clear();

            //  将未回收的全部Destroy
            for (int i = useList.Count - 1; i > -1; i--)
            {
                useList[i].OnDestroy();
            }

            // Both lists end up empty, but the root GameObject itself is kept.
            useList.Clear();
        }
    }
}
