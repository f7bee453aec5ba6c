/*
 * Keeps an ordered queue of game action logs that are mirrored in SQLite, numbers them with a
 * persisted sequence counter, and ships them to the server. Each Add method builds a DBGameLog,
 * and AddLog stamps it with CurSeq, inserts it and advances the counter. When a GameLogRequest is
 * about to go out, BeforeSendMsg copies every queued entry into it. Entries leave the queue and
 * the table only after the server acknowledges a sequence in OnLogCallback. LoadDBHandler must run
 * at startup so that numbering continues past the stored rows.
 */
namespace IxroLia
{
	using PAction;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class DBGameLogManager
	{
		public static DBGameLogManager Instance
		{
			get
			{
				if (DBGameLogManager._dbgamelogManager == null)
				{
					DBGameLogManager._dbgamelogManager = new DBGameLogManager();
				}
				return DBGameLogManager._dbgamelogManager;
			}
		}

		private DBGameLogManager()
		{
			// The send hook is installed once, on the first access to Instance. Until then,
			// outgoing GameLogRequests are not filled by this class.
			SingletonBase<NetSender>.Instance.AddBeforeSendAction(new Action<List<ProtocolRequest>>(this.BeforeSendMsg));
		}

		public void AddBuild(int floorId)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 8;
			log.Param1 = (long)floorId;
			this.AddLog(log);
		}

