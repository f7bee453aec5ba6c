/*
 * Caches the daily and game task lists received from the server and turns in-level events into
 * task progress. OnZJBTaskCallback rebuilds both lists from the reply and raises UI events.
 * ReadySendRequest, called before the request, records which unfinished type-11 tasks to report
 * once the reply arrives. The Task methods log each event through DBGameLogManager and add counts
 * for matching unfinished daily tasks to levelTaskDic, which callers read and clear. The remaining
 * queries derive badge and tab state from the lists.
 */
namespace IxroLia
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class DBGameTaskMgr
	{
		private static DBGameTaskMgr instance;

		public static DBGameTaskMgr Inst
		{
			get
			{
				if (DBGameTaskMgr.instance == null)
				{
					DBGameTaskMgr.instance = new DBGameTaskMgr();
				}
				return DBGameTaskMgr.instance;
			}
		}

		public List<DBGameTask> DataList
		{
			get
			{
				return this.dataList;
			}
		}

		public List<DBGameTask> GameList
		{
			get
			{
				return this.gameList;
			}
		}

		/// <summary>
		/// Builds the quest request but does not send it; the reply goes to OnZJBTaskCallback.
		/// </summary>
		public ProtocolRequest GetNormalTaskData()
		{
			ZJBTaskRequest zjbtaskRequest = new ZJBTaskRequest(new Action<PQuest.STC_ZJQuestData_MSG>(this.OnZJBTaskCallback));
			PQuest.CTS_ZJQuestData_MSG cts_ZJQuestData_MSG = (PQuest.CTS_ZJQuestData_MSG)zjbtaskRequest.baseMessage.MessageData;
			cts_ZJQuestData_MSG.NotNull = 1;
			return zjbtaskRequest;
		}

		/// <summary>
		/// A nonzero ErrorCode leaves the old lists intact. Otherwise both lists are replaced, so
		/// earlier DBGameTask objects, including levelTaskDic keys, no longer belong to them.
		/// </summary>
		public void OnZJBTaskCallback(PQuest.STC_ZJQuestData_MSG msg)
		{
			if (msg.ErrorCode != 0)
			{
				return;
			}
			this.dataList.Clear();
			this.gameList.Clear();
			foreach (PQuest.DQuest dquest in msg.DailyQuests)
			{
				DBGameTask dbgameTask = new DBGameTask();
				dbgameTask.Id = dquest.QuestSn;
				dbgameTask.TaskType = (int)dquest.Type;
				dbgameTask.TaskDes = dquest.Description;
				dbgameTask.GoalValue = dquest.Param1;
				dbgameTask.CurValue = dquest.Curprogress.ToString();
				dbgameTask.GoalType = dquest.Param2;
				dbgameTask.AwardKeys = dquest.RewardKey;
				dbgameTask.AwardNum = dquest.RewardNum;
				dbgameTask.finished = dquest.Finish;
				dbgameTask.ClaimFlag = dquest.Obtain;
				dbgameTask.isRedGift = dquest.Hongbao;
				dbgameTask.isDayTask = true;
				this.DataList.Add(dbgameTask);
			}
			foreach (PQuest.DQuest dquest2 in msg.GameQuests)
			{
				DBGameTask dbgameTask2 = new DBGameTask();
				dbgameTask2.Id = dquest2.QuestSn;
				dbgameTask2.TaskType = (int)dquest2.Type;
				dbgameTask2.TaskDes = dquest2.Description;
				dbgameTask2.GoalValue = dquest2.Param1;
				dbgameTask2.CurValue = dquest2.Curprogress.ToString();
				dbgameTask2.GoalType = dquest2.Param2;
				dbgameTask2.AwardKeys = dquest2.RewardKey;
				dbgameTask2.AwardNum = dquest2.RewardNum;
				dbgameTask2.finished = dquest2.Finish;
				dbgameTask2.ClaimFlag = dquest2.Obtain;
				dbgameTask2.isRedGift = dquest2.Hongbao;
				dbgameTask2.isDayTask = false;
				this.GameList.Add(dbgameTask2);
			}
			// snADList comes from ReadySendRequest. The refreshed entries with those ids are
			// queued, daily ones first, for the progress update event.
			if (this.snADList.Count != 0)
			{
				Queue<DBGameTask> queue = new Queue<DBGameTask>();
				List<DBGameTask> list = this.dataList.FindAll((DBGameTask item) => this.snADList.Contains(item.Id));
				if (list != null)
				{
					foreach (DBGameTask item2 in list)
					{
						queue.Enqueue(item2);
					}
				}
				List<DBGameTask> list2 = this.gameList.FindAll((DBGameTask item) => this.snADList.Contains(item.Id));
				if (list2 != null)
				{
					foreach (DBGameTask item3 in list2)
					{
						queue.Enqueue(item3);
					}
				}
				Singleton.Instance.TriggerHandler<Queue<DBGameTask>>(UIEventDefine.MainTaskProgressUpdate, queue);
			}
			Singleton.Instance.TriggerHandler(UIEventDefine.RefreshLimitedTaskBtn);
			Singleton.Instance.TriggerHandler(UIEventDefine.LimitedTaskClaimTask);
		}

		/// <summary>
		/// Ids are collected only while the current stage is a Level2Stage. Otherwise snADList
		/// stays empty and no progress event fires on the next reply.
		/// </summary>
		public void ReadySendRequest()
		{
			this.snADList.Clear();
			if (StageManager.getInstance().GetCurrentStage() is Level2Stage)
			{
				List<DBGameTask> list = this.dataList.FindAll((DBGameTask item) => !item.finished && item.TaskType == 11);
				if (list != null)
				{
					foreach (DBGameTask item in list)
					{
						this.snADList.Add(item.Id);
					}
				}
				List<DBGameTask> list2 = this.gameList.FindAll((DBGameTask item) => !item.finished && item.TaskType == 11);
				if (list2 != null)
				{
					foreach (DBGameTask item2 in list2)
					{
						this.snADList.Add(item2.Id);
					}
				}
				Logger.LogGreen("Find DataCount:" + list.Count + ",GameCount:" + list2.Count);
			}
		}

		/// <summary>
		/// Sorts both lists in place with SortList. It is needed after a refresh, because the
		/// callback keeps the server's order.
		/// </summary>
		public void GetSortList()
		{
			this.dataList.Sort(new Comparison<DBGameTask>(this.SortList));
			this.gameList.Sort(new Comparison<DBGameTask>(this.SortList));
		}

		public bool IsOpenDayTap()
		{
			bool result = false;
			DBGameTask dbgameTask = null;
			dbgameTask = this.dataList.Find((DBGameTask item) => item.isRedGift && item.finished && item.ClaimFlag == 0);
			if (dbgameTask != null)
			{
				return true;
			}
			dbgameTask = this.gameList.Find((DBGameTask item) => item.isRedGift && item.finished && item.ClaimFlag == 0);
			return dbgameTask == null || result;
		}

		/// <summary>
		/// Orders by SortFlag, then by Id. A claimable task (-1) comes before an unfinished one
		/// (0), and equal flags fall back to ascending Id. SortFlag re-parses its strings on every
		/// comparison.
		/// </summary>
		private int SortList(DBGameTask x, DBGameTask y)
		{
			int sortFlag = x.SortFlag;
			int sortFlag2 = y.SortFlag;
			if (sortFlag != y.SortFlag)
			{
				return sortFlag - sortFlag2;
			}
			return x.Id - y.Id;
		}

		public void Add(DBGameTask task)
		{
			this.DataList.Add(task);
		}

		public void Delete(DBGameTask task)
		{
			this.DataList.Remove(task);
		}

		public bool IsBtnShow()
		{
			return true;
		}

		public bool IsInActivityTime()
		{
			return true;
		}

		/// <summary>
		/// Checks only daily tasks for a finished but unclaimed entry; HasDataAndHasReward does the
		/// same for game tasks.
		/// </summary>
		public bool IsRed()
		{
			for (int i = 0; i < this.DataList.Count; i++)
			{
				if (this.DataList[i].finished && this.DataList[i].ClaimFlag == 0)
				{
					return true;
				}
			}
			return false;
		}

		public Dictionary<DBGameTask, int> GetLevelTaskDic()
		{
			return this.levelTaskDic;
		}

		public void ClearLevelTaskDic()
		{
			this.levelTaskDic.Clear();
		}

		public bool HasDataAndHasReward()
		{
			bool result = false;
			for (int i = 0; i < this.gameList.Count; i++)
			{
				if (!result && this.gameList[i].finished && this.gameList[i].ClaimFlag == 0)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Maps the color to a goal index by subtracting colorOffset, so an ItemType value of 13
		/// gives 2. It then logs the event and adds addCount to every unfinished daily task of type
		/// 1 with that goal. IsInActivityTime always returns true, so only a non-positive addCount
		/// stops it.
		/// </summary>
		public void TaskColorCube(ItemType color, int addCount)
		{
			if (!this.IsInActivityTime() || addCount <= 0)
			{
				return;
			}
			int goalType = (int)(color - this.colorOffset);
			DBGameLogManager.Instance.AddLimitedTaskLog(1, (long)goalType, (long)addCount);
			// GoalType is parsed for each candidate task, so it must hold an integer string.
			List<DBGameTask> list = this.DataList.FindAll((DBGameTask data) => data.TaskType == 1 && int.Parse(data.GoalType) == goalType && !data.finished);
			for (int i = 0; i < list.Count; i++)
			{
				DBGameTask key = list[i];
				// Keys are the task objects themselves, and DBGameTask does not override equality,
				// so counts accumulate per instance.
				if (this.levelTaskDic.ContainsKey(key))
				{
					this.levelTaskDic[key] = this.levelTaskDic[key] + addCount;
				}
				else
				{
					this.levelTaskDic.Add(key, addCount);
				}
			}
		}

		/// <summary>
		/// Item types outside the four listed keep propType 0. They are still logged, but they
		/// match only tasks whose goal is 0.
		/// </summary>
		public void TaskInProp(EItemType itemType, int addCount)
		{
			if (!this.IsInActivityTime() || addCount <= 0)
			{
				return;
			}
			int propType = 0;
			switch (itemType)
			{
			case EItemType.Hammer:
				propType = 1;
				break;
			case EItemType.Anvil:
				propType = 2;
				break;
			case EItemType.BoxingGlove:
				propType = 3;
				break;
			case EItemType.Dice:
				propType = 4;
				break;
			}
			DBGameLogManager.Instance.AddLimitedTaskLog(2, (long)propType, (long)addCount);
			List<DBGameTask> list = this.DataList.FindAll((DBGameTask data) => data.TaskType == 2 && int.Parse(data.GoalType) == propType && !data.finished);
			for (int i = 0; i < list.Count; i++)
			{
				DBGameTask key = list[i];
				if (this.levelTaskDic.ContainsKey(key))
				{
					this.levelTaskDic[key] = this.levelTaskDic[key] + addCount;
				}
				else
				{
					this.levelTaskDic.Add(key, addCount);
				}
			}
		}

		/// <summary>
		/// This method only logs. Unlisted item types return before logging, and addCount is not
		/// checked, so zero or negative counts are logged too.
		/// </summary>
		public void TaskOutProp(EItemType itemType, int addCount)
		{
			if (!this.IsInActivityTime())
			{
				return;
			}
			int num = 0;
			switch (itemType)
			{
			case EItemType.Bomb:
				num = 1;
				break;
			case EItemType.Rocket:
				num = 2;
				break;
			case EItemType.DiscoBall:
				num = 3;
				break;
			case EItemType.BeforePlayThreeStep:
				num = 4;
				break;
			default:
				return;
			}
			DBGameLogManager.Instance.AddLimitedTaskLog(3, (long)num, (long)addCount);
		}

		/// <summary>
		/// Rejects any task kind other than CREATE_ITEM. The goal index is the item value minus
		/// propOffet, e.g. 10 gives 2.
		/// </summary>
		public void TaskCreateProp(EGameTaskType taskType, ItemType createType, int addCount)
		{
			if (!this.IsInActivityTime() || addCount <= 0)
			{
				return;
			}
			if (taskType != EGameTaskType.CREATE_ITEM)
			{
				Logger.LogError("传入的任务枚举不对，请检查");
				return;
			}
			int goalType = (int)(createType - this.propOffet);
			DBGameLogManager.Instance.AddLimitedTaskLog(4, (long)goalType, (long)addCount);
			List<DBGameTask> list = this.DataList.FindAll((DBGameTask data) => data.TaskType == 4 && int.Parse(data.GoalType) == goalType && !data.finished);
			for (int i = 0; i < list.Count; i++)
			{
				DBGameTask key = list[i];
				if (this.levelTaskDic.ContainsKey(key))
				{
					this.levelTaskDic[key] = this.levelTaskDic[key] + addCount;
				}
				else
				{
					this.levelTaskDic.Add(key, addCount);
				}
			}
		}

		/// <summary>
		/// Same accumulation for type-5 tasks, with the goal index equal to the item value minus
		/// combinePropOffset.
		/// </summary>
		public void TaskUseCombineProp(EGameTaskType taskType, ItemType createType, int addCount)
		{
			if (!this.IsInActivityTime() || addCount <= 0)
			{
				return;
			}
			if (taskType != EGameTaskType.USE_ITEM_UNION)
			{
				Logger.LogError("传入的任务枚举不对，请检查");
				return;
			}
			int goalType = (int)(createType - this.combinePropOffset);
			DBGameLogManager.Instance.AddLimitedTaskLog(5, (long)goalType, (long)addCount);
			List<DBGameTask> list = this.DataList.FindAll((DBGameTask data) => data.TaskType == 5 && int.Parse(data.GoalType) == goalType && !data.finished);
			for (int i = 0; i < list.Count; i++)
			{
				DBGameTask key = list[i];
				if (this.levelTaskDic.ContainsKey(key))
				{
					this.levelTaskDic[key] = this.levelTaskDic[key] + addCount;
				}
				else
				{
					this.levelTaskDic.Add(key, addCount);
				}
			}
		}

		/// <summary>
		/// Counts tasks with finished set in both lists, whether or not the reward was claimed.
		/// </summary>
		public int GetClaminedTaskCount()
		{
			int num = 0;
			List<DBGameTask> list = this.dataList.FindAll((DBGameTask item) => item.finished);
			if (list != null)
			{
				num += list.Count;
			}
			List<DBGameTask> list2 = this.gameList.FindAll((DBGameTask item) => item.finished);
			if (list2 != null)
			{
				num += list2.Count;
			}
			Logger.LogGreen("GetClaminedTaskCount:" + num);
			return num;
		}

		public int GetTotalTaskCount()
		{
			return this.dataList.Count + this.gameList.Count;
		}

		private List<DBGameTask> dataList = new List<DBGameTask>();

		private List<DBGameTask> gameList = new List<DBGameTask>();

		/// <summary>
		/// Task ids recorded by ReadySendRequest and matched against the next quest reply.
		/// </summary>
		private List<int> snADList = new List<int>();

		/// <summary>
		/// Offsets subtracted from item enum values to get task goal indices.
		/// </summary>
		private int colorOffset = 11;

		private int propOffet = 8;

		private int combinePropOffset = 2;

		/// <summary>
		/// Progress added during play, keyed by task; it persists until ClearLevelTaskDic.
		/// </summary>
		private Dictionary<DBGameTask, int> levelTaskDic = new Dictionary<DBGameTask, int>();
	}
}
