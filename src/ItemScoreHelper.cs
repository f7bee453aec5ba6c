/*
 * Looks up a fixed score for an item type by using the enum's integer value as an index into a
 * table.
 */
namespace IxroLia
{
    public static class ItemScoreHelper
    {
        /// <summary>
        /// Out-of-range indexes log an error and score 0. For example, index 2 returns 500 from the
        /// table, while -1 or 64 returns 0.
        /// </summary>
        public static int GetScore(ItemType itemType)
        {
            int len = Item_Scores.Length;
            int index = (int)itemType;
            if (index < 0 || index >= len)
            {
                UnityEngine.Debug.LogError("error score in " + itemType);
                return 0;
            }
            return Item_Scores[index];
        }
        
        /// <summary>
        /// Ten entries per row, 64 in all, so indexes 0 to 63 are valid; entries of 0 give no
        /// score.
        /// </summary>
        private static int[] Item_Scores = new int[] 
        {
            0, 0, 500, 800, 2000, 1300, 3000, 1200, 400, 250,        //0 - 9
            100, 360, 40, 40, 40, 40, 40, 40, 1000, 100,             //10 - 19
            250, 300, 200, 500, 150, 3000, 400, 200, 200, 200,       //20 - 29
            200, 0, 1500, 800, 1000, 600, 500, 0, 0, 250,            //30 - 39
            200, 800, 3000, 40, 0, 250, 250, 250, 1250, 5000,        //40 - 49
            500, 0, 800, 300, 0, 0, 0, 400, 500, 0,                  //50 - 59
            2500, 0, 0, 0                                            //60 - 63
        };

        public static int Score_Step = 2500;
        public static int Score_Step_Skip = 2750;
    }
}
