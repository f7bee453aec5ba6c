/*
 * Runs a two-step guide around the seven-day sign-in panel. Step01 caches the panel, saves the
 * once-only flag and logs tag 1. Step02 enters the game and logs tag 2.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialOnceSign7 : TutorialOnceBase
    {
        private Sign7Panel _sign7Panel;
        public TutorialOnceSign7() { }

        protected override IEnumerator ExcuteStep01()
        {
            var uiMgr = StageManager.getInstance().CurrentStage.UIManager;
            _sign7Panel = (Sign7Panel)uiMgr.GetUIPanel((int)UIConst.StagePanelId.Sign7Panel, UICollection.EUIParentType.UICanvas);

            // The flag is saved in the first step, so the guide counts as shown before Step02
            // runs.
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {

            // The game is entered before the second guide event is logged.
            EnterGameUtil.EnterGame();
            
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
            yield break;
        }



        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.Sign7;
        }
    }
}
