/*
 * Main-panel animation step for the star tournament that reads StarActData and then reports false
 * to the completion callback, if one is set.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IxroLia;

namespace IxroLia
{
    public class StarTourUtils
    {
	    public static bool ShowTime = false;
    }
    
	public class StarTournamentAnimation : BaseMainPanelAnim
	{
		public StarTournamentAnimation(Action<bool> onComplete) : base(onComplete)
		{
		}

		public override void Process()
		{
			StarActData starData = ActData.Get<StarActData>();

			if (finishCallBack != null)
			{
				finishCallBack(false);	
			}
		}
	}
}