		public void AddBuyItemLog(int itemId, int count)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 0;
			log.Param1 = (long)itemId;
			log.Param2 = (long)count;
			this.AddLog(log);
		}

		public void AddUseItemLog(int itemId)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 1;
			log.Param1 = (long)itemId;
			log.Param2 = (long)LevelManager.Instance.CurLevel;
			this.AddLog(log);
		}

		public void AddUseLimitItemLog(int itemPId, long itemid, long time)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 2;
			log.Param1 = (long)itemPId;
			log.Param2 = itemid;
			// The time argument is stored multiplied by 1000, e.g. 30 becomes 30000.
			log.Param3 = time * 1000L;
			log.Param4 = (long)LevelManager.Instance.CurLevel;
			this.AddLog(log);
		}

		public void AddBuyExtraLog(int count)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 3;
			log.Param1 = (long)count;
			log.Param2 = (long)LevelManager.Instance.CurLevel;
			this.AddLog(log);
		}

		public void AddLevelLog(int level, int Star, int DoubleCoin)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 5;
			log.Param1 = (long)level;
			log.Param2 = (long)Star;
			log.Param3 = (long)DoubleCoin;
			this.AddLog(log);
		}

		public void AddLimitedTaskLog(int taskType, long param2, long param3)
		{
			DBGameLog log = this.GetLog();
			log.OpType = 7;
			log.Param1 = (long)taskType;
			log.Param2 = param2;
			log.Param3 = param3;
			this.AddLog(log);
		}

		private DBGameLog GetLog()
		{
			DBGameLog result = new DBGameLog();
			return result;
		}

		/// <summary>
		/// The row is stored under the current number before the counter moves, so queued ids rise.
		/// For example, CurSeq 12 gives this log Id 12 and leaves CurSeq at 13.
		/// </summary>
		private void AddLog(DBGameLog log)
		{
			log.Id = this.CurSeq;
			log.insertDBHandler();
			this._logs.Enqueue(log);
			this.IncreaseSeq();
		}

		public void LoadDBHandler()
		{
			// Starts from the saved counter and raises it past the highest stored Id. If SeqIndex
			// is 10 and rows 10 and 11 exist, CurSeq ends at 12. With no rows, the queue is left
			// untouched.
			this.CurSeq = Bag.Inst.GetLongItemData(EItemType.SeqIndex);
			List<DBHandler> list = DBHelper.Inst.SelectAll<DBGameLog>();
			if (list == null || list.Count == 0)
			{
				return;
			}
			this._logs.Clear();
			foreach (DBHandler dbhandler in list)
			{
				DBGameLog dbgameLog = (DBGameLog)dbhandler;
				this._logs.Enqueue(dbgameLog);
				long num = dbgameLog.Id + 1L;
				if (this.CurSeq < num)
				{
					this.CurSeq = num;
				}
			}
		}

		public static void CreateTable()
		{
			DBHelper.Inst.CreateOrAlterTable<DBGameLog>(0);
		}

		/// <summary>
		/// Every increment is also written to the bag, so the counter survives restarts.
		/// </summary>
		public void IncreaseSeq()
		{
			this.CurSeq += 1L;
			Bag.Inst.SetItemData(EItemType.SeqIndex, this.CurSeq, true, true);
		}

		/// <summary>
		/// Adopts the server's sequence if it is ahead, then drops acknowledged entries with Id
		/// below seq from the table and from the front of the queue. The loop stops at the first Id
		/// not below seq, so it relies on ascending order. With queue 5, 6, 7 and seq 7, only 7
		/// remains.
		/// </summary>
		public void OnServerSeq(long seq)
		{
			if (this.CurSeq < seq)
			{
				this.CurSeq = seq;
				Bag.Inst.SetItemData(EItemType.SeqIndex, this.CurSeq, true, true);
			}
			if (this._logs.Count == 0)
			{
				return;
			}
			DBGameLog dbgameLog = this._logs.Peek();
			if (dbgameLog != null)
			{
				DBHelper.Inst.DeleteLessThan(dbgameLog, seq);
			}
			while (dbgameLog != null && dbgameLog.Id < seq)
			{
				this._logs.Dequeue();
				if (this._logs.Count > 0)
				{
					dbgameLog = this._logs.Peek();
				}
				else
				{
					dbgameLog = null;
				}
			}
		}

		/// <summary>
		/// Clear resets only memory. ForceClear also deletes every stored row, but only when the
		/// queue is non-empty.
		/// </summary>
		public void Clear()
		{
			this._logs.Clear();
			this.CurSeq = 0L;
		}

		public void ForceClear()
		{
			if (this.LogCount > 0)
			{
				this._logs.Clear();
				DBHelper.Inst.DeleteTable<DBGameLog>();
			}
			this.CurSeq = 0L;
		}

		public int LogCount
		{
			get
			{
				return this._logs.Count;
			}
		}

		public GameLogRequest BuildMsg()
		{
			GameLogRequest result = new GameLogRequest(new Action<STC_Action_MSG, BackReason>(this.OnLogCallback));
			return result;
		}

		/// <summary>
		/// Only the first GameLogRequest in the batch is filled, because the break leaves the outer
		/// loop. Two snapshot logs are queued first so they travel in the same message. Entries are
		/// copied, not removed.
		/// </summary>
		private void BeforeSendMsg(List<ProtocolRequest> protocols)
		{
			int i = 0;
			int count = protocols.Count;
			while (i < count)
			{
				ProtocolRequest protocolRequest = protocols[i];
				if (protocolRequest is GameLogRequest)
				{
					this.AddExLog();
					CTS_Action_MSG cts_Action_MSG = protocolRequest.baseMessage.MessageData as CTS_Action_MSG;
					using (Queue<DBGameLog>.Enumerator enumerator = this._logs.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							DBGameLog dbgameLog = enumerator.Current;
							PAction.Action item = new PAction.Action
							{
								Seq = dbgameLog.Id,
								Operation = (Oper)dbgameLog.OpType,
								Value1 = dbgameLog.Param1,
								Value2 = dbgameLog.Param2,
								Value3 = dbgameLog.Param3,
								Value4 = dbgameLog.Param4
							};
							cts_Action_MSG.Actions.Add(item);
						}
						break;
					}
				}
				i++;
			}
		}

		private void AddExLog()
		{
			DBGameLog log = this.GetLog();
			log.OpType = 4;
			log.Param1 = (long)LifeHelper.Instance.GetLivesCount();
			log.Param2 = Bag.Inst.GetLongItemData(EItemType.Life);
			log.Param3 = Bag.Inst.GetLongItemData(EItemType.CD_InfiniteLife);
			this.AddLog(log);
			log = this.GetLog();
			log.OpType = 6;
			log.Param1 = (long)Bag.Inst.GetItemCount(EItemType.TutorialOnceLevel);
			log.Param2 = (long)Bag.Inst.GetItemCount(EItemType.TutorialSendInfiniteLifeCount);
			this.AddLog(log);
		}

		public void SendLogs(bool force = false)
		{
			if (this.LogCount == 0 && !force)
			{
				return;
			}
			GameLogRequest msg = this.BuildMsg();
			MsgSender.Instance.Send(msg, true);
		}

		/// <summary>
		/// Success acknowledges everything up to MaxSeq. OnUnknow and OnTimeOutNoRetry are ignored;
		/// any other reason sets the error flags and opens a UI panel.
		/// </summary>
		public void OnLogCallback(STC_Action_MSG msg, BackReason backReason)
		{
			if (backReason == BackReason.OnSuccess)
			{
				this.OnServerSeq(msg.MaxSeq);
			}
			else if (backReason != BackReason.OnUnknow)
			{
				if (backReason != BackReason.OnTimeOutNoRetry)
				{
					MsgSender.sendSwitch = true;
					this.LogError = true;
					SingletonBase<NetSender>.Instance.CheckLog = false;
					StageManager.getInstance().CurrentStage.UIManager.ShowUI(0x27D, null, UICollection.EUIParentType.UICanvas);
				}
			}
		}

		/// <summary>
		/// If the stored level is already above the target, it is lowered and no logs are written.
		/// Otherwise, with a nonzero star, each skipped level gets a level log and a star record
		/// before sending. For example, going from level 3 to 6 with star 2 logs levels 3, 4 and 5.
		/// </summary>
		public void JumpLevelTo(int level, int star)
		{
			int itemCount = Bag.Inst.GetItemCount(EItemType.Level);
			if (itemCount > level)
			{
				Bag.Inst.SetItemData(EItemType.Level, level, true);
				return;
			}
			if (star == 0)
			{
				return;
			}
			Bag.Inst.SetItemData(EItemType.Level, level, true);
			for (int i = itemCount; i < level; i++)
			{
				this.AddLevelLog(i, star, 0);
				DBStageStar.Inst.UpdateData(i, star);
			}
			this.SendLogs(false);
		}

		public bool LogError = false;

		private static DBGameLogManager _dbgamelogManager;

		public long CurSeq;

		private Queue<DBGameLog> _logs = new Queue<DBGameLog>();
	}
}
