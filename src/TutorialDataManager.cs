/*
 * Static registry that decides which tutorial to run and builds it, keyed mostly on the player's
 * current level, which is read as the count of the Level item in Bag. The Need... methods return
 * false whenever tutorials are switched off; otherwise they test the level and, for once-only
 * tutorials, a persisted flag in Bag. Two of them also set MatchInfoManager's check switches. The
 * factory methods create the matching TutorialEntityBase subclass, and some of them store it in
 * currentTutorial. In-memory flags record which special and combine tutorials have already
 * started. Reset re-arms these flags for early levels, and ClearCache clears them all.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class TutorialDataManager
    {
        private static string newElePrefabPrefix = "TutorialEle_";
        /// <summary>
        /// Master switch; every Need... check, ClearCurTutorial and Reset return early when it is
        /// false.
        /// </summary>
        private static bool _open = true;
        private static bool _openUnlockInProp = false;
        /// <summary>
        /// Tutorial that is currently running. GetTutorialForSpecialProp will not start another
        /// while it is set, and ClearCurTutorial empties it.
        /// </summary>
        public static TutorialEntityBase currentTutorial;
        public static int unlockBossLevel;
        /// <summary>
        /// These flags are kept only in memory, not in Bag. Of them, only the disc and double-disc
        /// flags are read, by NeedCheckSpecialProp and NeedCheckCombineProp.
        /// </summary>
        private static bool FlagHadTutorialSpecialRocket = false;
        private static bool FlagHadTutorialSpecialBomb = false;
        private static bool FlagHadTutorialSpecialDisc = false;
        private static bool FlagHadTutorialCombineRocketBomb = false;
        private static bool FlagHadTutorialCombineDoubleDisc = false;

        public static bool IsOpenTutorial
        {
            get { return _open; }
            set { _open = value; }
        }
        /// <summary>
        /// Returns false whenever tutorials are off, whatever _openUnlockInProp holds.
        /// </summary>
        public static bool IsOpenUnlockInPropTutorial
        {
            get
            {
                if (!IsOpenTutorial)
                {
                    return false;
                }
                return _openUnlockInProp;
            }
        }

        /// <summary>
        /// The rocket tutorial is due only at level 3 and the bomb tutorial only at level 4; any
        /// other item gives false.
        /// </summary>
        public static bool NeedTutorialOutProp(EItemType itemType)
        {
            if (!IsOpenTutorial)
            {
                return false;
            }
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            switch (itemType)
            {
                case EItemType.Rocket:
                    return level == 3;
                case EItemType.Bomb:
                    return level == 4;
            }
            return false;
        }

        /// <summary>
        /// PrepareBtn and RetryBtn depend on the level alone. The other active types also require
        /// that their once flag is not yet set in Bag, which makes them run once.
        /// Send_InfiniteLifeTutorial and the three Guild_ subtypes always give false, as does any
        /// type not listed.
        /// </summary>
        public static bool NeedTutorialOnce(ETutorialOnceType type)
        {
            if (!IsOpenTutorial)
            {
                return false;
            }
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            switch (type)
            {
                case ETutorialOnceType.PrepareBtn:
                    return level == 2;
                case ETutorialOnceType.RetryBtn:
                    return level == 2 || level == 3 || level == 4;
                case ETutorialOnceType.Guild:
                    return level == 20 && !Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.Guild);
                case ETutorialOnceType.Send_InfiniteLifeTutorial:
                    return false;
                case ETutorialOnceType.Sign7:
                    // The level for this check comes from PackagedParam rather than a literal.
                    return level == PackagedParam.NOVICESIGN_LEVEL() && !Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.Sign7);
                case ETutorialOnceType.LimitedTask:
                    return level == 6 && !Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.LimitedTask);
                case ETutorialOnceType.Guild_Join:
                    return false;
                case ETutorialOnceType.Guild_Create:
                    return false;
                case ETutorialOnceType.Guild_Currency:
                    return false;
                case ETutorialOnceType.FinishLevelHongBao:
                    return level == 2 && !Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.FinishLevelHongBao);
                case ETutorialOnceType.MainPanelCashOut:
                    // Also requires a positive yuEhave item count.
                    return (level == 2 || level == 3) && !Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.MainPanelCashOut) && Bag.Inst.GetItemCount(EItemType.yuEhave) > 0;

            }
            return false;
        }

        /// <summary>
        /// Copies the current level into the TutorialLv item.
        /// </summary>
        public static void SaveDBEleLevel()
        {
            Bag.Inst.SetItemData(EItemType.TutorialLv, Bag.Inst.GetItemCount(EItemType.Level));
        }

        /// <summary>
        /// Sets the persisted once flag, then asks the log manager to send its logs with the
        /// argument true.
        /// </summary>
        public static void SaveDBTutorialOnce(ETutorialOnceType type)
        {
            Bag.Inst.SetTutorialOnceFlag(type, true);
            DBGameLogManager.Instance.SendLogs(true);
        }

        /// <summary>
        /// Level 1 gets TutorialEntity001, and level 2 gets the element-reward tutorial unless its
        /// once flag is already set; every other level gets null. This method does not set
        /// currentTutorial.
        /// </summary>
        public static TutorialEntityBase GetTutorialForLevel(int levelNo)
        {
            if (levelNo == 1)
            {
                return new TutorialEntity001();
            }
            else if (levelNo == 2)
            {
                if (Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.ElementHongBao))
                {
                    return null;
				}
				else
				{
					return new TutorialOnceElementHongBao();
				}
            }
            return null;
        }

        /// <summary>
        /// Builds a language id from "5", the level padded to four digits and the suffix "01". For
        /// example, level 7 gives 5000701, level 42 gives 5004201 and level 1234 gives 5123401. A
        /// level below 1 leaves id empty, which int.Parse rejects with a FormatException.
        /// </summary>
        public static string GetEleName()
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            string id = "";
            if (level > 0 && level < 10)
            {
                id = "5000" + level.ToString() + "01";
            }
            else if (level >= 10 && level < 100)
            {
                id = "500" + level.ToString() + "01";
            }
            else if (level >= 100 && level < 1000)
            {
                id = "50" + level.ToString() + "01";
            }
            else if (level >= 1000)
            {
                id = "5" + level.ToString() + "01";
            }
            // A missing table row is logged and an empty name is returned.
            ConfLanguage lcf = ConfLanguage.Get(int.Parse(id));
            if (lcf == null)
            {
                Logger.LogError("配置表没有配置此行  id=" + id);
                return string.Empty;
            }
            return lcf.desStr;
        }

        /// <summary>
        /// Same id scheme as GetEleName, with suffix "02"; level 7 gives 5000702.
        /// </summary>
        public static string GetEleDes()
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            string id = "";
            if (level > 0 && level < 10)
            {
                id = "5000" + level.ToString() + "02";
            }
            else if (level >= 10 && level < 100)
            {
                id = "500" + level.ToString() + "02";
            }
            else if (level >= 100 && level < 1000)
            {
                id = "50" + level.ToString() + "02";
            }
            else if (level >= 1000)
            {
                id = "5" + level.ToString() + "02";
            }
            ConfLanguage lcf = ConfLanguage.Get(int.Parse(id));
            if (lcf == null)
            {
                Logger.LogError("配置表没有配置此行  id=" + id);
                return string.Empty;
            }
            return lcf.desStr;
        }

        /// <summary>
        /// Same id scheme with suffix "03"; the text found is used as a sprite name by
        /// TutorialEleUIPart.
        /// </summary>
        public static string GetEleIconName()
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            string id = "";
            if (level > 0 && level < 10)
            {
                id = "5000" + level.ToString() + "03";
            }
            else if (level >= 10 && level < 100)
            {
                id = "500" + level.ToString() + "03";
            }
            else if (level >= 100 && level < 1000)
            {
                id = "50" + level.ToString() + "03";
            }
            else if (level >= 1000)
            {
                id = "5" + level.ToString() + "03";
            }
            ConfLanguage lcf = ConfLanguage.Get(int.Parse(id));
            if (lcf == null)
            {
                Logger.LogError("配置表没有配置此行  id=" + id);
                return string.Empty;
            }
            return lcf.desStr;
        }

        /// <summary>
        /// Returns null for every level.
        /// </summary>
        public static TutorialEntityBase GetTutorialForInProp(int levelNo)
        {
            return null;
        }

        /// <summary>
        /// The tutorial built here goes only into currentTutorial, and the method returns null on
        /// every path, so callers must read currentTutorial afterwards. Types with no case leave
        /// currentTutorial unchanged.
        /// </summary>
        public static TutorialEntityBase GetTutorialForOnce(ETutorialOnceType type, System.Object param = null)
        {
            switch (type)
            {
                // With no specific type, level 3 builds the rocket tutorial and level 4 the bomb
                // tutorial; other levels leave currentTutorial as it was.
                case ETutorialOnceType.None:
                    {
                        int level = Bag.Inst.GetItemCount(EItemType.Level);
                        switch (level)
                        {
                            case 3:
                                currentTutorial = new TutorialOutPropRocket();
                                break;
                            case 4:
                                currentTutorial = new TutorialOutPropBomb();
                                break;
                        }
                    }
                    break;
                case ETutorialOnceType.PrepareBtn:
                    currentTutorial = new TutorialOncePrepare();
                    break;
                case ETutorialOnceType.RetryBtn:
                    currentTutorial = new TutorialOnceRetryBtn();
                    break;
                case ETutorialOnceType.Guild:
                    currentTutorial = new TutorialOnceGuild();
                    break;
                case ETutorialOnceType.Send_InfiniteLifeTutorial:
                    // param must be a boxed ESendFromType; unboxing a null param throws a
                    // NullReferenceException.
                    currentTutorial = new TutorialSendInfiniteLife();
                    (currentTutorial as TutorialSendInfiniteLife).SetEnterType((ESendFromType)param);
                    break;
                case ETutorialOnceType.Sign7:
                    currentTutorial = new TutorialOnceSign7();
                    break;
                case ETutorialOnceType.LimitedTask:
                    currentTutorial = new TutorialOnceLimitedTask();
                    break;
                case ETutorialOnceType.Guild_Join:
                    currentTutorial = new TutorialOnceGuildJoin();
                    break;
                case ETutorialOnceType.Guild_Create:
                    currentTutorial = new TutorialOnceGuildCreate();
                    break;
                case ETutorialOnceType.Guild_Currency:
                    currentTutorial = new TutorialOnceGuildCurrency();
                    break;
                case ETutorialOnceType.FinishLevelHongBao:
                    currentTutorial = new TutorialOnceFinishLevelHongBao();
                    break;
                // ElementHongBao clears the current tutorial instead of creating one.
                case ETutorialOnceType.ElementHongBao:
                    currentTutorial = null;
                    break;
                case ETutorialOnceType.MainPanelCashOut:
                    currentTutorial = new TutorialOnceMainPanelCashOut();
                    break;
            }
            return null;
        }

        /// <summary>
        /// True only at level 4 while the disc tutorial has not yet started. Each call with
        /// tutorials on also writes the same answer to MatchInfoManager.specialCheckEnable.
        /// </summary>
        public static bool NeedCheckSpecialProp()
        {
            if (!IsOpenTutorial)
            {
                return false;
            }
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            if (level == 4 && !FlagHadTutorialSpecialDisc) 
            {
                MatchInfoManager.specialCheckEnable = true;
                return true;
            }
            MatchInfoManager.specialCheckEnable = false;
            return false;
        }

        /// <summary>
        /// True only at level 4 while the double-disc combine tutorial has not started, and it
        /// mirrors the answer into MatchInfoManager.combineCheckEnable.
        /// </summary>
        public static bool NeedCheckCombineProp()
        {
            if (!IsOpenTutorial)
            {
                return false;
            }
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            if (level == 4 && !FlagHadTutorialCombineDoubleDisc)
            {
                MatchInfoManager.combineCheckEnable = true;
                return true;
            }
            MatchInfoManager.combineCheckEnable = false;
            return false;
        }

        /// <summary>
        /// Chooses the tutorial from the type of the first entry in specialInfos and marks that
        /// type as started. It returns null while another tutorial is current, when the list is
        /// empty, or for any other item type.
        /// </summary>
        public static TutorialEntityBase GetTutorialForSpecialProp()
        {
            if (currentTutorial != null)
            {
                return null;
            }
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            List<MatchInfo> infos = MatchInfoManager.specialInfos;
            if (infos.Count > 0)
            {
                switch (infos[0].matchType)
                {
                    case ItemType.Rocket:
                        FlagHadTutorialSpecialRocket = true;
                        TutorialSpecialRocket rocket = new TutorialSpecialRocket();
                        currentTutorial = rocket;
                        return rocket;
                    case ItemType.Bomb:
                        FlagHadTutorialSpecialBomb = true;
                        TutorialSpecialBomb bomb = new TutorialSpecialBomb();
                        currentTutorial = bomb;
                        return bomb;
                    case ItemType.MagicBall:
                        // Once this flag is set, NeedCheckSpecialProp returns false and switches
                        // the special check off.
                        FlagHadTutorialSpecialDisc = true;
                        TutorialSpecialDisc disc = new TutorialSpecialDisc();
                        currentTutorial = disc;
                        return disc;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the special version, this does not check currentTutorial. It builds a
        /// TutorialCombineForce for any first combo type, and only the two listed types set a
        /// started flag.
        /// </summary>
        public static TutorialEntityBase GetTutorialForCombineProp()
        {
            List<MatchInfo> infos = MatchInfoManager.comboInfos;
            if (infos.Count > 0)
            {
                switch (infos[0].matchType)
                {
                    case ItemType.RocketAndBomb:
                        FlagHadTutorialCombineRocketBomb = true;
                        break;
                    case ItemType.DoubleDiscoBall:
                        FlagHadTutorialCombineDoubleDisc = true;
                        break;
                }
                TutorialCombineForce combine = new TutorialCombineForce();
                currentTutorial = combine;
                return combine;
            }
            return null;
        }

        /// <summary>
        /// Does nothing while tutorials are switched off.
        /// </summary>
        public static void ClearCurTutorial()
        {
            if (!IsOpenTutorial)
            {
                return;
            }
            currentTutorial = null;
        }

        /// <summary>
        /// Levels 2 to 5 re-arm the special-item flags and the special check. The item type passed
        /// to LevelManager is Rocket at level 3, Bomb at level 4 and None at levels 2 and 5. Levels
        /// 3 and 4 also re-arm the combine flags and the combine check.
        /// </summary>
        public static void Reset()
        {
            if (!IsOpenTutorial)
            {
                return;
            }
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            if (level == 2 || level == 3 || level == 4 || level == 5)
            {
                FlagHadTutorialSpecialRocket = false;
                FlagHadTutorialSpecialBomb = false;
                FlagHadTutorialSpecialDisc = false;
                MatchInfoManager.specialCheckEnable = true;
                EItemType type = EItemType.None;
                if (level == 3)
                {
                    type = EItemType.Rocket;
                }
                else if (level == 4)
                {
                    type = EItemType.Bomb;
                }
                LevelManager.Instance.SetFlagTutorial(type);
            }
            if (level == 3 || level == 4)
            {
                FlagHadTutorialCombineRocketBomb = false;
                FlagHadTutorialCombineDoubleDisc = false;
                MatchInfoManager.combineCheckEnable = true;
            }
        }

        /// <summary>
        /// Clears all five started flags even when tutorials are off, and leaves currentTutorial
        /// and MatchInfoManager's switches untouched.
        /// </summary>
        public static void ClearCache()
        {
            FlagHadTutorialSpecialRocket = false;
            FlagHadTutorialSpecialBomb = false;
            FlagHadTutorialSpecialDisc = false;
            FlagHadTutorialCombineRocketBomb = false;
            FlagHadTutorialCombineDoubleDisc = false;
        }
    }
}
