/*
 * Declares an empty data class and a pair of UI references for an icon and a count.
 */
namespace IxroLia
{
    public class RegressionGiftActData
    {

    }

    public class RegressionGiftItem
    {
        public UnityEngine.UI.Image icon;
        public UnityEngine.UI.Text count;
    }
}
