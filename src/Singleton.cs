/*
 * Abstract base whose static Instance lazily creates one shared EventManager, checked on both
 * sides of a lock so that concurrent first calls create only one. Dispose clears the shared
 * instance, so the next access builds a fresh EventManager without the earlier handlers; Reset
 * re-runs StartUp.
 */
using System;

namespace IxroLia
{
    public abstract class Singleton: IDisposable
    {
        
        protected static object _lock = new object();//只需要new一次 防止线程卡死
        protected static EventManager _instance = null;//事件

        public abstract void StartUp();

        public static EventManager Instance ///< 单例
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new EventManager();
                        }
                    }
                }

                return _instance;
            }//通知中心
        }

        public abstract void RegNetEvent();

        public virtual void Dispose()
        {
            _instance = null;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public virtual void Reset()
        {
            StartUp();
        }
    }
}
