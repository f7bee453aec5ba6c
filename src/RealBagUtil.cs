/*
 * Counts, stores and spends player items across two stores: the bag and a store of limited-time
 * items. Item ids from 201 up are treated as limited-time. SaveItem sends those to the
 * limited-item store with an expiry from their config, and everything else goes to Save2Bag.
 * Save2Bag then dispatches by type to the bag or the life helper. GetItemCount adds both stores
 * for one type. UseItem spends limited-time stock first when any exists for the type, and only the
 * bag path writes a usage log.
 */
using System;
using IxroLia;
public class RealBagUtil
{
    /// <summary>
    /// Ids greater than or equal to this are limited-time items.
    /// </summary>
    private const int LimitItem_Start = 201;

    public static int GetItemCount(EItemType itemType)
    {
        var dbcache = DBCache.Inst;
        // The total is the bag count plus the limited-time stock mapped to the same type, looked
        // up by the type's integer value.
        var itemCount = dbcache.bag.GetItemCount(itemType)
                        + dbcache.limitItem.GetOriginalItemNum((int)itemType);
        return itemCount;
    }

    /// <summary>
    /// 只获取单个的限时道具数量
    /// </summary>
    /// <param name="itemType"></param>
    /// <returns></returns>
    public static int GetLimitItemCount(EItemType itemType)
    {
        var dbcache = DBCache.Inst;
        var itemCount = dbcache.limitItem.GetOriginalItemOneNum((int)itemType);
        return itemCount;
    }

    public static bool IsLimitItem(int itemId)
    {
        bool isLimitItem = itemId >= LimitItem_Start;
        return isLimitItem;
    }

    /// <summary>
    /// 无唯一id的物品
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="num"></param>
    public static void SaveItemNoId(EItemType itemType, int itemPid, int num , string reason)
    {
        // -1 is passed because these items have no unique id.
        SaveItem(itemType, -1, itemPid, num, reason);
    }

    /// <summary>
    /// 包括有唯一id的物品,限时道具包、钻石包、体力包
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="itemId"></param>
    /// <param name="itemPid"></param>
    /// <param name="num"></param>
    public static void SaveItem(EItemType itemType, long itemId, int itemPid, int num , string reason)
    {
        // Routing uses itemPid, not itemType. Example: pid 205 goes to the limited store, while
        // pid 10 goes to the bag under itemType.
        if (IsLimitItem(itemPid))
        {
            Save2LimitItem(itemPid, itemId, num , reason);
        }
        else
        {
            Save2Bag(itemType, num , reason);
        }
    }

    public static void SaveItem(EItemType itemType, int num, string reason)
    {
        Save2Bag(itemType, num , reason);
    }

    static void Save2LimitItem(int itemPid, long itemId, int num, string reason)
    {
        var itemConf = ConfItem.Get(itemPid);
        // Without a config the grant is dropped after logging.
        if (itemConf == null)
        {
            Logger.LogError("没有找到对应的配置文件 : " + itemId);
            return;
        }

        DBLimitItem dbItem = new DBLimitItem();
        dbItem.Id = itemId;
        dbItem.ItemId = itemPid;
        dbItem.Amount = num;
        dbItem.OriginalId = itemConf.originalId;
        // Expiry is the current server time plus the config's timeLimit.
        dbItem.ExpireTime = TimeUtil.GetServerTime() + Convert.ToInt64(itemConf.timeLimit);
        DBLimitItemMgr.Instance.AddData2DB(dbItem,reason);
    }

    static void Save2Bag(EItemType eItemType, int num, string reason)
    {
        switch (eItemType)
        {
            case EItemType.Coins:
            case EItemType.FakeDiamond:
                // Coins and fake diamonds go straight to the bag, like the boosters below.
                Bag.Inst.AddItemCount(eItemType, num, reason);
                break;
            case EItemType.Life:
                // Lives are refilled through LifeHelper rather than stored as a count.
                LifeHelper.Instance.Refill(num, reason);
                break;

            case EItemType.Hammer:
            case EItemType.Anvil:
            case EItemType.BoxingGlove:
            case EItemType.Rocket:
            case EItemType.Bomb:
            case EItemType.DiscoBall:
            case EItemType.Dice:
            case EItemType.LowLifeBottle:
            case EItemType.MidLifeBottle:
            case EItemType.HighLifeBottle:
            case EItemType.BeforePlayThreeStep:
			case EItemType.FiveStep:
            case EItemType.BeforePlayOneStep:
            case EItemType.BeforePlayTwoStep:
                Bag.Inst.AddItemCount(eItemType, num, reason);
                break;
            case EItemType.CD_InfiniteLife:
                // Infinite life is added as a buff, and the reason is not passed on.
                LifeHelper.Instance.AddInfiniteBuff(num);
                break;
            case EItemType.PaintBrush:
                // PaintBrush grants nothing here, and unlisted types are only logged.
                break;
            default:
                Logger.Log("Error creating SendChest Event");
                break;
        }
    }

    public static bool UseItem(EItemType itemType, int num, string reason)
    {
        var limitItem = DBLimitItemMgr.Instance;
        var id = (int)itemType;
        // When any limited-time stock exists for this type, only that stock is used, and its
        // result is returned.
        if (limitItem.HasOriginalItem(id))
        {
            return DBLimitItemMgr.Instance.UseOriginalItem(id, num);
        }
        else
        {
            // The usage log is written before the reduction, whatever the reduction returns.
            DBGameLogManager.Instance.AddUseItemLog((int)itemType);
            return Bag.Inst.ReduceItemCount(itemType, num, reason);
        }
    }
}
