using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// 为了玩法配置
    /// 扔肥皂的动画自动挂载创建功能，使用扔冰块的动画，因为扔肥皂的动画资源并没有
    /// 最好在这里读取对应的动画资源扔肥皂才行
    /// </summary>
    public class SoapItemEntity : ItemEntity
    {
        /// <summary>
        /// 不会被这个调用 ItemEntity 的 TestAnim 写死冰块了
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="direction"></param>
        /// <param name="onThrowAnimationComplete"></param>
        public void TestAnim (Cell from, Cell to, int direction, System.Action<Cell> onThrowAnimationComplete)
        {
            // No animation plays. The callback receives the target cell at once, and a null
            // callback does nothing. This is not an override, so calls through an ItemEntity
            // reference do not reach it.
            if (onThrowAnimationComplete != null)
            {
                onThrowAnimationComplete.Invoke(to);
            }
        }

        // 直接返回肥皂的资源
        public override Sprite GetSprite ()
        {
            // Loads on every call; the as cast yields null if the asset is not a Sprite.
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset("T_feizao.png", typeof(Sprite), false) as Sprite;
            return sprite;
        }
    }
}
