/*
 * Keeps the client's buff activity state: LoadData builds a BuffRequest whose reply OnGetBuffData
 * turns into two lists, GoldDouble and TiliUnlimited buffs, each sorted by open time. GetBuffData
 * serves one cached buff per kind. It keeps that buff while it stays valid, and otherwise drops it
 * and searches its list for the first buff active at server time whose level range covers the
 * player. A successful reply and ClearCacheData both reset the caches and the lists.
 */
using System.Collections.Generic;
using IxroLia;
using PFeatures;
public class BuffData : IActivityNetData
{
    BuffBase m_LifeBuff;
    BuffBase m_StateMoneyBuff;
    /// <summary>
    /// Candidate lists. GetBuffData removes entries once they fail CheckBuff, so the lists shrink
    /// between replies.
    /// </summary>
    List<BuffBase> m_CatchLifes = new List<BuffBase>();
    List<BuffBase> m_CatchMoneys = new List<BuffBase>();
    public override int Id
    {
        get
        {
            return ActivityConst.BUFF;
        }
    }
    public override string Name{ get{ return "BUFF"; } }
    public override int OpenLevel { get { return 1; } }
    public override bool IsLogicShow { get { return true; } }
    public override bool HasReward { get { return false; } }
    public override bool CanShowCD { get { return false; } }
    public override bool ShowCD { get { return false; } set { } }
    public override int CountDown { get { return -1; } }
    public override bool NeedReset { get { return true; } }
    public override ProtocolRequest LoadData()
    {
        var request = new BuffRequest(OnGetBuffData);
        var message = (CTS_BuffActivity_MSG)request.baseMessage.MessageData;
        message.NotNull = 1;
        return request;
    }
    void OnGetBuffData(STC_BuffActivity_MSG msg, BackReason reason)
    {
        if (msg == null) {
            return;
        }
        // BuffResponse passes a null message on failure, and either return leaves the previous
        // state untouched.
        if (reason != BackReason.OnSuccess) {
            return;
        }
        m_LifeBuff = null;
        m_StateMoneyBuff = null;
        m_CatchLifes.Clear();
        m_CatchMoneys.Clear();
        if (msg.Info != null) {
            // If parsing throws partway, the buffs added so far are kept and still sorted below;
            // buffs of any other type are dropped.
            try {
                foreach (var tmpInfo in msg.Info) {
                    var buff = SetBuffData(tmpInfo);
                    if (buff.m_Type == ActivityBuffId.GoldDouble) {
                        m_CatchMoneys.Add(buff);
                    }
                        
                    else if(buff.m_Type == ActivityBuffId.TiliUnlimited) {
                        m_CatchLifes.Add(buff);
                    }
                       
                }
            } catch {
                Logger.LogError("Buff返回消息体错误");
            }
        }
        m_CatchLifes.Sort(SortBuff);
        m_CatchMoneys.Sort(SortBuff);
    }
    int SortBuff(BuffBase x,BuffBase y)
    {
        // Sorts ascending by m_OpenTime, so searches prefer the earliest-opening buff.
        return (int)(x.m_OpenTime - y.m_OpenTime);
    }
    BuffBase SetBuffData(BuffActivityInfo info)
    {
        // Integer division by 1000, e.g. 12345678 becomes 12345; these divided values are what
        // gets compared with TimeUtil.GetServerTime.
        var buff = new BuffBase
        {
            m_OpenTime = info.StartTime / 1000,
            m_FinishTime = info.EndTime / 1000,
            m_AllowMinLevel = info.LowLevel,
            m_AllowMaxLevel = info.HighLevel,
            m_Type = info.BuffId
        };
        return buff;
    }
    public BuffBase GetBuffData(ActivityBuffId type,  int level)
    {
        
        // Any type other than GoldDouble takes the TiliUnlimited path below. A cached buff that
        // fails CheckBuff, for time or for level, is removed from its list for good before a fresh
        // search.
        bool isCache = false;
        if (type == ActivityBuffId.GoldDouble) {
            if (m_StateMoneyBuff !=null) {
                isCache = CheckBuff(m_StateMoneyBuff, level);
            }
            if (isCache) {
                return m_StateMoneyBuff;
            }
            if (m_StateMoneyBuff != null) {
                m_CatchMoneys.Remove(m_StateMoneyBuff);
            }
            // E.g. buffs opening at 100 and 200, both ending at 300, with server time 250 and the
            // level inside both ranges: the one opening at 100 is chosen.
            m_StateMoneyBuff = FindNewBuffData(m_CatchMoneys, level);
            return m_StateMoneyBuff;
        }
        if (m_LifeBuff != null) {
            isCache = CheckBuff(m_LifeBuff, level);
        }
        if (isCache) {
            return m_LifeBuff;
        }
        if (m_LifeBuff != null) {
            m_CatchLifes.Remove(m_LifeBuff);
        }
        m_LifeBuff = FindNewBuffData(m_CatchLifes, level);
        return m_LifeBuff;

    }
    BuffBase FindNewBuffData(List<BuffBase> buffs, int level)
    {
        // -1 means the player's own level, read as the bag count of EItemType.Level.
        if (level == -1) {
            level = Bag.Inst.GetItemCount(EItemType.Level);
        }
        BuffBase buff = null;
        for (int i = 0; i < buffs.Count; i++) {
            var tmpBuff = buffs[i];
            // Both bounds are inclusive: a buff opening or finishing exactly at server time counts
            // as active. Null is returned when nothing matches, including for an empty list.
            if (tmpBuff.m_OpenTime > TimeUtil.GetServerTime()) {
                continue;
            }
            if (tmpBuff.m_FinishTime < TimeUtil.GetServerTime()) {
                continue;
            }
            if (level >= tmpBuff.m_AllowMinLevel && level <= tmpBuff.m_AllowMaxLevel) {
                buff = tmpBuff;
                break;
            }

        }
        return buff;
    }
    bool CheckBuff(BuffBase buff, int level)
    {
        if (level == -1) {
            level = Bag.Inst.GetItemCount(EItemType.Level);
        }
        // -1 is the BuffBase default, so a buff whose finish time was never set is never kept.
        if(buff.m_FinishTime == -1) {
            return false;
        }
        if (buff.m_OpenTime > TimeUtil.GetServerTime()) {
            return false;
        }
        if (buff.m_FinishTime < TimeUtil.GetServerTime()) {
            return false;
        }
        if (level >= buff.m_AllowMinLevel && level <= buff.m_AllowMaxLevel) {
            return true;
        }
        return false;
    }
    public override bool IsOrignalShow()
    {
        var goldDoubleConf = ConfActivityShowOrClose.Get(ActivityConst.BUFF);
        var lifeBuffConf = ConfActivityShowOrClose.Get(ActivityConst.BUFF_LIFE);
        // Shown when either kind has clientOpen exactly 1.
        return goldDoubleConf.clientOpen == 1 || lifeBuffConf.clientOpen == 1;
    }

    public override void ClearCacheData()
    {
        m_LifeBuff = null;
        m_StateMoneyBuff = null;
        m_CatchLifes.Clear();
        m_CatchMoneys.Clear();
    }
}
public class BuffBase{
    public long m_OpenTime;
    public long m_FinishTime;
    public int m_AllowMinLevel;
    public int m_AllowMaxLevel;
    public ActivityBuffId m_Type;
    public BuffBase()
    {
        // -1 marks unset times.
        m_OpenTime = m_FinishTime = -1;
    }
}
