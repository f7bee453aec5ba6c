/*
 * ShopItemData whose template can be swapped: SetDefaultTT sets the starting product, and SelectTT
 * switches to normalTT once boughtTimes is above 0.
 */
using UnityEngine;
using PShop;

namespace IxroLia {
    public class ShopYueKaData : ShopItemData {
        public ShopObj normalTT;
        public ShopYueKaData (ShopObj template) : base(template){
        }

        public void SetDefaultTT(ShopObj template) {
            tt = template;
        }

        public void SelectTT() {
            if (boughtTimes > 0 ) {
                ChangeTT(normalTT);
            }
        }
    }
}
