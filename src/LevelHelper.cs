/*
 * Lazily created singleton that reports the highest level the user has won, read from the Level
 * count in Bag.
 */
using UnityEngine;

namespace IxroLia
{
	public class LevelHelper
	{
		static LevelHelper _instance;
		int _highestLevelUserWon;
		public bool levelUnLocked = false;
		
		public LevelHelper()
		{
		}
		
		public static LevelHelper Instance
		{
		    get
		    {
		        if (_instance == null)
		        {
		            _instance = new LevelHelper();
		        }

		        return _instance;
		    }
		}
		
		public int GetHighestLevelUserWon()
		{
			return Bag.Inst.GetItemCount(EItemType.Level);
		}
		
	}
}
