/*
 * Display entity for UFO items; it adds nothing to the base initialization and binding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class UfoItemEntity : BaseItemEntity
    {//具体实例类

        public override void Init()
        {
            base.Init();
        }

        public override void OnBind()
        {
            base.OnBind();
        }
    }
}
