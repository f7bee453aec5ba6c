using Google.Protobuf;

namespace IxroLia
{
    /// <summary>
    /// Base for activity data: static config plus dynamic server state. An activity is shown only
    /// when both the client config switch and the logic switch are on.
    /// </summary>
    public abstract class IActivityNetData
    {
        #region 静态数据

        /// <summary>
        /// 数据ID
        /// </summary>
        public abstract int Id { get; }
        /// <summary>
        /// 数据名称
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// 活动开启的等级
        /// </summary>
        public abstract int OpenLevel { get; }

        /// <summary>
        /// 客户端以及服务器端活动的总开关是否关闭
        /// 服务器有总活动开关
        /// </summary>
        public abstract bool IsLogicShow { get; }
        #endregion

        #region 动态数据
        /// <summary>
        /// 是否有奖励可以领取
        /// </summary>
        public abstract bool HasReward { get; }

        /// <summary>
        /// 是否可以显示倒计时
        /// </summary>
        public abstract bool CanShowCD { get; }
        /// <summary>
        /// 是否显示游戏活动的CD（倒计时）
        /// 有些活动是通用的  子活动UI有开启关闭设置项
        /// </summary>
        public abstract bool ShowCD { get; set; }
        /// <summary>
        /// 获取倒计时
        /// </summary>
        public abstract int CountDown { get; }
        /// <summary>
        /// 是否需要重置
        /// </summary>
        public abstract bool NeedReset { get; }
        #endregion

        /// <summary>
        /// 通过websocket接口向服务器请求数据
        /// </summary>
        public abstract ProtocolRequest LoadData();
        /// <summary>
        /// 清理缓存的动态数据
        /// </summary>
        public abstract void ClearCacheData();

        /// <summary>
        /// 游戏活动是否开启  以及 数据是否正常解析成功
        /// 如果数据未初始化  则会发起初始化数据的请求
        /// </summary>
        public virtual bool IsDisplay()
        {
            return IsOrignalShow() && IsLogicShow;
        }
        /// <summary>
        /// 原始开关标志是否开启  服务器端的expectedActiveTime
        /// </summary>
        public virtual bool IsOrignalShow()
        {
            // ConfActivityShowOrClose.Get(Id) must have an entry for this Id, or reading
            // clientOpen throws.
            return ConfActivityShowOrClose.Get(Id).clientOpen == 1;
        }
    }
}
