/*
 * Player inventory and flag store, kept as one DBItem row per EItemType, held in memory and
 * persisted through DBHelper. InitBag inserts default rows and LoadDBHandler fills the dictionary.
 * Getters and setters insert a missing type and reload before using it. Writes either save the row
 * at once or queue its SQL in waitSave for SaveWaitListNow. Settings, one-time tutorials and item
 * unlocks are bit flags packed into the Amount of a single row, and several setters raise UI
 * events after changing coins, level or balance items.
 */
using System;
using System.Collections.Generic;
using SqlCipher4Unity3D;
using UnityEngine;

namespace IxroLia
{
    public class Bag:IResetter
    {
        
        /// <summary>
        /// In-memory mirror of the item table keyed by type. LoadDBHandler only adds keys, so an
        /// entry already here wins over a reloaded row.
        /// </summary>
        private readonly Dictionary<EItemType, DBItem> itemAll = new Dictionary<EItemType, DBItem>(new EItemComparer());

        /// <summary>
        /// Sole instance, created with the class because the constructor is private.
        /// </summary>
        private static readonly Bag inst = new Bag();
        private Bag()
        {
        }

        /// <summary>
        /// Subtracted from the CD_InfiniteLife value by GetLongItemData.
        /// </summary>
        public int DelayedLifeTime = 0;
        /// <summary>
        /// While nonzero, AddItemCount skips the coin refresh event and
        /// AddCoinCountWithoutDelayShow reports the balance minus this amount.
        /// </summary>
        public int DelayedCoins { get; set; }

        public static Bag Inst
        {
            get { return inst; }
        }

        public Dictionary<EItemType, DBItem> ItemAll
        {
            get { return itemAll; }
        }

        /// <summary>
        /// 这表示要建表,db内会判断已有的表是否与此结构一样,列的属性,列的类型等不一致就会drop掉旧表
        /// </summary>
        public static void CreateTable()
        {
            DBHelper.Inst.CreateOrAlterTable<DBItem>();
        }

        #region 标志

        /// <summary>
        /// 获取已经打开的设定
        /// <param name="type">设定类型</param>
        /// </summary>
        public bool IsSettingFlag(ESettingType type)
        {
            // The enum value itself is the mask, not a bit index, so a value with several bits set
            // reads true only when all of them are on.
            return IsFlagBit(EItemType.Setting, (int)type);
        }

        /// <summary>
        /// 开启设定
        /// </summary>
        public void SetSettingFlag(ESettingType type, bool synchNow = true)
        {
            switch (type)
            {
                case ESettingType.VOICE:
                case ESettingType.MUSIC:
                    // These two toggle, so calling twice restores the previous state.
                    ChangeFlagBit(EItemType.Setting, (int)type, synchNow);
                    break;
                case ESettingType.CHAT:
                case ESettingType.JOIN_UNION_FIRST:
                case ESettingType.FIRST_SHOW_REWARD:
                case ESettingType.SendOutPropDisc:
                case ESettingType.SendInPropHammer:
                    // The rest are only switched on: the bits are ORed in, so repeating the call
                    // changes nothing.
                    SetFlagBit(EItemType.Setting, (int)type, synchNow);
                    break;
                default:
                    SetFlagBit(EItemType.Setting, (int)type, synchNow);
                    break;
            }
        }

        public bool IsTutorialOnceFlag(ETutorialOnceType type)
        {
            return IsFlagBit(EItemType.TutorialOnceLevel, (int)type);
        }

        public void SetTutorialOnceFlag(ETutorialOnceType type, bool synchNow = true)
        {
            switch (type)
            {
                case ETutorialOnceType.PrepareBtn:
                case ETutorialOnceType.Guild:
                case ETutorialOnceType.UnlockXFunHuangBuild:
                case ETutorialOnceType.UnlockDisc:
                case ETutorialOnceType.UnlockInAnivi:
                case ETutorialOnceType.UnlockInGlove:
                case ETutorialOnceType.UnlockInDice:
                case ETutorialOnceType.UnlockXFunZiBuild:
                case ETutorialOnceType.Send_InfiniteLifeTutorial:
                case ETutorialOnceType.Sign7:
                case ETutorialOnceType.LimitedTask:
                case ETutorialOnceType.Guild_Create:
                case ETutorialOnceType.Guild_Join:
                case ETutorialOnceType.Guild_Currency:
                case ETutorialOnceType.FinishLevelHongBao:
                case ETutorialOnceType.ElementHongBao:
                case ETutorialOnceType.MainPanelCashOut:
                    SetFlagBit(EItemType.TutorialOnceLevel, (int)type, synchNow);
                    break;
            }
        }

