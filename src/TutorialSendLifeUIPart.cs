/*
 * UI part with a duration label and a get button for the first free infinite-life gift. OnInit
 * must run before OnShow because it binds both fields. OnShow hides the label's parent and the
 * button for half a second. Pressing the button advances the active guide and grants the item.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialSendLifeUIPart : UIComponent.GameUIComponent
    {
        private Text cdDes;
        private Image getBtn;

        public TutorialSendLifeUIPart() { }
        protected override void OnInit()
        {
            base.OnInit();
            cdDes = GetUIComponentByPath<Text>("icon/Text");
            // The label shows the configured duration from PackagedParam, the same value that is
            // granted on click.
            cdDes.text = string.Format("{0}分钟", PackagedParam.Tutorial_First_Send_inifiniteLife());

            getBtn = GetUIComponentByPath<Image>("getBtn");
            EventTriggerListener.BindClicked(getBtn.gameObject, OnGetBtnClicked);
        }

        public void OnShow()
        {
            TaskManager.Instance.CreateTask(ShowEffect(), null, true, true);
        }

        IEnumerator ShowEffect()
        {
            cdDes.transform.parent.gameObject.SetActive(false);
            getBtn.gameObject.SetActive(false);
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            cdDes.transform.parent.gameObject.SetActive(true);
            getBtn.gameObject.SetActive(true);
        }

        private void OnGetBtnClicked(GameObject go)
        {
            if (null != TutorialDataManager.currentTutorial)
            {
                TutorialDataManager.currentTutorial.Next();
            }
            // The item is saved even when no guide is active, because this call sits outside the
            // null check.
            RealBagUtil.SaveItem(EItemType.CD_InfiniteLife, PackagedParam.Tutorial_First_Send_inifiniteLife(), "第一次没有体力时赠送");
        }
    }
}
