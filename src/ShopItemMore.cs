/*
 * A shop entry that only looks up its bg object on init.
 */
using UnityEngine;

namespace IxroLia
{
    public class ShopItemMore : ShopItemBase
    {
        GameObject bgBtn;
        protected override void OnInit()
        {
            bgBtn = GetGameObjectByPath("bg");
        }
        private void ClickBg(GameObject go)
        {
        }
    }
}
