/*
 * Main-panel animation step that plays the guild battle button's rank-change effect when the
 * activity data flags a rank rise. It reports completion by calling finishCallBack with false,
 * either right away or once the effect ends. The button is taken from the main panel (UI 302) when
 * the step is constructed.
 */
using UnityEngine;

namespace IxroLia
{
    public class GuildBattleAnimation : BaseMainPanelAnim
    {
        private GuildBattleActBtn guildBattleBtn;
        public GuildBattleAnimation(System.Action<bool> onComplete) : base(onComplete)
        {
            MainPanel mainPanel = StageManager.getInstance().CurrentStage.UIManager.GetUIPanel(302, UICollection.EUIParentType.UICanvas) as MainPanel;
            if (guildBattleBtn == null)
            {
                guildBattleBtn = mainPanel.homePanel.guildBattleActBtn;
            }
        }
        public override void Process()
        {
            GuildBattleActData data = ActivityManager.Instance.GetData<GuildBattleActData>();
            if (data != null && data.bRankChanged)
            {
                guildBattleBtn.DoOnRankChangeEffect(OnEffOver);
            }
            else if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }

        private void OnEffOver()
        {
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }
    }
}
