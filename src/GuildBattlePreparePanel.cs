/*
 * Shared info popup for the guild gift box and the guild battle. The enum passed to OnShow picks
 * the description text, the icon image and the title image. The continue button closes the popup
 * and then either opens UI 643 for the two Prepare types or tries to enter a level for the two tip
 * types.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GuildBattlePreparePanel : BaseUIPanel
    {
        private Image closedBtn;
        private GameObject continueBtn;
        private Text txtDes;
        private Image icomIamge;
        private Image titleImage;

        /// <summary>
        /// Kept from OnShow so the continue button knows which action to take.
        /// </summary>
        private GuildBattlePreparePanelType isType;

        private string guildGiftIcon = "lihe_icon_lihe1";
        private string guildGiftTitle = "dazhan_txt_ghlh";

        private string guildBattleIcon = "ghdz_bg_02";
        private string guildBattleTitle = "gonghuidazhan_txt_gonghuidazhan";
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }


        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }


        protected void InitLayout()
        {
            closedBtn = this.GetUIComponentByPath<Image>("closedBtn");

            continueBtn = this.GetGameObjectByPath("continueBtn");

            txtDes = this.GetUIComponentByPath<Text>("bg (2)/des");
            icomIamge = this.GetUIComponentByPath<Image>("bg (2)/star");
            titleImage = this.GetUIComponentByPath<Image>("title/Image");

        }

        protected override void OnShow(object param = null)
        {
            // param must be a boxed GuildBattlePreparePanelType, because unboxing a null or a
            // value of another type throws here.
            isType = (GuildBattlePreparePanelType)param;
            switch (isType)
            {
                case GuildBattlePreparePanelType.TeamGiftBoxPrepare:
                    {
                        txtDes.text = PackagedLanguage.GUILD_GIFTBOX_JOIN_TIP_toString();
                        UITool.ChangeImage(icomIamge, guildGiftIcon);
                        UITool.ChangeImage(titleImage, guildGiftTitle);
                        break;
                    }
                case GuildBattlePreparePanelType.TeamGiftBoxTip:
                    {
                        txtDes.text = PackagedLanguage.GUILD_GIFTBOX_PASSLEVEL_TIP_toString();
                        UITool.ChangeImage(icomIamge, guildGiftIcon);
                        UITool.ChangeImage(titleImage, guildGiftTitle);
                        break;
                    }
                case GuildBattlePreparePanelType.GuildBattlePrepare:
                    {
                        txtDes.text = PackagedLanguage.GUILD_BATTLE_TIP_1_toString();
                        UITool.ChangeImage(icomIamge, guildBattleIcon);
                        UITool.ChangeImage(titleImage, guildBattleTitle);
                        break;
                    }
                case GuildBattlePreparePanelType.GuildBattleTip:
                    {
                        txtDes.text = PackagedLanguage.GUILD_GIFTBOX_PASSLEVEL_TIP_toString();
                        UITool.ChangeImage(icomIamge, guildBattleIcon);
                        UITool.ChangeImage(titleImage, guildBattleTitle);
                        break;
                    }
            }
            // Resizes both images to whichever sprites were just set.
            titleImage.SetNativeSize();
            icomIamge.SetNativeSize();
        }
        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(continueBtn, OnContinueBtnClicked);
        }

        /// <summary>
        /// The popup is hidden before the next screen is shown.
        /// </summary>
        private void OnContinueBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            if (isType == GuildBattlePreparePanelType.TeamGiftBoxPrepare || isType == GuildBattlePreparePanelType.GuildBattlePrepare)
            {
                // 前往公会
                mUIManager.ShowUI(643, null, UICollection.EUIParentType.MainUI);
            }
            else
            {
                // 前往关卡
                GoToLevel();
            }

        }
        /// <summary>
        /// Sets the current level from the player's level item count, then opens UI 530 only if
        /// that level does not exceed MAX_ENTER_LEVEL. For example, with a maximum of 300 and a
        /// count of 301, a tip naming 300 shows instead.
        /// </summary>
        public void GoToLevel()
        {
            LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
            int curLevel = LevelManager.Instance.CurLevel;
            int maxLevel = PackagedParam.MAX_ENTER_LEVEL();
            if (curLevel > maxLevel)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), maxLevel));
                return;
            }
            mUIManager.ShowUI(530, null, UICollection.EUIParentType.MainUI);

        }
        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
