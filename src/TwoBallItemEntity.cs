/*
 * View entity for a two-ball special item, providing the spark call that TwoBombItem makes during
 * its explosion.
 */
namespace IxroLia
{
    public class TwoBallItemEntity : SpecialItemEntity
    {
        public TwoBallItemEntity():base(){}

        public void PlaySpark()
        {
        }

        public void PlayGlow()
        {
        }
    }
}
