/*
 * An item that stays in place, cannot be touched and casts no shadow, but can receive a shadow
 * drop. When its explosion starts, it plays the crate sound and a one-shot effect at its cell.
 */
using System;

namespace IxroLia
{
    public class MetaCrateItem : Item
    {
        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanCastShadow()
        {
            return false;
        }

        public override bool CanShadowDrop()
        {
            return true;
        }


        public override void PlayExSound()
        {
            // do nothing now, it plays sound in ShowExStartAnimation
        }

        protected override void ShowExStartAnimation()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Crate_Explode, PlayMode.Random, null, 1);
            EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.MetaCrate, curCell);
            effect.PlayOnce();
        }
    }
}
