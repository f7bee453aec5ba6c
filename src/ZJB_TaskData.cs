/*
 * Activity entry for tasks that forwards visibility, the reward flag, data loading and cache
 * clearing to the DBGameTaskMgr singleton captured in the constructor. It computes its countdown
 * from a bag deadline value and server time. Its open level is 0, and it disables both the
 * countdown display and reset.
 */
using PQuest;

namespace IxroLia
{
    //任务活动数据类
    public class ZJB_TaskData : IActivityNetData
    {
        private DBGameTaskMgr taskMgr;
        public ZJB_TaskData()
        {
            // The manager instance is read once here and used by every member below.
            taskMgr = DBGameTaskMgr.Inst;
        }

        #region 属性
        public override string Name
        {
            get { return "任务"; }
        }

        public override int OpenLevel
        {
            get { return 0; }
        }

        public override bool IsLogicShow
        {
            get { return taskMgr.IsBtnShow(); }
        }

        public override bool HasReward
        {
            get
            {
                return taskMgr.IsRed();
            }
        }

        public override bool CanShowCD
        {
            get { return false; }
        }

        public override bool ShowCD { get; set; }

        public override int CountDown
        {
            get
            {
                long deadLine = Bag.Inst.GetLongItemData(EItemType.LimitedTaskDeadLine);
                // Remaining time is the deadline minus server time, cast to int. For example, a
                // deadline of 1000 and a server time of 940 give 60. After the deadline passes the
                // result is negative.
                int CountDown = (int)(deadLine - TimeUtil.GetServerTime());
                return CountDown;
            }
        }

        public override bool NeedReset
        {
            get { return false; }
        }

        public override int Id { get { return ActivityConst.ZJB_TASK; } }
        #endregion

        public override ProtocolRequest LoadData()
        {
            return taskMgr.GetNormalTaskData();
        }

        public override void ClearCacheData()
        {
            taskMgr.ClearLevelTaskDic();
        }
    }
}
