/*
 * A lazily created singleton that tracks the rockets on the board. OnCellExplore only raises a
 * flag. The next Update that finds no falling animation clears the flag and rotates each
 * registered rocket once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia 
{
	public class RocketManager
	{
		private static RocketManager _rocketManager;
		
		private RocketManager ()
		{
		}

		public static RocketManager Instance 
		{
			get {
				if (_rocketManager == null) {
					_rocketManager = new RocketManager ();
				}
				return _rocketManager;
			}
		}

		List<RocketItem> allRockets = new List<RocketItem> ();

		public void Reset ()
		{
			needRotate = false;
			allRockets.Clear ();
		}

		public void AddRocket (RocketItem rocketItem)
		{
			// Rockets added after the game has ended are ignored.
			if (LevelManager.Instance.gameEnd == false)
				allRockets.Add (rocketItem);
		}

		public void RemoveRocket (RocketItem rocketItem)
		{
			allRockets.Remove (rocketItem);
		}

		private bool needRotate = false;
		public void OnCellExplore ()
		{
			needRotate = true;	
		}
		
		public void Update ()
		{
		    if (!needRotate)
		        return;
            // needRotate stays set while animations run, so the rotation is postponed to a later
            // Update rather than dropped.
            if (FallManager.Instance.IsItemAnimationRun ())
                return;
            needRotate = false;

            int count = allRockets.Count;
            if (count == 0)
                return;
			count = allRockets.Count;
            for (int i = 0; i < count; i++)
            {
                RocketItem rocketItem = allRockets[i];
                rocketItem.Rotate();
            }
        }
	}
}