        //道具解锁专用接口
        public void SetUnLockInPropFlag(EItemType type)
        {
            //因为是用EItemType转化为开关如果为dice时默认为0
            int flag = (int)type - 1;
            if (type == EItemType.Dice)
            {
                flag = 0;
            }
            // Unlike the settings, the enum is turned into a bit index: an item whose enum value
            // is 3 maps to 1 << 2 = 4, while Dice always uses bit 0. The write is queued, not
            // saved, until SaveWaitListNow runs.
            SetFlagBit(EItemType.UnLockGameItem, 1 << flag, false);
        }

        public bool IsUnLockInPropFlag(EItemType type)
        {
            //因为是用EItemType转化为开关如果为dice时默认为0
            int flag = (int)type - 1;
            if (type == EItemType.Dice)
            {
                flag = 0;
            }
            return IsFlagBit(EItemType.UnLockGameItem, 1 << flag);
        }

        public bool IsUnLockGameItemFlag(int iType)
        {
            // Takes the bit index directly with no minus-one offset, so IsUnLockGameItemFlag(2)
            // checks the same bit as IsUnLockInPropFlag for an item whose enum value is 3.
            return IsFlagBit(EItemType.UnLockGameItem, 1 << iType);
        }

        public void SetAllUnLockFlag(int flag)
        {
            // ORs the given mask into the existing unlock bits, so it can add unlocks but not
            // remove any. The write is queued.
            SetFlagBit(EItemType.UnLockGameItem, flag, false);
        }
        #endregion

        //判断该道具是否开启
        private bool IsFlagBit(EItemType type, int bit)
        {
            // Reads the dictionary directly, without creating a missing row, so the row must
            // already be loaded. The result is true only when every bit of the mask is set: with
            // Amount 5, mask 4 gives true and mask 6 gives false. A mask of 0 is always true.
            int curFlag = ItemAll[type].Amount;
            int result = curFlag & bit;
            return result == bit;

        }

        /// <summary>
        /// 开启设定标记
        /// </summary>
        private void SetFlagBit(EItemType type, int bit, bool synchNow = true)
        {
            // Goes through GetItemCount, so a missing row is created first. synchNow is passed on
            // as saveNow, so false queues the write in waitSave.
            int oldValue = GetItemCount(type);
            int result = oldValue | bit;
            SetItemData(type, result, synchNow);
        }

        public void ChangeFlagBit(EItemType type, int bit, bool synchNow = true)
        {
            int oldValue = ItemAll[type].Amount;
            // The left half keeps the bits outside the mask and the XOR flips those inside, so the
            // result equals oldValue ^ bit. For example, old 3 with bit 1 gives 2, and a second
            // call gives 3.
            int result = (oldValue & ~bit) | (oldValue ^ bit);
            SetItemData(type, result, synchNow);
        }

        /// <summary>
        /// 登录按钮调用
        /// </summary>
        public void InitBag()
        {
            // Inserts a default row for every type except None, then loads all rows. Types already
            // in the dictionary keep their in-memory entry.
            foreach (EItemType it in Enum.GetValues(typeof(EItemType)))
            {
                if (it == EItemType.None)
                {
                    continue;
                }
                DBItem item = InsertItemNew(it);
            }
            LoadDBHandler();
        }

		public void ClearBagItem(){
			// Zeroes the types with enum values 1 through 10 plus the three life bottles. Each is
			// saved at once and raises its usual UI event.
			for (int i = 1; i <= 10; i++) {
				SetItemData ((EItemType)i, 0);
			}
			SetItemData (EItemType.LowLifeBottle, 0);
			SetItemData (EItemType.MidLifeBottle, 0);
			SetItemData (EItemType.HighLifeBottle, 0);
		}

