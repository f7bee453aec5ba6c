/*
 * One reward item of an ad hub gear: item id, count and claim state, filled by Init.
 */
namespace IxroLia
{
    public class ADRewardData
    {
        public int gearId;
        public int itemId;
        public int itemCount;
        public ERewardState gainState;

        public void Init(PDef.KeyValue conf, ERewardState state)
        {
            this.itemId = conf.Key;
            // The count arrives as a string. int.Parse throws FormatException when the text is not
            // a number.
            this.itemCount = int.Parse(conf.Value);
            this.gainState = state;
        }
    }
}
