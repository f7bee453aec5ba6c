/*
 * Popup showing the player's current cake streak as a large cake image, milestone step icons, a
 * ruler and a text line, plus a countdown to the activity's end. ShowPanel draws these once on
 * each OnShow from the Bag streak. OnFrameUpdate rewrites the countdown once per second and
 * switches to the ended text when time is up.
 */
using PFeatures;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    // 蛋糕塔主界面倒计时
    public class CakeTowerPanel : BaseUIPanel
    {
        private CakeTowerActData actData;
        private Text leftTime;
        private Image timeIcon;
        private GameObject bgMiddle;
        private Image cakeTowerIcon;
        private Image countRuler;
        private Image[] countIcoImage;
        private Button btnClose;
        private Text chatDes;
        /// <summary>
        /// Milestone streak values for the step icons. InitLayout loads an icon for all four, but
        /// ShowPanel sets only the first three; 999 serves as the upper bound of the third
        /// milestone's range.
        /// </summary>
        private int[] countIco = {1, 3, 6, 999};
        private string cakeBg = "caketower_cakebig{0}";
        private string cakeRule = "caketower_ruler{0}";
        private string cakeCountStep = "caketower_step{0}";
        private string cakeChatDes = "连胜{0}关";
        private bool isUpdateTimePos = false;
        private float timeInterval = 0f;

        protected override void OnInit()
        {
            this.InitLayout();
            this.GetActData();
        }
        
        protected void InitLayout()
        {
            leftTime = this.GetUIComponentByPath<Text>("timeDes/leftTime");
            timeIcon = this.GetUIComponentByPath<Image>("timeDes/icon");
            bgMiddle = this.GetGameObjectByPath("bgMiddle");
            cakeTowerIcon = this.GetUIComponentByPath<Image>("bgMiddle/CakeTowerItem/icon");
            countRuler = this.GetUIComponentByPath<Image>("bgMiddle/count");
            chatDes = this.GetUIComponentByPath<Text>("bgMiddle/count/chat/des");
            btnClose = this.GetUIComponentByPath<Button>("btnClose");
            btnClose.onClick.AddListener(OnCloseClicked);
            countIcoImage = new Image[countIco.Length];
            for (int i = 0; i < countIco.Length; i++)
            {
                var path = string.Format("bgMiddle/count/icon{0}", countIco[i]);
                this.countIcoImage[i] = this.GetUIComponentByPath<Image>(path);
            }
        }

        void OnCloseClicked()
        {
            this.mUIManager.HideUI(this.mUIId);
        }
        
         private void GetActData()
         {
             this.actData = ActData.Get<CakeTowerActData>();
         }

         protected override void OnShow(object param = null)
         {
             base.OnShow(param);
             this.ShowPanel();
         }

         private void ShowPanel()
         {
             var leftTime = this.actData.LeftActTime();
             if (leftTime <= 0)
             {
                 return;
             }
             
             var len = this.actData.seriesLevelList.Count;
             var curStreak = Bag.Inst.GetItemCount(EItemType.Streak);
             if (len < 0)
             {
                 return;
             }
             
             // 文案
             var str = string.Format(this.cakeChatDes, curStreak);
             this.chatDes.text = str;
             
             if (curStreak > 6)
             {
                 curStreak = 6;
             }
             
             // 蛋糕icon
             str = string.Format(this.cakeBg, curStreak);
             UITool.ChangeImage(this.cakeTowerIcon, str);
             
             // 等级
             for (var i = 0; i < this.countIco.Length - 1; i++)
             {
                 if (this.countIco[i] <= curStreak && curStreak < this.countIco[i+1])
                 {
                     str = string.Format(this.cakeCountStep, this.countIco[i]+1);
                 }
                 else
                 {
                     str = string.Format(this.cakeCountStep, this.countIco[i]);
                 }
                 UITool.ChangeImage(this.countIcoImage[i], str);
                 this.countIcoImage[i].SetNativeSize();
             }
             
             // 奖励尺子
             str = string.Format(this.cakeRule, curStreak);
             UITool.ChangeImage(this.countRuler, str);
         }

         public override void OnFrameUpdate(float delta)
         {
             base.OnFrameUpdate(delta);
             var leftTime = this.actData.LeftActTime();
             // After the end this branch runs on every frame, restarting the 0.01-second DOTween
             // move and rewriting the text each time.
             if (leftTime <= 0)
             {
                 this.isUpdateTimePos = false;
                 this.leftTime.transform.DOLocalMoveX(0, 0.01f);
                 this.timeIcon.gameObject.SetActive(false);
                 this.leftTime.text = "活动已结束";
                 return;
             }

             if (Time.time > this.timeInterval)
             {
                 // The icon is shown and the text moved to x 23 only on the first tick with time
                 // left after a reset, because the flag stays set until time runs out.
                 if (!this.isUpdateTimePos)
                 {
                     this.isUpdateTimePos = true;
                     this.timeIcon.gameObject.SetActive(true);
                     this.leftTime.transform.DOLocalMoveX(23, 0.01f);
                 }
                 this.leftTime.text = UITool.FormatTimeLeft(leftTime);
                 this.timeInterval = Time.time + 1f;
             }
         }

         protected override void OnDestroy()
         {
             base.OnDestroy();
         }

         public override UIConst.UIType GetUIType()
         {
             return UIConst.UIType.PopUp;
         }
    }
}
