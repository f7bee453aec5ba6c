/*
 * One task entry built from server quest data, with its progress and goal kept as numeric strings.
 */
namespace IxroLia
{
	using PQuest;
	using UnityEngine;
	using UnityEngine.UI;

	public class DBGameTask
	{
		public int Id;

		public int TaskType;

		public string TaskDes;

		public string GoalValue;

		public string CurValue;

		public string GoalType;

		public string AwardKeys;

		public string AwardNum;

		public bool finished;

		public int ClaimFlag;

		public bool isRedGift;

		public bool isDayTask;

		/// <summary>
		/// Sort key: 1 once claimed; otherwise -1 if CurValue has reached GoalValue and 0 if not.
		/// Ascending order therefore puts claimable tasks first.
		/// </summary>
		public int SortFlag
		{
			get
			{
				if (this.ClaimFlag == 0)
				{
					return (int.Parse(this.CurValue) >= int.Parse(this.GoalValue)) ? -1 : 0;
				}
				return 1;
			}
		}
	}
}
