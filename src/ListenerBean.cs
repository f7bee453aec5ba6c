/*
 * Holds one Observer listener: the callback to run and a weight. Observer sorts each list by
 * ascending weight, so listeners with lower weights run first.
 */
using System;

namespace IxroLia
{
    internal class ListenerBean<K,V>
    {
        private int weight;
        /// <summary>
        /// 权重越小，优先级越高
        /// </summary>
        public int Weight { get { return weight; } set { weight = value; } }

        private Action<KeyValues<K, V>> action;
        public Action<KeyValues<K, V>> Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }
    }
}