        /// <summary>
        /// 按类型插入默认物品
        /// </summary>
        /// <param name="it"></param>
        /// <returns></returns>
        private static DBItem InsertItemNew(EItemType it)
        {
            // The row id is the enum value, which LoadDBHandler casts back to rebuild the key.
            // Count-like types set Amount and text-like types set Data. Anything not listed gets
            // Amount 0.
            DBItem item = new DBItem(){Id = (int) it};
            switch (it)
            {
                case EItemType.Setting:
                    // 3 sets the two lowest bits of the settings mask.
                    item.Amount = 3; //默认开启声音和音乐
                    break;
                case EItemType.Coins:
                    item.Amount = 200;
                    break;
                case EItemType.Life:
                    item.Amount = PackagedParam.LifeInitValue();
                    break;
                case EItemType.Level:
                    item.Amount = 1;
                    break;
                case EItemType.CD_AskLive:
                    item.Data = "0";
                    break;
                case EItemType.CD_CrownRush:
                    item.Data = "0";
                    break;
                case EItemType.CD_StarTour:
                    item.Data = "0";
                    break;
                case EItemType.CD_UnionStar:
                    item.Data = "0";
                    break;
                case EItemType.CD_UnionTour:
                    item.Data = "0";
                    break;
                case EItemType.SignDate:
                    item.Data = "0";
                    break;
                case EItemType.BulletinDate:
                    item.Data = "0";
                    break;
                case EItemType.BulletinText:
                    item.Data = "0";
                    break;
                case EItemType.UnLockLevel:
                    item.Amount = 1;
                    break;
                case EItemType.LevelFailCount:
                    item.Amount = 0;
                    break;
                case EItemType.TutorialLv:
                    item.Amount = 0;
                    break;
                case EItemType.LimitedTaskStartTime:
                    item.Amount = 0;
                    break;
                case EItemType.LimitedTaskDeadLine:
                    item.Amount = 0;
                    break;
                case EItemType.LimitedTaskDescription:
                    item.Data = "0";
                    break;
                case EItemType.LimitTaskInitFlag:
                    item.Amount = 0;
                    break;
                case EItemType.GetLevelInfoRewardLevel:
                    item.Data = "";
                    break;
                case EItemType.UnLockGameItem:
                    item.Amount = 0;
                    break;
                case EItemType.CD_InfiniteLife:
                    item.Data = "0";
                    break;
                case EItemType.BootTime:
                    item.Data = "0";
                    break;
                case EItemType.ElapsedRealtime:
                    item.Data = "0";
                    break;
                case EItemType.FirstLoginTime:
                    item.Data = "0";
                    break;
                case EItemType.GiveLifeTime:
                    item.Amount = 0;
                    break;
                case EItemType.UnionId:
                    item.Data = "-1";
                    break;
                case EItemType.UnionIconName:
                    item.Data = "";
                    break;
                case EItemType.TutorialOnceLevel:
                    item.Amount = 0;
                    break;
                case EItemType.GiveStepCount:
                    item.Amount = 0;
                    break;
                case EItemType.LowLifeBottle:
                    item.Amount = 0;
                    break;
                case EItemType.MidLifeBottle:
                    item.Amount = 0;
                    break;
                case EItemType.HighLifeBottle:
                    item.Amount = 0;
                    break;
                case EItemType.FiveStep://5步活动剩余步数
                    item.Amount = 0;
                    break;
				case EItemType.TutorialSendInfiniteLifeCount:
					item.Amount = 0;
					break;
                case EItemType.CakeTowerEndTime:
                    item.Amount = 0;
                    break;
                case EItemType.LevelLoseWeight1:
                    item.Amount = 0;
                    break;
                case EItemType.LevelLoseWeight2:
                    item.Amount = 0;
                    break;
                case EItemType.FruitPartyStreak:
                    item.Amount = 0;
                    break;
                case EItemType.FruitPartyEndTime:
                    item.Amount = 0;
                    break;
                case EItemType.GuildState:
                    item.Data = "0";
                    break;
                case EItemType.GuildId:
                    item.Data = "0";
                    break;
                case EItemType.UserName:
                    item.Data = "";
                    break;
                case EItemType.ShareWinClearFirstTimeStamp:
                    item.Data = "";
                    break;
                case EItemType.ShareThreeStarFirstTimeStamp:
                    item.Data = "";
                    break;
                //新加活动
                case EItemType.AD2AddFiveStepCount://累计5步充值相关
                    item.Amount = 0;
                    break;
                case EItemType.AD2ADDFiveStepTimeStamp://AD2额外送5步一天内次数
                    item.Data = "0";
                    break;
                case EItemType.yuEhave:
                    item.Amount = 0;
                    break;
                case EItemType.yuEshenHe:
                    item.Amount = 0;
                    break;
                case EItemType.cunQianGuan:
                    item.Amount = 0;
                    break;
                default:
                    item.Amount = 0;
                    break;
            }
            // The row is written to the database but not put into the dictionary. Callers follow
            // with LoadDBHandler to pick it up.
            item.insertDBHandler();
            return item;
        }

