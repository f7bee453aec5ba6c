/*
 * Shows the guild skill panel and the popup that follows skill actions. On init the part caches
 * its widgets, splits the scroll content into fixed rows, binds its two buttons and registers the
 * network listeners that RemoveEvents drops again. GetSkillData asks the server for skills; the
 * reply stores them in GuildManager, makes the first one the shown skill and calls Refresh. The
 * level-up and receive buttons send requests whose replies update the shown skill or open
 * GuildSkillTipPanel. Each frame the get button turns gray with a countdown while the player's own
 * received skill is cooling down.
 */
using System;
using DG.Tweening;
using IxroLia.UIComponent;
using PUnion;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

namespace IxroLia
{
    public class GuildSkillPart : GameUIComponent
    {
        /// <summary>
        /// Skill currently displayed; it stays null until an info reply or a skill update sets it.
        /// Refresh and both button handlers dereference it, and inited tests it.
        /// </summary>
        private GuildSkillData data;
        // red medal icon
        private Image imgMedalIcon;
        // medal amount
        private Text txtMedal;

        // skill icon
        private Image imgSkillIcon;
        // skill name
        private Text txtSkillName;
        // level
        private Text txtLv;

        private Button btnGrade;
        private Image btnGet;
        private RectTransform rectGet;
        private Text txtGet;

        private const string ICON_GREEN = "base_btn_lv01";
        private const string ICON_GRAY = "base_btn_hui01";

        /// <summary>
        /// Position of the get button's inner image: raised while the countdown text is shown
        /// (askUp), centered otherwise (askMid).
        /// </summary>
        private static Vector3 askUp = new Vector3(0, 18, 0);
        private static Vector3 askMid = new Vector3(0, 6, 0);

        private GameObject goGradeEff;

        // skill item count
        const int ITEM_COUNT = 3;
        /// <summary>
        /// Rows for the first ITEM_COUNT content children, one per skill effect, filled by
        /// InitChild.
        /// </summary>
        List<SkillOneRecord> itemRecored = new List<SkillOneRecord>();
        SkillOneRecord durationRecord;
        SkillOneRecord cdRecord;
        SkillOneRecord gradeRecord;
        SkillOneRecord desReocrd;

        private ScrollRect scrollRect;
        private RectTransform contentRTr;
        private const float NORMAL_HEIGHT = 54.72f;
        private const float DES_HEIGHT = 157.3f;
        private const float SPACE = 1;
        private const float TOP = 0;
        //除了折扣券外的道具+折扣券的数量+自带的3个字段+描述的高度
        private const float MAX_HEIGHT = 436.57f;

        public Action onSkillLevelUp;

        public bool isTutorial = false;
        const string STR_YIMANJI = "已满级";
        const string STR_LINGQU = "领 取";

        /// <summary>
        /// Starts at 1 and is only ever increased, so the threshold check in RefreshCD passes on
        /// the first cooldown frame.
        /// </summary>
        float timer = 1;

        /// <summary>
        /// Called once from OnInit. RemoveEvents removes the same five handlers and must run before
        /// the part is discarded.
        /// </summary>
        private void RegistNetEvents() {
            SocialSession.GetInst().RegisterListener((int)P.Id.StcUnionSkillInfo, OnUnionSkillInfo);
            SocialSession.GetInst().RegisterListener((int)P.Id.StcUnionSkillReceive, OnUnionSkillReceive);
            SocialSession.GetInst().RegisterListener((int)P.Id.StcUnionSkillLevelup, OnUnionSkillLevelup);
            SocialSession.GetInst().RegisterListener((int)P.Id.StcUnionBroSkillLevelup, OnUnionBroSkillLevelup);
            SocialSession.GetInst().RegisterListener((int)P.Id.StcUnionBroCurrency, OnUnionBroCurrency);
        }

        private bool inited
        {
            get
            {
                return data != null;
            }
        }

        private GuildSkillData selfData
        {
            get
            {
                // The player's own received skill at index 0 in GuildManager, which may be null.
                // The get button's gray state follows this value, not data.
                return GuildManager.Instance.GetSelfSkill(0);
            }
        }

