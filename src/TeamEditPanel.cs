/*
 * Pop-up for editing the player's guild. When shown, it fills the name, icon, announcement,
 * required level and open type from GuildManager's current guild data. Buttons change the open
 * type and required level, and saving sends the announcement, open type and level to the social
 * server. Edited values live in levelValue and typeValue; the name field and icon are displayed
 * but not sent. No reply to the save is handled here.
 */
using UnityEngine;
using UnityEngine.UI;
using PUnion;

namespace IxroLia
{
    public class TeamEditPanel : BaseUIPanel
    {
        // 战团等级
        private int levelValue;
        // 战团开放类型
        private int typeValue;
        // 战团名称
        private InputField guildName;
        // 战团旗帜
        private Image guildIcon;
        // 战团宣言
        private InputField guildDes;
        // 战团开放类型
        private GameObject typeLeftBtn;
        private GameObject typeRightBtn;
        // 勾
        private GameObject typeLeftBtnGraph;
        private GameObject typeRightBtnGraph;
        // 战团等级
        private Text requiredLevel;
        private Button levelLeftBtn;
        private Button levelRightBtn;
        // 关闭按钮
        private Button closedBtn;
        // 保存按钮
        private Button saveBtn;

        /// <summary>
        /// Read on every access, so OnShow uses whatever guild data the manager holds at that
        /// moment.
        /// </summary>
        GuildData data { get { return GuildManager.Instance.MyGuildData; } }
        public sealed override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected sealed override void OnInit()
        {
            InitLayout();
            RegistEvent();
        }

        protected void InitLayout()
        {
            guildName = this.GetUIComponentByPath<InputField>("bgMiddle/teamDes/InputField");
            guildIcon = this.GetUIComponentByPath<Image>("bgMiddle/badgeDes/icon");
            guildDes = this.GetUIComponentByPath<InputField>("bgMiddle/desDes/desInputField");
            requiredLevel = this.GetUIComponentByPath<Text>("bgMiddle/levelDes/bg/des");
            typeLeftBtn = this.GetGameObjectByPath("bgMiddle/typeDes/leftBtn");
            typeRightBtn = this.GetGameObjectByPath("bgMiddle/typeDes/rightBtn");
            typeLeftBtnGraph = this.GetGameObjectByPath("bgMiddle/typeDes/leftBtn/Graph");
            typeRightBtnGraph = this.GetGameObjectByPath("bgMiddle/typeDes/rightBtn/Graph");
            levelLeftBtn = this.GetUIComponentByPath<Button>("bgMiddle/levelDes/leftBtn");
            levelRightBtn = this.GetUIComponentByPath<Button>("bgMiddle/levelDes/rightBtn");
            closedBtn = this.GetUIComponentByPath<Button>("closedBtn");
            saveBtn = this.GetUIComponentByPath<Button>("saveBtn");
        }

        protected override void RegistEvent()
        {
            EventTriggerListener.BindClicked(typeLeftBtn, OnTypeLeftBtnClicked);
            EventTriggerListener.BindClicked(typeRightBtn, OnTypeRightBtnClicked);
            EventTriggerListener.BindClicked(levelLeftBtn.gameObject, OnLevelBtnClicked);
            EventTriggerListener.BindClicked(levelRightBtn.gameObject, OnLevelRightBtnClicked);
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(saveBtn.gameObject, OnSaveBtnClicked);
        }

        /// <summary>
        /// UI的参数传入
        /// </summary>
        /// <param name="param"></param>
        protected override void OnShow(object param = null)
        {
            guildName.text = data.name;
            UITool.ChangeImage(guildIcon, data.icon);
            guildDes.text = data.guildAnnounce;
            // A stored requirement equal to the union open level is kept as 0 in levelValue, while
            // the label still shows the stored number. For example, with open level 20 and
            // requiredLv 20, levelValue becomes 0 and the label reads 20.
            if (data.requiredLv == PackagedParam.UNION_OPEN_LEVEL())
            {
                levelValue = 0;
            }
            else
            {
                levelValue = data.requiredLv;
            }
            requiredLevel.text = StrTools.GetNumStr(data.requiredLv);

            // 开放类型初始设置
            if (data.open == 0)
            {
                OnTypeLeftBtnClicked(null);
            }
            else
            {
                OnTypeRightBtnClicked(null);
            }
        }

        private void OnTypeLeftBtnClicked(GameObject go)
        {
            typeValue = 0;
            typeLeftBtnGraph.SetActive(true);
            typeRightBtnGraph.SetActive(false);
        }

        private void OnTypeRightBtnClicked(GameObject go)
        {
            typeValue = 1;
            typeLeftBtnGraph.SetActive(false);
            typeRightBtnGraph.SetActive(true);
        }

        private void OnLevelBtnClicked(GameObject go)
        {
            // Steps down by 50 and clamps at 0. Below the open level, the label shows the open
            // level, but levelValue keeps the lower number, and that number is what save sends.
            // For example, with open level 20 and levelValue 60, one click gives 10 with label 20;
            // the next gives 0 with label 20.
            levelValue = Mathf.Max(0, levelValue -= 50);
            if (levelValue < PackagedParam.UNION_OPEN_LEVEL())
            {
                requiredLevel.text = StrTools.GetNumStr(PackagedParam.UNION_OPEN_LEVEL());
            }
            else
            {
                requiredLevel.text = StrTools.GetNumStr(levelValue);
            }

        }

        private void OnLevelRightBtnClicked(GameObject go)
        {
            // The limit check uses the value before the step: raising is refused once levelValue
            // has reached the player's own Level count. For example, with player level 120 and
            // levelValue 100, a click moves to 150 and the next click is refused. The tip text is
            // formatted with levelValue + 1.
            var levelCur = levelValue + 50;
            if (levelValue >= Bag.Inst.GetItemCount(EItemType.Level))
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.GUILD_EDIT_LEVEL_toString(), levelValue + 1));
                return;
            }
            levelValue = levelCur;
            requiredLevel.text = StrTools.GetNumStr(levelValue);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI((short)UIConst.StagePanelId.TeamEditPanel);
        }

        private void OnSaveBtnClicked(GameObject go)
        {
            string des = guildDes.text;
            // An empty announcement shows a tip and sends nothing.
            if (string.IsNullOrEmpty(des))
            {
                SimpleTipPanel.Show(PackagedErrorCode.GUILD_DES_NULL_toString());
                return;
            }
            CTS_SetUnion_MSG msg = SocialUtils.CreateMsg<CTS_SetUnion_MSG>();
            // LvMin is levelValue, which can be 0 or below the open level even while the label
            // shows the open level.
            msg.Info = new UnionInfo
            {
                Desc = guildDes.text,
                Open = typeValue,
                LvMin = levelValue
            };

            SocialSession.GetInst().Send(P.Id.CtsSetUnion, msg);
        }
    }
}