        /// <summary>
        /// 加载DB对象内存引用
        /// </summary>
        public void LoadDBHandler()
        {
            try
            {
                // Rows whose key is already present are logged and skipped, and new ones are
                // added. Any exception is logged and swallowed, so rows added before it stay and
                // the rest are missing.
                List<DBHandler> tmps = DBHelper.Inst.SelectAll<DBItem>();
                if (tmps == null || tmps.Count == 0)
                {
                    return;
                }
                foreach (DBHandler tmp in tmps)
                {
                    DBItem obj = (DBItem) tmp;
                    EItemType dataTable = (EItemType) obj.Id;
                    if (ItemAll.ContainsKey(dataTable))
                    {
                        Logger.Log("bag already exists key " + dataTable);
                        continue;
                    }
                    ItemAll.Add(dataTable, obj);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }

        /// <summary>
        /// 获取物品数量
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public int GetItemCount(EItemType itemType)
        {
            // A missing type gets its default row inserted and the whole table reloaded before the
            // read.
            if (!ItemAll.ContainsKey(itemType))
            {
                InsertItemNew(itemType);
                LoadDBHandler();
            }
            DBItem tb = ItemAll[itemType];
            return tb.Amount;
        }

        public string GetItemData(EItemType itemType)
        {
            if (!ItemAll.ContainsKey(itemType))
            {
                InsertItemNew(itemType);
                LoadDBHandler();
            }
            DBItem tb = ItemAll[itemType];
            return tb.Data;
        }

        public long GetLongItemData(EItemType itemType)
        {
            string data = GetItemData(itemType);
            // Empty or unparsable data reads as 0. For CD_InfiniteLife the stored value is lowered
            // by DelayedLifeTime: Data "5000" with DelayedLifeTime 200 returns 4800, while empty
            // data returns 0 before any subtraction.
            if (Support.IsEmpty(data))
            {
                return 0;
            }
            long value = 0;
            if (!long.TryParse(data, out value))
            {
                value = 0;
            }
            if (itemType == EItemType.CD_InfiniteLife)
            {
                return value - DelayedLifeTime;
            }
            return value;
        }

		public void SetItemData(EItemType itemType, int data, bool saveNow = true){
			if (!ItemAll.ContainsKey(itemType))
            {
                InsertItemNew(itemType);
                LoadDBHandler();
            }
            DBItem tb = ItemAll[itemType];
            tb.Amount = data;
            // true saves the row immediately. false queues the row's SQL in waitSave until
            // SaveWaitListNow runs, while the in-memory Amount already holds the new value.
            if (saveNow)
            {
                tb.saveDBHandler();
            }
            else
            {
                waitSave.Add(tb.genSaveSqlCode());
            }

            // Events fire after the in-memory change, whether or not the row has been saved yet.
            switch (itemType)
            {
                case EItemType.Coins:
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateCoin);
                    break;
                case EItemType.Level:
                    Singleton.Instance.TriggerHandler(UIEventDefine.RefreshLevel);
                    break;
                case EItemType.FakeDiamond:
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateDiamond, false);
                    break;
                case EItemType.yuEhave:
                case EItemType.yuEshenHe:
                    Singleton.Instance.TriggerHandler(UIEventDefine.HongBaoYuEChange);
                    break;
                case EItemType.cunQianGuan:
                    Singleton.Instance.TriggerHandler(UIEventDefine.CunQianUpdate);
                    break;
            }
		}