        public Transform BtnGetTransform
        {
            get
            {
                return btnGet.transform;
            }
        }

        public Transform BtnGradeTransform
        {
            get
            {
                return btnGrade.transform;
            }
        }
        protected override void OnInit()
        {
            base.OnInit();

            // Components are looked up before RegistEvents runs, because binding needs btnGrade
            // and btnGet to be set.
            InitComponents();

            RegistEvents();
            RegistNetEvents();
        }

        private void InitComponents()
        {
            //UI
            imgMedalIcon = this.GetUIComponentByPath<Image>("bg/imgMedalIcon");
            txtMedal = this.GetUIComponentByPath<Text>("bg/txtMedal");

            imgSkillIcon = this.GetUIComponentByPath<Image>("bg/imgSkillIcon");
            txtSkillName = this.GetUIComponentByPath<Text>("bg/txtSkillName");
            txtLv = this.GetUIComponentByPath<Text>("bg/txtLv");

            btnGrade = this.GetUIComponentByPath<Button>("bg/btnGrade");
            btnGet = this.GetUIComponentByPath<Image>("btnGet");
            rectGet = this.GetUIComponentByPath<RectTransform>("btnGet/Image");

            txtGet = this.GetUIComponentByPath<Text>("btnGet/Text");

            goGradeEff = GetGameObjectByPath("bg/imgSkillIcon/btnGrade_FX");
            // Hidden until ShowGradeEff turns it on after a successful level-up.
            goGradeEff.SetActive(false);

            scrollRect = this.GetUIComponentByPath<ScrollRect>("ScrollView");
            contentRTr = this.GetUIComponentByPath<RectTransform>("ScrollView/Viewport/Content");

            InitChild();
        }
        /// <summary>
        /// Splits content children by position: the first ITEM_COUNT become effect rows and the
        /// last four become duration, cooldown, cost and description. With 7 children, itemIndex is
        /// 7-1-3 = 3, giving rows 0-2, then 3, 4, 5 and 6. With 8 children, child 3 is left
        /// unassigned.
        /// </summary>
        private void InitChild()
        {
            // content child count
            int childCount = contentRTr.childCount;
            for (int i = 0; i < childCount; i++)
            {
                var child = contentRTr.GetChild(i);
                var record = new SkillOneRecord(child);
                int itemIndex = childCount - 1 - ITEM_COUNT;
                if (i < ITEM_COUNT)
                {
                    itemRecored.Add(record);
                }
                else if (i == itemIndex)
                {
                    durationRecord = record;
                }
                else if (i == itemIndex + 1)
                {
                    cdRecord = record;
                }
                else if (i == itemIndex + 2)
                {
                    gradeRecord = record;
                }
                else if (i == itemIndex + 3)
                {
                    desReocrd = record;
                }
            }
        }

        private void RegistEvents()
        {
            EventTriggerListener.BindClicked(btnGrade.gameObject, OnGradeBtnClicked);
            EventTriggerListener.BindClicked(btnGet.gameObject, OnGetBtnClicked);
        }
        /// <summary>
        /// Only network listeners are removed here; the button click bindings stay.
        /// </summary>
        public void RemoveEvents()
        {
            SocialSession.GetInst().RemoveListener((int)P.Id.StcUnionSkillInfo, OnUnionSkillInfo);
            SocialSession.GetInst().RemoveListener((int)P.Id.StcUnionSkillReceive, OnUnionSkillReceive);
            SocialSession.GetInst().RemoveListener((int)P.Id.StcUnionSkillLevelup, OnUnionSkillLevelup);
            SocialSession.GetInst().RemoveListener((int)P.Id.StcUnionBroSkillLevelup, OnUnionBroSkillLevelup);
            SocialSession.GetInst().RemoveListener((int)P.Id.StcUnionBroCurrency, OnUnionBroCurrency);
        }

