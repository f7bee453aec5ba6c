/*
 * Reuses ShopItemBig unchanged; ShopPanel gives it the Bottle-type entry.
 */
namespace IxroLia {
    public class ShopItemZSG : ShopItemBig {
        public ShopItemZSG() {
        }
    }
}