        public void SetItemData(EItemType itemType, long data, bool synchNow = true, bool saveNow = true)
        {
            // Stores the number as text in Data, not in Amount, so 12345 becomes "12345". Only
            // saveNow affects how it is written.
            SetItemData(itemType, data.ToString(), synchNow, saveNow);
        }

        // An int with both flags (the server sync in Support) is a count, set as by SetItemData(itemType, data, saveNow); a long is the Data.
        public void SetItemData(EItemType itemType, int data, bool synchNow, bool saveNow) => SetItemData(itemType, data, saveNow);

        public void SetItemDataBridge(int itemType, int data, bool synchNow, bool saveNow = true)
        {
            // Casts the raw int to EItemType and takes the count path, so the value lands in
            // Amount.
            SetItemData((EItemType)itemType, data, synchNow, saveNow);
        }

        public void SetItemData(EItemType itemType, string data, bool synchNow = true, bool saveNow = true)
        {
            // A null string is ignored: no row is created and no event fires.
            if (data == null)
            {
                return;
            }
            if (!ItemAll.ContainsKey(itemType))
            {
                InsertItemNew(itemType);
                LoadDBHandler();
            }
            DBItem tb = ItemAll[itemType];
            tb.Data = data;
            if (saveNow)
            {
                tb.saveDBHandler();
            }
            else
            {
                waitSave.Add(tb.genSaveSqlCode());
            }
            // Unlike the int overload, Level and FakeDiamond raise no event here.
            switch (itemType)
            {
                case EItemType.Coins:
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateCoin);
                    break;
                case EItemType.yuEhave:
                case EItemType.yuEshenHe:
                    Singleton.Instance.TriggerHandler(UIEventDefine.HongBaoYuEChange);
                    break;
                case EItemType.cunQianGuan:
                    Singleton.Instance.TriggerHandler(UIEventDefine.CunQianUpdate);
                    break;
            }
        }

        /// <summary>
        /// SQL statements queued by writes made with saveNow false, emptied by SaveWaitListNow.
        /// </summary>
        private List<string> waitSave = new List<string>();

        public void SaveWaitListNow()
        {
            if (waitSave.Count == 0)
            {
                return;
            }
            // Each statement gets a trailing semicolon, so queued statements A and B become "A;B;"
            // and are sent in one call. The list is cleared only after that call returns.
            string s = "";
            for (int i = 0; i < waitSave.Count; i++)
            {
                s = s + waitSave[i] + ";";
            }
            DBHelper.Inst.OnlyExcuteSql(s);
            waitSave.Clear();
        }

        /// <summary>
        /// 增加物品数量,体力不会超过初始上限
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="count">数量,小于等于0时不处理</param>
        public void AddItemCount(EItemType itemType, int count, string changeReason = "", bool saveNow = true)
        {
            if (count <= 0)
            {
                return;
            }
            // The parameter is overwritten, so this always saves at once and never queues.
            saveNow = true;
            if (!ItemAll.ContainsKey(itemType))
            {
                InsertItemNew(itemType);
                LoadDBHandler();
            }
            DBItem tb = ItemAll[itemType];
            int tmpCount = tb.Amount + count;
            if (itemType == EItemType.Life)
            {
                // Life is capped at its initial value: with 4 life, adding 3 against an initial
                // value of 5 stores 5. Only the stored amount is clamped, and the flow log still
                // reports the requested 3.
                tmpCount = Mathf.Clamp(tmpCount, 0, PackagedParam.LifeInitValue());
            }
            tb.Amount = tmpCount;
            if (saveNow)
            {
                tb.saveDBHandler();
            }
            else
            {
                waitSave.Add(tb.genSaveSqlCode());
            }
            switch (itemType)
            {
                case EItemType.Coins:
                    //金币增加延时处理的时候不刷版，避免出现数字闪动
                    if (DBCache.Inst.bag.DelayedCoins == 0)
                    {
                        Singleton.Instance.TriggerHandler(UIEventDefine.UpdateCoin);
                    }
                    break;
                // The flow record carries the requested count and the resulting amount, with "1"
                // where ReduceItemCount passes "0".
                case EItemType.Life:
                    //Log: 体力流水
                    SDKLogUtil.getInstance().LogItemFlow("1", count.ToString(), ((int)itemType).ToString(),
                        tb.Amount.ToString(), changeReason, SDKUtil.cliVersion);
                    break;
                case EItemType.yuEhave: 
                case EItemType.yuEshenHe:
                    Singleton.Instance.TriggerHandler(UIEventDefine.HongBaoYuEChange);
                    break;
                case EItemType.cunQianGuan:
                    Singleton.Instance.TriggerHandler(UIEventDefine.CunQianUpdate);
                    break;
            }
        }

