/*
 * Main-panel step that opens the bulletin panel (UI 623) when the player has reached the unlock
 * level and either has no stored date, has crossed a day since it, or the forced-update flag is
 * set. It saves the server time as the shown date. It reports completion with
 * finishCallBack(false) when the panel's animation callback fires, or at once if nothing is shown.
 */
using System;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// 打开公告
    /// </summary>
    public class OpenBulletinAnimation : BaseMainPanelAnim
    {
        public OpenBulletinAnimation(Action<bool> onComplete) : base(onComplete)
        {
        }

        public override void Process()
        {
            if (CanShowBulletin())
            {
                long curDate = TimeUtil.GetServerTime();
                // The date is saved before showing, so a second check on the same day returns
                // false.
                Bag.Inst.SetItemData(EItemType.BulletinDate, curDate);
                BulletinPanel mgrp = (BulletinPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI(623, null, UICollection.EUIParentType.MainUI);
                mgrp.SetAnimCallback(BulletinComplete);
            }
            else if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }

        private bool CanShowBulletin()
        {
            int curLv = Bag.Inst.GetItemCount(EItemType.Level);
            //非开放等级
            if (curLv < PackagedParam.NOTICE_UNLOCKLEVEL())
            {
                return false;
            }
            long cacheDate = Bag.Inst.GetLongItemData(EItemType.BulletinDate);
            //当天首次数据或隔天
            bool result = cacheDate == 0 || TimeUtil.IsCrossDay(cacheDate) || DBCache.Inst.NoticeStrongUpdate;
            // The forced flag is cleared once read, so it forces a single showing; below the
            // unlock level the method returns earlier and the flag stays set.
            if (DBCache.Inst.NoticeStrongUpdate)
            {
                DBCache.Inst.NoticeStrongUpdate = false;
            }
            return result;
        }

        private void BulletinComplete()
        {
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }
    }
}
