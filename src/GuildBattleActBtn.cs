/*
 * Drives the guild battle entry button: it shows either a plain icon or the player's guild rank as
 * digit sprites, picks which popup and parameter a click opens, and plays a short effect when the
 * rank has improved. It reads its numbers from the shared GuildBattleActData and redraws whenever
 * the GuildBattleRankGet client event fires, which that data's load callback and the ranking
 * mediator both trigger. Guild leave and join replies from the social session either reset the
 * data or request it again. The handlers registered in OnInit are removed in Dispose, so the two
 * must run as a pair.
 */
using UnityEngine;
using PUnion;
using UnityEngine.UI;
namespace IxroLia
{
    public class GuildBattleActBtn : ActivityBtn
    {

        /// <summary>
        /// Refetched from ActivityManager before each rank redraw, data reload and click.
        /// </summary>
        private GuildBattleActData data;

        private Image numIcon;
        private Transform nums;
        private GameObject goEff;

        /// <summary>
        /// Sprite prefix handed to UITool.ChangeNum for the rank digits.
        /// </summary>
        private string numType = "txt_icon_0";
        private const float EFF_TIME = 0.8f;
        protected override void OnInit()
        {
            base.OnInit();


            numIcon = this.GetUIComponentByPath<Image>("AnimRoot/icon");
            nums = this.GetUIComponentByPath<Transform>("AnimRoot/count/nums");
            // Start in the no-rank state, with the icon shown and the digit group (the parent of
            // nums) hidden; SetRank later switches between the two.
            numIcon.gameObject.SetActive(true);
            nums.parent.gameObject.SetActive(false);
            goEff = GetGameObjectByPath("AnimRoot/Effect");
            goEff.SetActive(false);

            ActId = 13;
            showPanelId = 685;

            // OnBtnClicked sets the popup parameter before each click reaches the base handler.
            param = null;
            SocialSession.GetInst().RegisterListener((int)ProtocalMessageID.RETURN_LEAVE_GUILD_CONTENT, OnLeaveGuild);
            SocialSession.GetInst().RegisterListener((int)ProtocalMessageID.RETURN_JOIN_GUILD_CONTENT, OnJoinGuild);
            Singleton.Instance.AddClientHandler(UIEventDefine.GuildBattleRankGet, ShowLastRank);
            // Draws at once from whatever data is already cached, because the event may have fired
            // before this handler was added.
            ShowLastRank();
        }

        protected override bool CheckTimeSyned()
        {
            return true;
        }
        protected override bool CheckDataSyned()
        {
            return true;
        }
        protected override void OnShowBtn()
        {
            base.OnShowBtn();
        }
        /// <summary>
        /// While a rank rise is pending, this shows the previous rank so that DoOnRankChangeEffect
        /// can reveal the new one after its effect. For example, if a fetch moved the rank from 12
        /// to 7, laskRank is 12 and 12 stays on screen until the effect swaps in 7. With no data or
        /// zero stars, nothing is redrawn.
        /// </summary>
        private void ShowLastRank()
        {
            data = ActivityManager.Instance.GetData<GuildBattleActData>();
            if (data == null) return;
            if (data.starCount == 0) return;
            if (data.bRankChanged)
            {
                SetRank(data.laskRank);
            }
            else
            {
                SetRank(data.rank);
            }
        }

        /// <summary>
        /// Rank 0 means no rank, so the icon shows and the digits hide. Any other value, such as 7,
        /// hides the icon and writes "7" as digit sprites.
        /// </summary>
        private void SetRank(int rank)
        {
            UITool.SetGoActive(rank == 0, numIcon.gameObject);
            UITool.SetGoActive(rank != 0, nums.parent.gameObject);
            if (rank != 0)
            {
                UITool.ChangeNum(nums, rank.ToString(), numType);
            }
        }

        /// <summary>
        /// Shows the effect object for EFF_TIME seconds, then hides it, shows the current rank and
        /// calls onEffOver, which lets GuildBattleAnimation end its step.
        /// </summary>
        public void DoOnRankChangeEffect(System.Action onEffOver)
        {
            goEff.SetActive(true);
            TaskManager.Instance.CreateTimeTask(EFF_TIME, delegate (bool b)
            {
                goEff.SetActive(false);
                SetRank(data.rank);
                onEffOver();
            });
        }
        /// <summary>
        /// The reply lands in GuildBattleActData.OnUnionBattleCallback, which raises
        /// GuildBattleRankGet and so redraws this button.
        /// </summary>
        protected override void ReLoadData()
        {
            data = ActivityManager.Instance.GetData<GuildBattleActData>();
            if (data == null) return;
            MsgSender.Instance.Send(data.LoadData(), false);
        }


        /// <summary>
        /// Chooses the popup before the base click handler runs. With no guild, it sets panel 687
        /// with the prepare parameter. Inside a guild, it sets panel 685 with the tip parameter
        /// when stars are 0, and otherwise (including when there is no data) the prepare parameter.
        /// </summary>
        protected override void OnBtnClicked(GameObject go)
        {
            if (GuildManager.Instance.MyGuildData == null)
            {
                showPanelId = 687;
                param = GuildBattlePreparePanelType.GuildBattlePrepare;
            }
            else
            {
                data = ActivityManager.Instance.GetData<GuildBattleActData>();

                if (data != null && data.starCount == 0)
                {
                    param = GuildBattlePreparePanelType.GuildBattleTip;
                    showPanelId = 685;
                }
                else
                {
                    param = GuildBattlePreparePanelType.GuildBattlePrepare;
                    showPanelId = 685;
                }
            }
            base.OnBtnClicked(go);
        }

        /// <summary>
        /// When the leave succeeds, or the server reports that the guild no longer exists, this
        /// resets the rank fields in the data and shows the no-rank icon.
        /// </summary>
        private void OnLeaveGuild(KeyValues<string, object> kv)
        {
            STC_LeaveUnion_MSG msg = kv["msg"] as STC_LeaveUnion_MSG;
            switch (msg.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                case PackagedErrorCode.UNION_NOT_EXISTS:
                    {
                        data.OnLeaveGuild();
                        SetRank(0);
                        break;
                    }
            }
        }
        /// <summary>
        /// After a successful join, requests the activity data again, so the rank appears once the
        /// reply triggers GuildBattleRankGet.
        /// </summary>
        private void OnJoinGuild(KeyValues<string, object> kv)
        {
            STC_JoinUnion_MSG msg = kv["msg"] as STC_JoinUnion_MSG;
            switch (msg.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    {
                        MsgSender.Instance.Send(data.LoadData(), false);
                        break;
                    }
            }
        }
        /// <summary>
        /// Removes the three handlers added in OnInit before the base teardown runs.
        /// </summary>
        public override void Dispose()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.GuildBattleRankGet, ShowLastRank);
            SocialSession.GetInst().RemoveListener((int)ProtocalMessageID.RETURN_JOIN_GUILD_CONTENT, OnJoinGuild);
            SocialSession.GetInst().RemoveListener((int)ProtocalMessageID.RETURN_LEAVE_GUILD_CONTENT, OnLeaveGuild);
            base.Dispose();
        }
    }
}
