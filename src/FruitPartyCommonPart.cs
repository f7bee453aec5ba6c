/*
 * Shows the cake-tower streak icon, an optional warning and a live countdown for the activity
 * whose data is fetched in OnInit. OnInit caches the widgets. Show must run afterwards: it picks
 * the streak source by entry type, sets the cake sprite and enables per-frame updates. For a win
 * it first shows the previous tier and then switches to the new one after a second. OnUpdate
 * refreshes the countdown text once per second and swaps the layout when the time runs out; OnHide
 * stops both the updates and any running cake animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace IxroLia
{
    /// <summary>
    /// 果味派对的蛋糕塔界面
    /// </summary>
    public class FruitPartyCommonPart : UIComponent.GameUIComponent
    {
        /// <summary>
        /// Tells Show which host panel it is in, which decides whether the warning is visible and
        /// which streak value is drawn.
        /// </summary>
        public enum EEnterType
        {
            PreparePanel,//进入准备界面
            ExitConfirmPanel,//退出二次确认界面
            ExtraFiveStepPanel,//额外5关界面
            LoseClearPanel,//失败清算界面
            WinClearPanel,//胜利清算界面
        }
        private FruitPartyActData actData;



        private Image cakeIco;
        private Image warning;
        private Text warningDes;
        private Text leftTime;//当前持续时间
        private Image timeIcon;
        private GameObject Effit;//最后的特效
        private Animator addCakeAnim;
        private Coroutine playAddCakeAnim;
        /// <summary>
        /// Sprite name pattern filled with the streak, which is capped to 0–6 before use.
        /// </summary>
        private string cakeBgName = "fruit_cake{0}";
        /// <summary>
        /// True while the countdown text is in its running layout; starting true makes the first
        /// expired tick switch to the ended layout exactly once.
        /// </summary>
        private bool isUpdateTimePos = true;
        /// <summary>
        /// OnUpdate does nothing until Show sets this, so the countdown never reads activity data
        /// before the panel is shown.
        /// </summary>
        private bool isStartUpdate = false;
        protected override void OnInit()
        {
            base.OnInit();
            actData = ActivityManager.Instance.GetData<FruitPartyActData>();
            cakeIco = GetUIComponentByPath<Image>("CakeTowerItem/icon");
            warning = GetUIComponentByPath<Image>("warning");
            warningDes = GetUIComponentByPath<Text>("des");
            leftTime = GetUIComponentByPath<Text>("time/leftTime");
            timeIcon = GetUIComponentByPath<Image>("time/icon");

        }
        public void Show(EEnterType type)
        {
            isStartUpdate = true;
            int curstreak = 0;
            switch (type)
            {
                case EEnterType.PreparePanel:
                    warning.gameObject.SetActive(false);
                    warningDes.gameObject.SetActive(false);
                    curstreak = Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
                    break;
                case EEnterType.ExitConfirmPanel:
                    warning.gameObject.SetActive(true);
                    warningDes.gameObject.SetActive(true);
                    warningDes.text = PackagedLanguage.WarmingLoseFruitParty_toString();
                    // These confirm-style entries draw the streak stored on the activity data
                    // before the current play, not the live bag count.
                    curstreak = actData.beforePlayStreak;
                    break;
                case EEnterType.ExtraFiveStepPanel:
                    warning.gameObject.SetActive(true);
                    warningDes.gameObject.SetActive(true);
                    warningDes.text = PackagedLanguage.WarmingLoseFruitParty_toString();
                    curstreak = actData.beforePlayStreak;
                    break;
                case EEnterType.LoseClearPanel:
                    warning.gameObject.SetActive(false);
                    warningDes.gameObject.SetActive(false);
                    curstreak = Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
                    break;
                case EEnterType.WinClearPanel:
                    // The glow object and animator are looked up only on this path, and
                    // playAddCake relies on both being set.
                    Effit = GetGameObjectByPath("CakeTowerItem/Glow");
                    addCakeAnim = GetUIComponentByPath<Animator>("CakeTowerItem");
                    addCakeAnim.enabled = false;
                    Effit.SetActive(false);
                    warning.gameObject.SetActive(false);
                    warningDes.gameObject.SetActive(false);
                    curstreak = Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
                    // Worked case: a streak of 3 starts the coroutine with 3 and decrements to 2,
                    // so fruit_cake2 shows now and fruit_cake3 after a second with the glow on.
                    // Streaks above 6 skip the animation and show fruit_cake6.
                    if (curstreak <= 6)
                    {
                        playAddCakeAnim = TaskManager.Instance.StartNormalCoroutine(playAddCake(curstreak));
                        curstreak--;
                    }
                    break;
            }

            cakeIco.transform.parent.gameObject.SetActive(true);
            string iconStr;

            // Once the activity has expired the whole cake tower is hidden, and the sprite is not
            // updated.
            int leftTime = actData.LeftActTime();
            if (leftTime <= 0)
            {
                cakeIco.transform.parent.gameObject.SetActive(false);
                return;
            }

            if (curstreak > 6)
            {
                curstreak = 6;
            }
            iconStr = string.Format(cakeBgName, curstreak);
            UITool.ChangeImage(cakeIco, iconStr);

        }

        /// <summary>
        /// Plays the add-cake animator for one second, then sets the final tier sprite and stops
        /// the animator. Tiers 1, 3 and 6 also turn on the glow.
        /// </summary>
        private IEnumerator playAddCake(int curstreak)
        {
            addCakeAnim.enabled = true;
            yield return TaskManager.Instance.GetWaitForSecond(1);
            if (curstreak == 1 || curstreak == 3 || curstreak == 6)
            {
                Effit.SetActive(true);
            }
            string iconStr = string.Format(cakeBgName, curstreak);
            UITool.ChangeImage(cakeIco, iconStr);
            addCakeAnim.enabled = false;
        }

        public override void OnHide()
        {

            // Stopping the coroutine keeps a pending sprite swap from landing after the panel is
            // hidden.
            isStartUpdate = false;
            if(playAddCakeAnim!=null)
            {
                TaskManager.Instance.StopCoroutine(playAddCakeAnim);
            }
        }
        /// <summary>
        /// Next Time.time at which the countdown text may be rewritten; starting at 0 makes the
        /// first running tick update at once.
        /// </summary>
        private float TimeInterval = 0;

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            if(!isStartUpdate)
            {
                return;
            }
            int leftTime = actData.LeftActTime();

            if (leftTime <= 0)
            {
                // When expired, the text is centred, the clock icon is hidden and an ended message
                // is shown, all only once until time becomes positive again.
                if (isUpdateTimePos)
                {
                    isUpdateTimePos = false;
                    this.leftTime.transform.localPosition = Vector3.zero;
                    timeIcon.gameObject.SetActive(false);
                    this.leftTime.text = "活动已结束";
                }
                return;
            }
            else if(leftTime>0 && !isUpdateTimePos)
            {
                // Restores the icon and the offset text position if time reappears after an
                // expired state.
                isUpdateTimePos = true;
                timeIcon.gameObject.SetActive(true);
                this.leftTime.transform.localPosition = new Vector3(15, 0, 0);
            }

            if (Time.time > TimeInterval)
            {
                // Throttled to once per second, because the formatted text only changes at whole
                // seconds.
                this.leftTime.text = UITool.FormatTimeLeft(leftTime, ":", true);
                this.TimeInterval = Time.time + 1;
            }

        }

    }
}
