/*
 * Stores per-level star counts and running star totals in tb_starStage, one ClientLevelInfo row
 * per Level. Positive levels hold the stars earned on that level, while four negative sentinel
 * levels hold the yellow and purple totals and how many of each have been spent. InitData rebuilds
 * levelInfoDic from the table and must run before the other methods, many of which index the
 * sentinels directly; changes update both the cached object and its row through DBHelper, and
 * ClientLevelInfo's own handler methods do nothing.
 */
using Google.Protobuf.Collections;
using SqlCipher4Unity3D;
using System;
using System.Collections.Generic;

namespace IxroLia
{
    [SQLite.Attribute.TableAttribute("tb_starStage")]
	public class ClientLevelInfo : DBHandler
	{
        public ClientLevelInfo()
        {
        }

        [SQLite.Attribute.PrimaryKeyAttribute]
        public int Level { get; set; }

        public int Amount { get; set; }

        public void insertDBHandler()
        {
        }

        public void saveDBHandler()
        {
        }
    }

    public class DBStageStar
	{
        #region 存储金银星的Level
        //星星的Level采用负数标记
        private const int yellowStarIndex = -100;//金币个数的level标记
        private const int purpleStarIndex = -101;//银币个数的level标记
        private const int yellowCostStarIndex = -200;//消耗金币个数的level标记
        private const int purpleCostStarIndex = -201;//消耗银币个数的level标记
        #endregion
        private static readonly DBStageStar inst = new DBStageStar();
		public static DBStageStar Inst { get { return inst; } }

		public Dictionary<int, ClientLevelInfo> LevelInfos { get { return levelInfoDic; } }
        //关卡以及星星数的保存
        private readonly Dictionary<int, ClientLevelInfo> levelInfoDic = new Dictionary<int, ClientLevelInfo>();
        //关卡对应的星级
        private readonly Dictionary<int, int> level2StarCountDict = new Dictionary<int, int>();
        public void InitData()
        {
            // The table is created and the four counters seeded at zero only when it does not
            // exist; the load below then re-reads those rows and replaces the seeded objects.
            levelInfoDic.Clear();
            if (!DBUtils.exist<ClientLevelInfo>())
            {
                CreateTable();
                InsertStarAmount();
            }
            List<DBHandler> list = DBHelper.Inst.SelectAll<ClientLevelInfo>();
            foreach (var item in list)
            {
                var db = (ClientLevelInfo)item;
                if (levelInfoDic.ContainsKey(db.Level))
                {
                    levelInfoDic[db.Level] = db;
                }
                else
                {
                    levelInfoDic.Add(db.Level, db);
                }
                // Never overwritten after the first load; SumStarCount reads levelInfoDic,
                // which follows later upgrades and inserts.
                if (!level2StarCountDict.ContainsKey(db.Level))
                {
                    level2StarCountDict.Add(db.Level, db.Amount);
                }
            }
        }

        public void InsertData(int level, int amount)
        {
            ClientLevelInfo info = new ClientLevelInfo();
            info.Level = level;
            info.Amount = amount;
            // Dictionary.Add throws if level is already cached, so this is only for levels not yet
            // in levelInfoDic.
            levelInfoDic.Add(level, info);
            DBHelper.Inst.Insert(info);
        }

        public void SynLevelData(int curLevel, RepeatedField<int> oneStarLevels, RepeatedField<int> twoStarLevels)
        {
            // Levels 1 to curLevel-1 are written, one-star lists winning over two-star and others
            // getting 3; e.g. curLevel 4 with oneStarLevels {2} gives levels 1, 2, 3 stars 3, 1,
            // 3.
            for (int i = 1; i < curLevel; i++)
            {
                var star = 3;
                if (oneStarLevels.Contains(i))
                {
                    star = 1;
                }
                else if (twoStarLevels.Contains(i))
                {
                    star = 2;
                }
                InsertData(i, star);
            }
        }
        /// <summary>
        /// 改变星星个数（金币或者银币）
        /// </summary>
        public void SynStarData(int yellow, int purple, int yellowcost, int purplecost)
        {
            // Goes through InsertData, so the four sentinel levels must not be cached yet.
            InsertData(yellowStarIndex, yellow);
            InsertData(purpleStarIndex, purple);
            InsertData(yellowCostStarIndex, yellowcost);
            InsertData(purpleCostStarIndex, purplecost);
        }
        /// <summary>
        /// 关卡所获得星星数等于DB中的星星数时不更新
        /// </summary>
        public void UpdateData(int level, int star)
        {
            // Stars only go up. A first clear adds one yellow and star-1 purple, and a better
            // result adds the gain to purple, so yellow counts cleared levels and yellow plus
            // purple equals the stars recorded here; e.g. first clear with 2 stars gives yellow
            // +1, purple +1, and a later 3 gives purple +1.
            if (levelInfoDic.ContainsKey(level))
            {
                var info = levelInfoDic[level];
                var stardb = info.Amount;
                if (star > stardb)
                {
                    info.Amount = star;
                    DBHelper.Inst.Update(info);
                    //需要判断金银币的数量变化
                    AddStar(0, star - stardb);
                }
            }
            else
            {
                InsertData(level, star);
                //需要判断金银币的变化
                AddStar(1, star - 1);
            }
        }
        /// <summary>
        /// 通关非第一次通关的关卡需要对金币银币进行变化
        /// </summary>
        private void AddStar(int yellow, int purple)
        {
            // Non-positive amounts are skipped; the sentinel rows must be cached or the indexer
            // throws.
            if (yellow > 0)
            {
                var info = levelInfoDic[yellowStarIndex];
                info.Amount += yellow;
                DBHelper.Inst.Update(info);
            }
            if (purple > 0)
            {
                var info = levelInfoDic[purpleStarIndex];
                info.Amount += purple;
                DBHelper.Inst.Update(info);
            }
        }
        /// <summary>
        /// 创建数据库表
        /// </summary>
        private void CreateTable()
        {
            DBHelper.Inst.CreateOrAlterTable<ClientLevelInfo>(CreateFlags.None);
        }
        /// <summary>
        /// 插入默认的金银币数量表表（0，0，0，0）
        /// </summary>
        private void InsertStarAmount()
        {
            //存储金币和银币以及他们的消耗  
            InsertData(yellowStarIndex, 0);
            InsertData(purpleStarIndex, 0);
            InsertData(yellowCostStarIndex, 0);
            InsertData(purpleCostStarIndex, 0);
        }
        /// <summary>
        /// 退出登录时清除DB
        /// </summary>
        public void DeleteAllData()
        {
            // Drops the table and levelInfoDic; level2StarCountDict keeps its entries.
            DBHelper.Inst.DeleteTable<ClientLevelInfo>();
            levelInfoDic.Clear();
        }
        /// <summary>
        /// Empties only levelInfoDic; the table and level2StarCountDict stay.
        /// </summary>
        public void Clear()
        {
            levelInfoDic.Clear();
        }

