/*
 * Effect entity that starts hidden on Init and shows itself 0.1 seconds later through a
 * TaskManager task; PlayInTime schedules its removal after the given time.
 */
using UnityEngine;
using System.Collections;

namespace IxroLia
{ 
	public class RocketEntity : EffectEntity
{
 	
	public RocketEntity()
	{
	}
	public override void Init ()
	{
		base.Init ();
		this.gameObject.SetActive (false);
		IxroLia.TaskManager.Instance.CreateTask(DealyShow(), null, true, true);
	}
	
	public IEnumerator DealyShow()
	{
		yield return IxroLia.TaskManager.Instance.GetWaitForSecond(0.1f);
		this.gameObject.SetActive(true);
		
	}
	
	public override void PlayInTime (float time)
	{
		SetRemoveTime(time);
	}
		
}
}