        /// <summary>
        /// Redraws everything from data and GuildManager.Currency, so data must be set before this
        /// is called.
        /// </summary>
        private void Refresh()
        {
            ConfItem conf = ConfItem.Get(13);
            UITool.ChangeImage(imgMedalIcon, conf.minIcon);

            long currency = GuildManager.Instance.Currency;

            // The currency is cast to int for display only; the full long value is still used in
            // the cost comparison below.
            txtMedal.text = string.Format(PackagedLanguage.GuildSkill_Medal_toString(), StrTools.GetNumStr((int)currency));
            // Resets the get button to its green state. OnUpdate grays it again on the next frame
            // if the cooldown is running.
            ChangeState(false);

            UITool.ChangeImage(imgSkillIcon, data.icon);
            txtSkillName.text = string.Format(PackagedLanguage.GuildSkill_Name_toString(), data.name);
            txtLv.text = string.Format(PackagedLanguage.GuildSkill_Lv_toString(), StrTools.GetNumStr(data.level));

            // skill content
            for (int i = 0; i < itemRecored.Count; i++)
            {
                // A row is shown only if the skill has an effect at that index with a positive
                // amount; the other rows are hidden.
                if (i < data.itemIds.Count && data.itemNums[i] > 0)
                {
                    string desc = string.Format(PackagedLanguage.GuildSkill_Item_1_toString(), ConfItem.Get(data.itemIds[i]).itemName);
                    string num = StrTools.GetNumStr(data.itemNums[i]);
                    string nextnum = null;
                    // The next-level amount is appended only when present and positive. Otherwise
                    // nextnum stays null, and concatenating null in C# leaves just num.
                    if (data.nextItemNums.Count > i && data.nextItemNums[i] > 0)
                    {
                        nextnum = string.Format(PackagedLanguage.GuildSkill_Item_2_toString(), data.nextItemNums[i]);
                    }

                    itemRecored[i].Show(desc, num + nextnum);
                }
                else
                {
                    itemRecored[i].Hide();
                }
            }

            durationRecord.Show(PackagedLanguage.GuildSkill_Duration_toString(), UITool.FormatTimeLeftOnlyHour(data.duration));

            cdRecord.Show(PackagedLanguage.GuildSkill_CD_toString(), UITool.FormatTimeLeftOnlyHour(data.coolTime));

            // A cost of zero is shown as max level, without the currency icon.
            if (data.costNum == 0)
            {
                gradeRecord.SetIcon(false);
                gradeRecord.Show(PackagedLanguage.GuildSkill_Cost_1_toString(), STR_YIMANJI);
            }
            else
            {
                gradeRecord.SetIcon(true);
                // The whole balance is compared with the cost to choose between the two cost
                // formats.
                if (currency >= data.costNum)
                {
                    gradeRecord.Show(
                        PackagedLanguage.GuildSkill_Cost_1_toString(),
                        string.Format(PackagedLanguage.GuildSkill_Cost_2_toString(), StrTools.GetNumStr((int)data.costNum)));
                }
                else
                {
                    gradeRecord.Show(
                        PackagedLanguage.GuildSkill_Cost_1_toString(),
                        string.Format(PackagedLanguage.GuildSkill_Cost_3_toString(), StrTools.GetNumStr((int)data.costNum)));
                }
            }

            desReocrd.Show(PackagedLanguage.GuildSkill_Desc_toString(), data.des);

            float x = contentRTr.sizeDelta.x;
            // Height comes from the effect count, not from the rows actually shown. With 3
            // effects: 164.16 + 2 + 3 + 164.16 + 157.3 = 490.62, above MAX_HEIGHT, so scrolling is
            // enabled. With 2 effects the result is 434.9, so scrolling is disabled.
            float y = data.itemIds.Count * NORMAL_HEIGHT + (data.itemIds.Count - 1) * SPACE + 3 * SPACE + 3 * NORMAL_HEIGHT + DES_HEIGHT;
            if (y > MAX_HEIGHT)
            {
                scrollRect.enabled = true;
            }
            else
            {
                scrollRect.enabled = false;
            }
            contentRTr.sizeDelta = new Vector2(x, y);

            // Puts the list back at its top after resizing.
            contentRTr.anchoredPosition = Vector2.zero;


        }

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            // Cooldown display is skipped while the part is hidden.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            // While a tutorial runs, the get button keeps whatever state it last had.
            if (!isTutorial)
            {
                RefreshCD(delta);
            }
        }

