using UnityEngine;

namespace IxroLia
{
    /// <summary>Yielded by a coroutine until the group's callback has run.</summary>
    public class AssetBundleDataGroup : CustomYieldInstruction
    {
        public bool isDone { get; set; }

        public override bool keepWaiting { get { return !isDone; } }
    }
}
