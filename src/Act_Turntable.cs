/*
 * Keeps the client-side state of a prize wheel activity and rebuilds it from a server reply.
 * LoadData builds a TurnTableRequest whose callback, OnTurnTableResponse, copies counters and
 * timestamps and refills dataList with one sorted entry per prize. The activity flags then read
 * this state against TimeUtil.GetServerTime(). After a refill it raises LoadTurntableData and
 * RefreshTurntableBtn so the UI redraws from the new data.
 */
using System.Collections.Generic;
using UnityEngine;

using PFeatures;

namespace IxroLia
{
public class TurntableActData : IActivityNetData
{
	public List<TurntableData> dataList;
	/// <summary>
	/// Zero or less means no reset is scheduled, so NeedReset and CanResetData stay false.
	/// </summary>
	public long resetTimeStamp;
	public long cdTimeStamp;
	public int curFragmentNum;
	public int remainingCount;
	public int maxCount;
	public int maxFragmentCount;
	public int fragmentId;
	public int fragmentSendItemCount;

    public TurntableActData()
    {
		// The four limits come from PackagedParam once, at construction, so later changes to those
		// params do not reach an existing instance.
		maxCount = PackagedParam.TURNTABLE_DAY_TIME();
		maxFragmentCount = PackagedParam.TURNTABLE_ITEM_NUM();
		fragmentId = PackagedParam.TURNTABLE_ITEM();
		fragmentSendItemCount = PackagedParam.TURNTABLE_ITEM_COUNT();

		dataList = new List<TurntableData>();
	}

	public override int Id
	{
		get
		{
			return ActivityConst.TURNTABLE;
		}
	}

	public override string Name
	{
		get
		{
			return "幸运转盘";
		}
	}

	public override int OpenLevel
	{
		get
		{
			return PackagedParam.TURNTABLE_LEVEL();
		}
	}

	public override bool IsLogicShow
	{
		get
		{
			// The activity counts as shown only once a reply has filled at least one prize entry.
			return dataList != null && dataList.Count != 0;
		}
	}

	public override bool HasReward
	{
		get
		{
			// Same test as CanLottery: draws are left and no cooldown is running.
			return !IsLotteryCountMax() && !IsCDTime();
		}
	}

	public override bool CanShowCD
	{
		get
		{
			return !IsLotteryCountMax();
		}
	}

    public override bool ShowCD {
        get; set;
    }

    public override int CountDown
	{
		get
		{
			// Seconds left on the cooldown; for example, cdTimeStamp 1000 and server time 940 give
			// 60. Once the cooldown has passed the value goes negative instead of stopping at
			// zero.
			return (int)(cdTimeStamp - TimeUtil.GetServerTime());
		}
	}

	public override bool NeedReset
	{
		get
		{
			long now = TimeUtil.GetServerTime();
			if(resetTimeStamp > 0 && now >= resetTimeStamp)
			{
				return true;
			}
			return false;
		}
	}

	public override ProtocolRequest LoadData()
	{
		var request = new TurnTableRequest(OnTurnTableResponse);
		var msg = request.baseMessage.MessageData as CTS_Turntable_MSG;
		msg.NotNull = 1;
		return request;
	}

	public void OnTurnTableResponse(STC_Turntable_MSG msg, BackReason reason)
	{
		Debug.Log("OnTurnTableResponse");
		// A failed reply reaches here with a null msg, so the null check also covers failures.
		if (msg == null)
		{
			return;
		}

		if (reason != BackReason.OnSuccess)
		{
			return;
		}
		curFragmentNum = msg.Num;
		cdTimeStamp = msg.CoolTime;
		// ResetTime is divided by 1000 before it is compared with GetServerTime, while CoolTime is
		// stored unscaled; for example, 1,700,000,000,000 becomes 1,700,000,000.
		resetTimeStamp = msg.ResetTime / 1000L;
		remainingCount = msg.RemainingCount;
		// The old entries are cleared first so that a repeated load replaces the list rather than
		// adding to it.
		Clear();
        for (int i = 0, imax = msg.Info.Count; i < imax; i++)
        {
            AddTurntableData(msg.Info[i]);
        }
		Singleton.Instance.TriggerHandler(UIEventDefine.LoadTurntableData);
		Singleton.Instance.TriggerHandler(UIEventDefine.RefreshTurntableBtn);
	}

	public void AddTurntableData(TurntableInfo info)
	{
		TurntableData data = new TurntableData(info);
		dataList.Add(data);
		// The list is re-sorted after every add, so it stays ordered by ascending turnTablePos.
		dataList.Sort(SortRule);
	}

	private int SortRule(TurntableData a, TurntableData b)
	{
		return a.turnTablePos.CompareTo(b.turnTablePos);
	}

	public void SetCDTimeStamp(long timeStamp)
	{
		cdTimeStamp = timeStamp;
	}

	public void SetFragmentNum(int num)
	{
		curFragmentNum = num;
	}

	public bool CanLottery()
	{
		return !IsLotteryCountMax() && !IsCDTime();
	}

	public bool IsLotteryCountMax()
	{
		return remainingCount <= 0;
	}


	public bool IsCDTime()
	{
		long now = TimeUtil.GetServerTime();
		if (now < cdTimeStamp)
		{
			return true;
		}
		return false;
	}

	public bool CanResetData()
	{
		long now = TimeUtil.GetServerTime();
		if(resetTimeStamp > 0 && now >= resetTimeStamp)
		{
			return true;
		}
		return false;
	}

	public bool IsFragmentClaim()
	{
		// True once the collected fragments reach maxFragmentCount.
		return curFragmentNum >= maxFragmentCount;
	}

	public void Clear()
	{
		dataList.Clear();
	}

    public override void ClearCacheData()
    {
        Clear();
    }
}

public class TurntableData
{
    public string id;
    public string itemName;
    public int itemId;
    public int itemNum;
    public int turnTablePos;

    public TurntableData(TurntableInfo info)
    {
        id = info.Id;
        itemName = info.ItemName;
        // int.Parse throws a FormatException when the server's ItemId is not a whole number.
        itemId = int.Parse(info.ItemId);
        itemNum = info.ItemNum;
        turnTablePos = info.TurntablePosition;
    }
}
}