		/// <summary>
		/// 统计指定的关卡范围内拥有的星星总数
		/// </summary>
		/// <returns>The star count.</returns>
		/// <param name="minLevel">Minimum level.</param>
		/// <param name="maxLevel">Max level.</param>
		public int SumStarCount(int minLevel, int maxLevel) {
			int sum = 0;
			// Both ends are inclusive and missing levels add nothing; e.g. levels 1 to 3 with 3
			// and 2 stars cached and level 3 absent sum to 5. A range reaching -100 or below also
			// counts sentinel rows.
			for (int id = minLevel; id <= maxLevel; id++) {
				ClientLevelInfo info;
				if (levelInfoDic.TryGetValue (id, out info)) {
					sum += info.Amount;
				}
			}
			return sum;
		}
        #region 如下是获取关卡和星级信息
        /// <summary>
        /// 根据关卡Id获取客户端关卡信息。
        /// </summary>
        /// <param name="id">关卡Id</param>
        public ClientLevelInfo GetClientLevelInfo(int id)
        {
            if (levelInfoDic.ContainsKey(id))
            {
                return levelInfoDic[id];
            }
            return null;
        }
        /// <summary>
        /// 根据星星的Level标记找到对应的金币数量
        /// </summary>
        public int GetYellowStar()
        {
            if (levelInfoDic.ContainsKey(yellowStarIndex))
            {
                return levelInfoDic[yellowStarIndex].Amount;
            }
            return 0;
        }
        /// <summary>
        /// 判断是否全满星
        /// </summary>
        /// <returns></returns>
        public bool AllLevelThreeStar()
        {
            int star = GetYellowStar() + GetPurpleStar();
            // The target is three stars for each of one fewer levels than the Level item count;
            // e.g. a count of 10 needs 27 yellow plus purple.
            int levelCount = Bag.Inst.GetItemCount(EItemType.Level) - 1;
            return star == levelCount * 3;
        }
        /// <summary>
        /// 根据星星的Level标记找到对应的银币数量
        /// </summary>
        public int GetPurpleStar()
        {
            if (levelInfoDic.ContainsKey(purpleStarIndex))
            {
                return levelInfoDic[purpleStarIndex].Amount;
            }
            return 0;
        }
        /// <summary>
        /// 拥有的金币数量（需要计算已经消耗的步数）
        /// </summary>
        public int GetHaveYellowStar()
        {
            var star = GetYellowStar();
            // Unlike GetYellowStar, the cost row is read by indexer and throws if it is not
            // cached.
            var cost = levelInfoDic[yellowCostStarIndex].Amount;
            return star - cost;
        }
        /// <summary>
        /// 已经消耗的银币数量
        /// </summary>
        public int GetPurpleCostStar()
        {
            return levelInfoDic[purpleCostStarIndex].Amount;
        }
        /// <summary>
        /// 拥有的银币数量（需要计算已经消耗的步数）
        /// </summary>
        public int GetHavePurpleStar()
        {
            return GetPurpleStar() - GetPurpleCostStar();
        }
        /// <summary>
        /// 更新金币的消耗数量
        /// </summary>
        public void UpdateYellowStarCost(int cost)
        {
            var info = levelInfoDic[yellowCostStarIndex];
            // Adds cost to the stored spend, persists it and fires ItemStepYellowInit with the new
            // total; e.g. 5 spent plus 2 fires 7.
            int count = info.Amount + cost;
            info.Amount = count;
            DBHelper.Inst.Update(info);
            GameEventManager.Instance.Fire(GameEvent.ItemStepYellowInit,count);
        }
        /// <summary>
        /// 更新银币的消耗数量
        /// </summary>
        public void UpdatePurpleStarCost(int cost)
        {
            var info = levelInfoDic[purpleCostStarIndex];
            // Same as the yellow version but on the purple spend row, firing NewStepPurpleInit.
            int count = info.Amount + cost;
            info.Amount = count;
            DBHelper.Inst.Update(info);
            GameEventManager.Instance.Fire(GameEvent.NewStepPurpleInit,count);
        }
        #endregion

    }
}
