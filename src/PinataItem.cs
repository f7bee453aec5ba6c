/*
 * Describes a board item of type Pinata that casts a shadow. When its explosion starts, it plays
 * the small-sheep explode sound and shows the roadblock effect once at its current cell.
 */
namespace IxroLia
{
    public class PinataItem : Item
    {
        public PinataItem() { }

        public override ItemType GetItemType()
        {
            return ItemType.Pinata;
        }

        public override bool CanCastShadow()
        {
            return true;
        }

        protected override void ShowExStartAnimation()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_SmallSheep_Explode, PlayMode.OnceByFrame, null, 1);
            var effectEntity = EffectManager.Instance.ShowEffect(GameEffectType.ROADBLOCK, curCell);
            effectEntity.PlayOnce();
        }
    }
}