        public void EnterTutorial(bool value)
        {
            isTutorial = value;
        }

        private void RefreshCD(float delta)
        {
            if (selfData != null && selfData.IsCd)
            {
                timer += delta;
                if (timer >= 1)
                {
                    // Because timer never drops below 1, this runs on every frame of the cooldown
                    // and redraws the countdown text.
                    ChangeState(true);
                }
            }
            else
            {
                ChangeState(false);
            }
        }

        private void ChangeState(bool bGray)
        {
            if (bGray)
            {
                rectGet.anchoredPosition = askUp;
                txtGet.gameObject.SetActive(true);
                UITool.ChangeImage(btnGet, ICON_GRAY);
                // Remaining cooldown is cast to int before formatting. This branch needs a
                // non-null selfData, which RefreshCD checks.
                txtGet.text = UITool.FormatTimeLeft((int)selfData.CdTime, ":", false);
            }
            else
            {
                rectGet.anchoredPosition = askMid;
                txtGet.gameObject.SetActive(false);
                UITool.ChangeImage(btnGet, ICON_GREEN);
            }
        }

        public void GetSkillData()
        {
            var msg = SocialUtils.CreateMsg<CTS_UnionSkillInfo_MSG>();
            msg.NotNull = 1;
            SocialSession.GetInst().Send(P.Id.CtsUnionSkillInfo, msg);
        }

        /// <summary>
        /// Sends a level-up request for the shown skill; the reply arrives in OnUnionSkillLevelup.
        /// The tutorial step is attempted whether or not the request later succeeds.
        /// </summary>
        public void OnGradeBtnClicked(GameObject go)
        {
            var msg = SocialUtils.CreateMsg<CTS_UnionSkillLevelup_MSG>();
            msg.Id = data.id;
            SocialSession.GetInst().Send(P.Id.CtsUnionSkillLevelup, msg);
            TutorialUtil.TryNext<TutorialOnceGuildCreate>(2);
        }
        public void OnGetBtnClicked(GameObject go)
        {
            // The local check uses the shown skill's cooldown, while the button's gray state uses
            // selfData.
            if (data.IsCd)
            {
                SimpleTipPanel.Show(PackagedErrorCode.UNION_SKILL_CD_ERROR_toString());
                return;
            }
            var msg = SocialUtils.CreateMsg<CTS_UnionSkillReceive_MSG>();
            msg.Id = data.id;
            SocialSession.GetInst().Send(P.Id.CtsUnionSkillReceive, msg);
        }

