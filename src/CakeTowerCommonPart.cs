/*
 * Shows the cake streak icon, a lose-cake warning and an activity countdown inside several level
 * panels. OnInit caches the activity data and child widgets. Show picks which streak to draw from
 * the panel that opened it, and for a win may start a coroutine that animates the newly won cake.
 * OnUpdate refreshes the countdown while isStartUpdate is set, and OnHide clears that flag and
 * stops the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    // 蛋糕塔公共部件
    public class CakeTowerCommonPart : UIComponent.GameUIComponent
    {
        private CakeTowerActData actData;
        private Image cakeIco;
        private Image warning;
        private Text warningDes;
        private Text leftTime;
        private Image timeIcon;
        private GameObject Effit;
        private Animator addCakeAnim;
        private Coroutine playAddCakeAnim;
        /// <summary>
        /// Sprite name format; the number is the streak, capped at 6 by Show.
        /// </summary>
        private string cakeBg = "caketower_cake{0}";
        /// <summary>
        /// Starts true, so the text and icon move only when time runs out and again when time
        /// returns, not on every frame.
        /// </summary>
        private bool isUpdateTimePos = true;
        private bool isStartUpdate = false;
        /// <summary>
        /// Next Time.time at which the countdown text may be rewritten, which limits text updates
        /// to once per second.
        /// </summary>
        private float timeInterval = 0f;
        
        public enum EEnterType
        {
            PreparePanel=0,
            ExitConfirmPanel=1,
            ExtraFiveStepPanel=2,
            LoseClearPanel=3,
            WinClearPanel=4,
        }
        protected override void OnInit()
        {
            base.OnInit();
            this.actData = ActivityManager.Instance.GetData<CakeTowerActData>();
            this.cakeIco = this.GetUIComponentByPath<Image>("CakeTowerItem/icon");
            this.warning = this.GetUIComponentByPath<Image>("warning");
            this.warningDes = this.GetUIComponentByPath<Text>("des");
            this.leftTime = this.GetUIComponentByPath<Text>("time/leftTime");
            this.timeIcon = this.GetUIComponentByPath<Image>("time/icon");
        }

        public void Show(EEnterType type)
        {
            this.isStartUpdate = true;
            var curStreakNum = 0;
            switch (type)
            {
                case EEnterType.PreparePanel:
                {
                    this.warning.gameObject.SetActive(false);
                    this.warningDes.gameObject.SetActive(false);
                    curStreakNum = Bag.Inst.GetItemCount(EItemType.Streak);
                    break;
                }
                case EEnterType.ExitConfirmPanel:
                {
                    this.warning.gameObject.SetActive(true);
                    this.warningDes.gameObject.SetActive(true);
                    this.warningDes.text = PackagedLanguage.WarningLoseCake_toString();
                    // These panels show the pre-round streak together with the warning, because
                    // ClearStreak(true) copies the streak here and then zeroes the Bag value.
                    curStreakNum = actData.beforePlayStreak;
                    break;
                }
                case EEnterType.ExtraFiveStepPanel:
                {
                    this.warning.gameObject.SetActive(true);
                    this.warningDes.gameObject.SetActive(true);
                    this.warningDes.text = PackagedLanguage.WarningLoseCake_toString();
                    curStreakNum = actData.beforePlayStreak;
                    break;
                }
                case EEnterType.LoseClearPanel:
                {
                    this.warning.gameObject.SetActive(false);
                    this.warningDes.gameObject.SetActive(false);
                    curStreakNum = Bag.Inst.GetItemCount(EItemType.Streak);
                    break;
                }
                case EEnterType.WinClearPanel:
                {
                    Effit = GetGameObjectByPath("CakeTowerItem/Glow");
                    addCakeAnim = GetUIComponentByPath<Animator>("CakeTowerItem");
                    addCakeAnim.enabled = false;
                    Effit.SetActive(false);
                    this.warning.gameObject.SetActive(false);
                    this.warningDes.gameObject.SetActive(false);
                    curStreakNum = Bag.Inst.GetItemCount(EItemType.Streak);
                    // For a streak of up to 6, the icon first shows one cake fewer and the
                    // coroutine switches it to the full count after a second. For example, a
                    // streak of 3 shows caketower_cake2, then caketower_cake3 with the glow. Above
                    // 6, the capped icon is shown at once with no animation.
                    if (curStreakNum <= 6)
                    {
                        playAddCakeAnim = TaskManager.Instance.StartNormalCoroutine(playAddCake(curStreakNum));
                        curStreakNum -= 1;
                    }
                    break;
                }
            }
            this.cakeIco.transform.parent.gameObject.SetActive(true);
            var iconStr = "";
            var leftTime = this.actData.LeftActTime();
            // Once the activity is over the cake item is hidden and no icon is set.
            if (leftTime <= 0)
            {
                this.cakeIco.transform.parent.gameObject.SetActive(false);
                return;
            }
            var curStreak = curStreakNum;
            var len = this.actData.seriesLevelList.Count;
            if (len < 0)
            {
                return;
            }
    
            if (curStreak > 6)
            {
                curStreak = 6;
            }
            iconStr = string.Format(cakeBg, curStreak);
            UITool.ChangeImage(this.cakeIco, iconStr);
        }

        IEnumerator playAddCake(int curstreak)
        {
            this.addCakeAnim.enabled = true;
            yield return TaskManager.Instance.GetWaitForSecond(1f);
            // The glow turns on only when the count reaches 1, 3 or 6.
            if (curstreak == 1 || curstreak == 3 || curstreak == 6)
            {
                Effit.SetActive(true);
            }
            var iconStr = string.Format(cakeBg, curstreak);
            UITool.ChangeImage(this.cakeIco, iconStr);
            this.addCakeAnim.enabled = false;
        }
        
        public override void OnHide()
        {
            this.isStartUpdate = false;
            if (this.playAddCakeAnim != null)
            {
                // Stops the win animation so it cannot change the icon after the panel is hidden.
                TaskManager.Instance.StopCoroutine(playAddCakeAnim);
            }
        }

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            if (!this.isStartUpdate)
            {
                return;
            }
            var leftTime = this.actData.LeftActTime();
            if (leftTime <= 0)
            {
                // The ended layout is applied once: the text moves to the origin, the icon is
                // hidden and the end text is set. Later frames just return.
                if (this.isUpdateTimePos)
                {
                    this.isUpdateTimePos = false;
                    this.leftTime.transform.localPosition = Vector3.zero;
                    this.timeIcon.gameObject.SetActive(false);
                    this.leftTime.text = "活动已结束";
                }
                return;
            }

            // Undoes the ended layout if time is left again, putting the text back at x 15.
            if (leftTime > 0 && !this.isUpdateTimePos)
            {
                this.isUpdateTimePos = true;
                this.timeIcon.gameObject.SetActive(true);
                this.leftTime.transform.localPosition = new Vector3(15, 0, 0);
            }
            // Rewrites the countdown at most once per second.
            if (Time.time > this.timeInterval)
            {
                this.leftTime.text = UITool.FormatTimeLeft(leftTime);
                this.timeInterval = Time.time + 1f;
            }
            
        }
    }
}
