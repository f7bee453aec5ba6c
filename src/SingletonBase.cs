/*
 * Generic lazy singleton: Instance creates a T on first access without locking. The constructor
 * logs an exception when a second instance is built, with created kept separately for each T.
 * NetWorkOffline shows a tip and returns true when the network is unreachable.
 */
using System;
using UnityEngine;

namespace IxroLia
{
    public class SingletonBase<T> where T : new()
    {
        protected SingletonBase()
        {
            if (created)
            {
                Debug.LogException(new Exception("已经有一个" + typeof(T) + "了！！！！"));
            }
            created = true;
        }
        protected static T instance;
        public bool NetWorkOffline()
        {
            if (NetworkState.IsNetReachable())
            {
                return false;
            }

            SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
            return true;

        }
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
        static bool created = false;
    }
}