        // response
        // UnionSkillInfo 1258
        private void OnUnionSkillInfo(KeyValues<string, object> kv)
        {

            // Network replies carry the message object under the "msg" key.
            var msg = kv["msg"] as STC_UnionSkillInfo_MSG;


            switch (msg.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    // Currency is stored before Refresh reads it. The reply must contain at least
                    // one skill, because the first one becomes the shown skill.
                    GuildManager.Instance.Currency = msg.Currency;
                    List<GuildSkillData> skillList = new List<GuildSkillData>();
                    foreach (var item in msg.Skills)
                    {
                        skillList.Add(new GuildSkillData(item));
                    }
                    GuildManager.Instance.GuildSkillList = skillList;
                    SetSkill(skillList[0]);
                    Refresh();

                    TutorialUtil.TryNext<TutorialOnceGuildJoin>(2);
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }

        private void InvokeSkillLevelUp()
        {
            if (onSkillLevelUp != null)
            {
                onSkillLevelUp();
            }
        }

        //UnionSkillLevelup 1262
        private void OnUnionSkillLevelup(KeyValues<string, object> kv)
        {
            var msg = kv["msg"] as STC_UnionSkillLevelup_MSG;
            switch (msg.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    // Logging uses the ids and cost from the reply, before UpdateSkill replaces
                    // data.
                    DoLog(msg.Skill.Id, msg.Skill.CostId, msg.Skill.CostNum);
                    UpdateSkill(msg.Skill);

                    ShowGradeEff();

                    Refresh();
                    break;
                case PackagedErrorCode.UNION_SKILL_UP_RIGHT_ERROR:
                    // A rights error opens the tip panel with the still-current skill, whose mid
                    // button then enters the game.
                    GuildSkillTipPanel.Tip(GuildSkillTipPanel.ESkillTipType.GradeErr, data);
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }

        private void DoLog(int skillId, int costId, long costNum)
        {
            GuildLogUtil.LogSkillup(skillId);
            GuildLogUtil.LogUseCurrency(costId, costNum);
        }

        // 1263
        private void OnUnionBroSkillLevelup(KeyValues<string, object> kv)
        {
            var msg = kv["msg"] as STC_Union_Bro_Skill_Levelup_MSG;
            // Applies the pushed skill the same way as a successful own level-up, but without
            // logging or the effect.
            UpdateSkill(msg.Skill);
        }

        // 1268
        private void OnUnionBroCurrency(KeyValues<string, object> kv)
        {
            var msg = kv["msg"] as STC_Union_Bro_Currency_MSG;
            // The balance is always stored, but the redraw happens only once data exists, because
            // Refresh dereferences it.
            long currency = GuildManager.Instance.Currency = msg.Currency;
            if (inited)
            {
                Refresh();
            }
        }

        // UnionSkillReceive 1260
        private void OnUnionSkillReceive(KeyValues<string, object> kv)
        {
            var msg = kv["msg"] as STC_UnionSkillReceive_MSG;


            switch (msg.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    // This local shadows the field. The received skill goes to GuildManager as an
                    // own skill, while the tip below shows this.data, the guild skill on display.
                    GuildSkillData data = new GuildSkillData(msg.Skill);

                    GuildManager.Instance.AddSelfSkill(data);

                    // The tip is skipped when the tutorial step reports that it has taken over.
                    bool bFinished = TutorialUtil.TryNext<TutorialOnceGuildJoin>(4);
                    if (!bFinished)
                    {
                        GuildSkillTipPanel.Tip(GuildSkillTipPanel.ESkillTipType.ReceiveSKill, this.data);
                    }
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }

        private void SetSkill(GuildSkillData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Replaces the stored guild skill in GuildManager and the displayed one, then redraws.
        /// </summary>
        private void UpdateSkill(USkill skill)
        {
            GuildSkillData _data = new GuildSkillData(skill);
            GuildManager.Instance.UpdateGuildSkill(_data);

            SetSkill(_data);
            Refresh();
        }

        private void ShowGradeEff()
        {
            goGradeEff.SetActive(true);

            // The grade effect is hidden again when the timed task fires.
            TaskManager.Instance.CreateTimeTask(1, (bool b) =>
            {
                goGradeEff.SetActive(false);
            });
        }
    }


    /// <summary>
    /// Popup whose text and mid button depend on the tip type passed to RefreshPanel.
    /// </summary>
    public class GuildSkillTipPanel : BaseUIPanel
    {
        /// <summary>
        /// Invoked once on close and then cleared, so callbacks added through Tip fire only for
        /// that showing.
        /// </summary>
        public Action onCloseEvent;
        // content part
        private Text txtTip1;
        private Text txtTip2;

        // bottom part
        private Image btnClose;
        private Image btnMid;
        private Image imgMid;

        GameObject goGetEff;
        Image imgGetEff;

        GuildSkillData data;


        //right bottom ―― imageicon for tip part
        const string STR_CHUANGGUAN = "base_btn_txt_cg";
        const string STR_LINGQU = "base_btn_txt_lq";
        const string STR_JIARU = "base_btn_txt_jr_b";
        const string STR_QUSHOUJI = "base_btn_txt_qsj";

        const float time1 = 0.5F;
        const float time2 = 0.7F;
        const float time3 = 0.5F;
        static DG.Tweening.TweenCallback pq;

        /// <summary>
        /// Remembers the previous mode so RefreshPanel and OnMidBtnClicked can branch on it; Reset
        /// returns it to None.
        /// </summary>
        ESkillTipType skillTipType = ESkillTipType.None;

        protected override void OnInit()
        {
            InitLayout();

            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        protected void InitLayout()
        {
            txtTip1 = this.GetUIComponentByPath<Text>("tip1");
            txtTip2 = this.GetUIComponentByPath<Text>("tip2");

            btnClose = this.GetUIComponentByPath<Image>("closeBtn");
            btnMid = this.GetUIComponentByPath<Image>("midBtn");
            imgMid = this.GetUIComponentByPath<Image>("midBtn/Image");

            imgGetEff = this.GetUIComponentByPath<Image>("Get_FX/Image");
            goGetEff = this.GetGameObjectByPath("Get_FX");

            goGetEff.SetActive(false);
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(btnClose.gameObject, OnCloseBtnClicked);
            EventTriggerListener.BindClicked(btnMid.gameObject, OnMidBtnClicked);
        }

        /// <summary>
        /// If the team panel is the top dialog it is hidden first. The tip panel is then shown,
        /// filled and given the optional close callback.
        /// </summary>
        public static void Tip(ESkillTipType skillTipType, GuildSkillData data, Action callback = null)
        {
            var manager = StageManager.getInstance().CurrentStage.UIManager;

            short topUIID = manager.GetTopDialogID();
            if (topUIID == (short)UIConst.StagePanelId.TeamPanel)
            {
                manager.HideUI((short)UIConst.StagePanelId.TeamPanel, UICollection.EUIParentType.UICanvas);
            }

            var panel = (GuildSkillTipPanel)manager.ShowUI((short)UIConst.StagePanelId.GuildSkillTipPanel, null, UICollection.EUIParentType.MainUI);

            panel.RefreshPanel(skillTipType, data);
            if (callback != null)
            {
                panel.onCloseEvent += callback;
            }
        }
        public void RefreshPanel(ESkillTipType skillTipType, GuildSkillData data)
        {
            switch (skillTipType)
            {
                case ESkillTipType.ReceiveSKill:
                    // A ReceiveSKill tip that arrives while this panel is still in
                    // HaveGuildToReceive mode enters the game directly instead of changing the
                    // text.
                    if (this.skillTipType == ESkillTipType.HaveGuildToReceive)
                    {
                        EnterGameUtil.EnterGame();
                    }
                    else
                    {
                        UITool.ChangeImage(imgMid, STR_CHUANGGUAN);
                        imgMid.SetNativeSize();
                        // Duration is divided by 60 to show seconds as minutes. The argument order
                        // differs from the HaveGuild format below.
                        txtTip1.text = string.Format(PackagedLanguage.GuildSkill_Get_1_toString(), data.name, data.duration / 60, data.des);
                        txtTip2.text = PackagedLanguage.GuildSkill_Get_2_toString();
                    }
                    break;
                case ESkillTipType.HaveGuildToReceive:
                    UITool.ChangeImage(imgMid, STR_LINGQU);
                    imgMid.SetNativeSize();
                    txtTip1.text = string.Format(PackagedLanguage.GuildSkill_HaveGuild_1_toString(), data.name, data.des, data.duration / 60);
                    txtTip2.text = PackagedLanguage.GuildSkill_HaveGuild_2_toString();
                    break;
                case ESkillTipType.NoGuildToJoinAndReceice:
                    UITool.ChangeImage(imgMid, STR_JIARU);
                    imgMid.SetNativeSize();
                    txtTip1.text = PackagedLanguage.GuildSkill_NoGuild_1_toString();
                    txtTip2.text = PackagedLanguage.GuildSkill_NoGuild_2_toString();
                    break;
                case ESkillTipType.GradeErr:
                    UITool.ChangeImage(imgMid, STR_QUSHOUJI);
                    imgMid.SetNativeSize();
                    txtTip1.text = PackagedLanguage.GuildSkill_Grade_ERR_toString();
                    txtTip2.text = string.Empty;
                    break;
            }

            // Mode and data are saved after the switch, so the check above still sees the previous
            // mode.
            this.skillTipType = skillTipType;
            this.data = data;
        }


        private void InvokeEvent()
        {
            if (onCloseEvent != null)
            {
                onCloseEvent();
                onCloseEvent = null;
            }
        }

        protected void OnCloseBtnClicked(GameObject go)
        {
            // State is cleared before hiding, so the next Tip starts from None.
            Reset();
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            InvokeEvent();
        }

        private void Reset()
        {
            data = null;
            skillTipType = ESkillTipType.None;
        }

        /// <summary>
        /// Sends the same receive request as GuildSkillPart's get button; the reply goes to
        /// whichever listener is registered for it.
        /// </summary>
        private void Receive()
        {
            var msg = SocialUtils.CreateMsg<CTS_UnionSkillReceive_MSG>();
            msg.Id = data.id;
            SocialSession.GetInst().Send(P.Id.CtsUnionSkillReceive, msg);
        }


        private void Join()
        {
            // The tip hides itself before opening the team panel at its join function.
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            mUIManager.ShowUI((short)UIConst.StagePanelId.TeamPanel, EGuildPanelFunctionIndex.Join, UICollection.EUIParentType.MainUI);
        }
        protected void OnMidBtnClicked(GameObject go)
        {
            switch (skillTipType)
            {
                case ESkillTipType.ReceiveSKill:
                    // ReceiveSKill plays the flying icon animation, which ends by entering the
                    // game.
                    ShowGetEff(data.icon);
                    break;
                case ESkillTipType.GradeErr:
                    EnterGameUtil.EnterGame();
                    break;
                case ESkillTipType.HaveGuildToReceive:
                    Receive();
                    break;
                case ESkillTipType.NoGuildToJoinAndReceice:
                    Join();
                    break;
            }
        }

        /// <summary>
        /// The effect is moved under the panel root's parent so it stays visible after this panel
        /// is hidden. It then flies to the guild skill buff button on the main panel's home panel.
        /// </summary>
        private void ShowGetEff(string icon)
        {
            UITool.ChangeImage(imgGetEff, icon);
            goGetEff.SetActive(true);

            goGetEff.transform.localPosition = Vector3.zero;
            goGetEff.transform.localScale = Vector3.one;
            goGetEff.transform.parent = mRoot.transform.parent;

            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            Transform trans = ((MainPanel)mUIManager.GetUIPanel((short)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas)).homePanel.guildSkillBuffBtn.gameObject.transform;
            Vector3 pos = trans.position;

            // Timeline: grow to 1.5 over 0.5s, punch-rotate for time2 (0.7s) until 1.2s, then
            // shrink to zero and move to the button together over 0.5s. The game is entered at
            // 1.7s.
            var sequence = DG.Tweening.DOTween.Sequence();
            sequence.Append(goGetEff.transform.DOScale(1.5f, 0.5f).SetEase(DG.Tweening.Ease.OutBack));
            sequence.Append(goGetEff.transform.DOPunchRotation(Vector3.one * 10, time2, 10, 1));
            sequence.Insert(1.2f, goGetEff.transform.DOScale(0f, 0.5f).SetEase(DG.Tweening.Ease.InBack));
            sequence.Insert(1.2f, goGetEff.transform.DOMove(pos, 0.5f).SetEase(DG.Tweening.Ease.InBack));
            sequence.OnComplete(() =>
            {
                EnterGameUtil.EnterGame();
            });
        }

        public enum ESkillTipType
        {
            None,
            ReceiveSKill,
            HaveGuildToReceive,
            NoGuildToJoinAndReceice,
            GradeErr
        }

    }

  
}
