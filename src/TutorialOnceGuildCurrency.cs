/*
 * On the win-clear panel, raises the guild-currency element above a black mask with a dialog and
 * records the one-shot tutorial as done right away. EnterReceiveNextState lets a tap on the
 * receive image move to step 2, which restores the element and removes the tutorial.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia {
    public class TutorialOnceGuildCurrency : TutorialOnceBase
    {
        WinClearPanel _winClearPanel;
        TutorialPanel _tutorialPanel;
        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            // This also enables clicks on the receive image that the line above only showed.
            tutorialManager.EnterReceiveNextState();
            _winClearPanel = (WinClearPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.WinClearPanel);
            _tutorialPanel = (TutorialPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.TutorialPanel);
            
            _tutorialPanel.mRoot.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 1800, 0);
            // Saved before anything is displayed, so the tutorial counts as seen even if it never
            // finishes.
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            Transform shopBtn = _winClearPanel.normalPart.GuildCurrencyTransform;
            RaiseLevelBtnTop(shopBtn);
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowDialog(new Vector3(0,200,0), PackagedLanguage.Tutorial_Guild_Currency_01_toString());
            SDKLogUtil.getInstance().LogGuide("GuildJoin", userLevel.ToString(), "6");
            yield break;

        }

        protected override IEnumerator ExcuteStep02()
        {
            RemoveSelf();
            yield break;
        }

        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.Guild_Currency;
        }
    }
}