        public void AddCoinCountWithoutDelayShow(int count, string changeReason = "", bool saveNow = true)
        {
            if (count <= 0)
            {
                return;
            }
            saveNow = true;
            if (!ItemAll.ContainsKey(EItemType.Coins))
            {
                InsertItemNew(EItemType.Coins);
                LoadDBHandler();
            }
            DBItem tb = ItemAll[EItemType.Coins];
            // No clamp and no delay check. The event carries the displayed balance, so 500 coins
            // with 100 still delayed sends 400.
            int tmpCount = tb.Amount + count;
            tb.Amount = tmpCount;
            if (saveNow)
            {
                tb.saveDBHandler();
            }
            else
            {
                waitSave.Add(tb.genSaveSqlCode());
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.UpdateCoinWithOutDelayCoin, tb.Amount - DBCache.Inst.bag.DelayedCoins);
        }
        /// <summary>
        /// 减少道具数量
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="count"></param>
        /// <returns>是否成功减少道具,如果数量不够则返回false</returns>
        public bool ReduceItemCount(EItemType itemType, int count, string changeReason = "")
        {
            if (count <= 0)
            {
                return false;
            }
            // The type must already be in the dictionary. A count of 0 or less, or more than the
            // amount, returns false and leaves the row unchanged, so Amount 5 minus 7 fails. A
            // successful change is saved at once.
            DBItem tb = ItemAll[itemType];
            if (tb.Amount < count)
            {
                Logger.LogError("reduceItem error,itemNum not engough,itemType = " + itemType.ToString());
                return false;
            }
            int tmpCount = tb.Amount - count;
            tb.Amount = tmpCount;
            tb.saveDBHandler();
            switch (itemType)
            {
                case EItemType.Coins:
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateCoin);
                    break;
                case EItemType.FakeDiamond:
                    Singleton.Instance.TriggerHandler(UIEventDefine.UpdateDiamond, true);
                    break;
                case EItemType.cunQianGuan:
                    Singleton.Instance.TriggerHandler(UIEventDefine.CunQianUpdate);
                    break;
            }
            if (itemType == EItemType.Life)
            {
                //Log: 体力流水
                SDKLogUtil.getInstance().LogItemFlow("0", count.ToString(), ((int) itemType).ToString(),
                    tb.Amount.ToString(), changeReason, SDKUtil.cliVersion);
            }
            return true;
        }

        /// <summary>
        /// 物品是否足够
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool IsEngough(EItemType type, int count)
        {
            // A count equal to the amount counts as enough. Like ReduceItemCount, this needs the
            // row already loaded.
            DBItem tb = ItemAll[type];
            int itemCount = tb.Amount;
            if (itemCount < count)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 重置为一个初始化的bag,当然db其他部分不会变
        /// </summary>
        /// <returns></returns>
        public void resetHandler()
        {
            // The table is dropped and the in-memory itemAll dictionary is cleared.
            DBHelper.Inst.DropTable<DBItem>();
            // waitSave, DelayedCoins and DelayedLifeTime are left as they are.
            itemAll.Clear();
        }
    }
}
