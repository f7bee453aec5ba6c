/*
 * Holds a completion callback; by default, Process finishes at once, calling it with false when
 * one is set.
 */
using System;
using UnityEngine;
namespace IxroLia
{
	public class BaseMainPanelAnim
	{
		public System.Action<bool> finishCallBack;
		public BaseMainPanelAnim(System.Action<bool> finishcallback)
		{
			finishCallBack = finishcallback;
		}

		public virtual void Process()
		{
			if(finishCallBack!=null)
			{
				finishCallBack(false);
			}
		}
	}
}
