namespace PAction
{
    /// <summary>
    /// Operation codes are sent as numbers, so append new ones after Build at 9 rather than
    /// renumbering.
    /// </summary>
    public enum Oper
	{
        ///<summary>购买Buy</summary>
        BuyItem = 0,
        ///<summary>使用道具</summary>
        UseItem = 1,
        ///<summary>使用限时道具</summary>
        UseLimitItem = 2,
        ///<summary>购买额外操作次数</summary>
        BuyExtra = 3,
        ///<summary>购买体力</summary>
        RemainAiXin = 4,
        ///<summary>/ 通过关卡 1 W 2 L</summary>
        PassStage = 5,
        ///<summary>/ 完成引导</summary>
        FinishYinDao = 6,
        ///<summary>/ 完成任务</summary>
        Quest = 7,
        Build = 8,
    }
}
