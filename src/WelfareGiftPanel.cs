/*
 * Shows a one-time gift that grants an infinite-life item and starts a 30-minute delayed-life
 * timer, then animates the reward into the main panel's life icon. OnShow resets the panel's
 * visuals, grants the item, sets the gift flag, logs the event and starts the bird coroutine. That
 * coroutine plays the bird, slides the chat bubble in and reveals the reward, and after two more
 * seconds it closes the panel itself. A tap on the black background can close it sooner. Both
 * routes run the fly-away coroutine, and the shared isClose flag stops the auto-close from
 * starting it again.
 */
using System;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class WelfareGiftPanel : BaseUIPanel
    {
        private SkeletonGraphic bird;
        /// <summary>
        /// Target local X for the chat bubble slide; its starting point is restored from
        /// bgOldPosition on each show.
        /// </summary>
        private float chatEndX = 44;
        private Image closeBlackBg;
        private Action callBack;
        private Image chatBg;
        private GameObject rewItem;
        private GameObject itemEffit;
        /// <summary>
        /// Set by whichever close route runs first, so the auto-close step in playBirdAinm is
        /// skipped after a tap.
        /// </summary>
        private bool isClose = false;
        private Vector3 bgOldPosition;

        public WelfareGiftPanel()
        {
        }

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            closeBlackBg = GetUIComponentByPath<Image>("closeBlackBg");
            chatBg = GetUIComponentByPath<Image>("bg");
            bird = GetUIComponentByPath<SkeletonGraphic>("bird");
            rewItem = GetGameObjectByPath("rewItem");
            itemEffit = GetGameObjectByPath("rewItem/FX");
            // Captured once at init, because playBirdAinm moves the bubble away from this spot on
            // every show.
            bgOldPosition = chatBg.transform.localPosition;
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(closeBlackBg.gameObject, OnCloseClicked);
        }

        protected override void OnShow(object param = null)
        {
            isClose = false;
            itemEffit.gameObject.SetActive(true);
            closeBlackBg.gameObject.SetActive(true);
            chatBg.gameObject.SetActive(true);
            bird.gameObject.SetActive(true);
            // The reward stays hidden until 1.5 s into the bird sequence, and its scale is reset
            // because the previous fly-away shrank it to 0.1.
            rewItem.SetActive(false);
            rewItem.transform.localScale = Vector3.one;
            RealBagUtil.SaveItem(EItemType.CD_InfiniteLife, PackagedParam.Tutorial_First_Send_inifiniteLife(), "第一次没有体力时赠送");
            Bag.Inst.SetSettingFlag(ESettingType.SendWelfareGift, true);
            // playItemAinm sets this back to 0 once the reward reaches the life icon.
            DBCache.Inst.bag.DelayedLifeTime = 1800; //无限体力30分钟
            chatBg.transform.localPosition = bgOldPosition;
            TaskManager.Instance.CreateTask(playBirdAinm());

            string appId, openId, levelId;
            SDKLogUtil.GetUserInfo(out appId, out openId, out levelId);
            SDKLogUtil.getInstance().LogGuide("SendInfiniteLife", openId.ToString(), "1");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Timeline: the bird loops Anim01 for 1 s, then switches to Idle while the bubble slides
        /// in over 0.5 s. The reward appears at 1.5 s, and the panel auto-closes at 3.5 s unless a
        /// tap already closed it.
        /// </summary>
        private IEnumerator playBirdAinm()
        {
            bird.AnimationState.SetAnimation(0, "Anim01", true);
            yield return TaskManager.Instance.GetWaitForSecond(1f);
            bird.AnimationState.SetAnimation(0, "Anim01", false);
            bird.AnimationState.SetAnimation(0, "Idle", true);

            chatBg.transform.DOLocalMoveX(chatEndX, 0.5f);

            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            rewItem.SetActive(true);
            yield return TaskManager.Instance.GetWaitForSecond(2f);
            if (!isClose)
            {
                isClose = true;
                OnCloseClicked(closeBlackBg.gameObject);
            }
            yield break;
        }

        private IEnumerator playItemAinm()
        {
            // On a tap before 1.5 s the reward is not yet visible, so it is shown here for the
            // flight. On the auto-close route isClose is already true and the reward is already
            // active.
            if (!isClose)
            {
                isClose = true;
                rewItem.SetActive(true);
            }
            closeBlackBg.gameObject.SetActive(false);
            chatBg.gameObject.SetActive(false);
            bird.gameObject.SetActive(false);
            itemEffit.gameObject.SetActive(false);
            MainPanel panel = StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas) as MainPanel;
            Vector2 pos;
            // Converts lifePos's world position to screen space through the UI camera, then into
            // the canvas's local space. The result is used as the reward's local move target.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(MainGameScript.canvas.transform as RectTransform,
                    MainGameScript.uiCamera.WorldToScreenPoint(panel.lifePos.position),
                    MainGameScript.uiCamera,
                    out pos);
            rewItem.transform.DOLocalMove(pos, 0.75f).SetEase(Ease.OutQuad);
            rewItem.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.75f);
            // Waits 0.01 s less than the 0.75 s tweens, so the callback and the hide run just
            // before the flight finishes.
            yield return TaskManager.Instance.GetWaitForSecond(0.74f);
            DBCache.Inst.bag.DelayedLifeTime = 0;
            if (callBack != null)
            {
                callBack();
            }
            mUIManager.HideUI((int)UIConst.StagePanelId.WelfareGiftPanel, UICollection.EUIParentType.UICanvas);
            yield break;
        }

        private void OnCloseClicked(GameObject go)
        {
            // Each call starts a separate fly-away task.
            TaskManager.Instance.CreateTask(playItemAinm());
        }

        /// <summary>
        /// Replaces any earlier callback. It is invoked once per fly-away, before the panel hides.
        /// </summary>
        public void SetCallback(Action callBack)
        {
            this.callBack = callBack;
        }
    }
}
