/*
 * Wraps one guild skill record received from the server. The constructor copies the record's
 * fields and converts cooldown and duration to seconds. The properties compare the stored
 * timestamps with the current server time, and Use applies the skill's item effect.
 */
using System.Collections.Generic;
using PFeatures;
using PUnion;

namespace IxroLia
{
    public class GuildSkillData
    {
        //建会的服务器数据
        public int id;              //配置id
        public string name;         //配置
        public string icon;         //配置
        public int level;
        public List<int> itemIds;       //服务器数据
        public List<int> itemNums;      //服务器数据
        public List<int> nextItemNums;  //服务器数据
        public int coolTime;        //服务器数据（分钟→秒）
        public int duration;        //服务器数据（分钟→秒）
        public int costId;          //服务器数据
        public long costNum;        //服务器数据
        public string des;            //服务器数据
        public long nextReceiveTime;    //服务器数据
        public long skillEndTime;       //服务器数据
        public ActivityBuffId buffId;   //服务器数据，技能类型

        /// <summary>
        /// Each effect list is copied into a new List, so index i in itemIds, itemNums and
        /// nextItemNums refers to the same effect.
        /// </summary>
        public GuildSkillData(USkill serverStruct)
        {
            //配置
            id = serverStruct.Id;
            name = serverStruct.Name;
            icon = serverStruct.Icon;
            level = serverStruct.Level;
            itemIds = new List<int>(serverStruct.EffectK);
            itemNums = new List<int>(serverStruct.EffectV);
            nextItemNums = new List<int>(serverStruct.EffectNextV);
            duration = serverStruct.Delay * 60;
            coolTime = serverStruct.Cd * 60;
            costId = serverStruct.CostId;
            costNum = serverStruct.CostNum;
            des = serverStruct.Desc;
            nextReceiveTime = serverStruct.ReceiveMills;
            skillEndTime = serverStruct.EffectMills;

            buffId = serverStruct.BuffId;
        }

        //冷却
        public bool IsCd
        {
            get
            {
                long now = TimeUtil.GetServerTime();
                return nextReceiveTime > now;
            }
        }

        /// <summary>
        /// Remaining cooldown in server-time units. It becomes zero or negative once
        /// nextReceiveTime has passed, so check IsCd first.
        /// </summary>
        public long CdTime
        {
            get
            {
                long now = TimeUtil.GetServerTime();
                return nextReceiveTime - now;
            }
        }

        //效果期间
        public bool IsVaild
        {
            get
            {
                long now = TimeUtil.GetServerTime();
                return now < skillEndTime;
            }
        }

        //使用
        public void Use()
        {
            switch (buffId)
            {
                case ActivityBuffId.OnceItem:
                    for (int i = 0; i < itemIds.Count; i++)
                    {
                        EItemType eType = (EItemType)itemIds[i];
                        for (int j = itemNums[i], count = 0; count < j; count++)
                        {
                            LevelManager.Instance.AddPrepareItem(eType);
                        }
                    }
                    break;
            }
        }
    }
}
