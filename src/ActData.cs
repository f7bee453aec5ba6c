/*
 * Static shortcut to the ActivityManager singleton; Get<T> returns the first registered activity
 * data of type T, or null.
 */
using UnityEngine;

namespace IxroLia
{
	//外部调用活动数据的通用方法
	public static class ActData
	{
		public static ActivityManager ActivityMgr
		{
			get
			{
				return IxroLia.ActivityManager.Instance;
			}
		}

		public static T Get<T>() where T : IActivityNetData
		{
			if (ActivityMgr == null)
				return null;
			return ActivityMgr.GetData<T>();
		}
	}

}
