/*
 * Gates entry to a level. EnterGame needs either the unlimited-life buff or enough Life items,
 * plus a current level no higher than MAX_ENTER_LEVEL. It then resets play state and opens the
 * loading panel.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public static class EnterGameUtil
    {
        public static void EnterGame()
        {
            // Without the buff, and with fewer Life items than LifeLevelCost, the strength panel
            // opens instead and nothing else changes.
            if (!CheckIsInBuff() && Bag.Inst.GetItemCount(EItemType.Life) < PackagedParam.LifeLevelCost())
            {
                UICollection mUIManager = StageManager.getInstance().CurrentStage.UIManager;
                mUIManager.ShowUI((int)UIConst.StagePanelId.BodyStrengthPanel, null, UICollection.EUIParentType.MainUI);
                return;
            }

            // The current level comes from the Level item count. For example, a count of 120
            // against a maximum of 100 shows the no-level tip and stops.
            LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
            int curlv = LevelManager.Instance.CurLevel;
            int maxlv = PackagedParam.MAX_ENTER_LEVEL();
            if (curlv > maxlv)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), (System.Object)maxlv));
                return;
            }
            GuildManager.Instance.TryUseSelfSkill();
            ActivityManager.Instance.SetBeforePlayNetState();
            ActData.Get<CakeTowerActData>().ClearStreak(true);
            ActData.Get<FruitPartyActData>().ClearStreak(true);
            NetSender.Instance.ClearAllRequestProtocols();
            GameLoadingPanel.Instance.Show(1);
        }

        private static bool CheckIsInBuff()
        {
            // When offline the buff is ignored, so the Life check always applies.
            if (NetworkState.IsNetReachable())
            {
                if (BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited) > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
