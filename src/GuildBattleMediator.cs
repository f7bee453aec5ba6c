/*
 * Fetches the two guild battle rankings for GuildBattlePanel and decides how the panel redraws
 * them. Each Load method sends a request, and its callback refills the matching list in the shared
 * GuildBattleActData and stores the player's own row. The callback then either rebuilds the
 * panel's scroll view or only refreshes the rows already shown. A pending guild leave, seen
 * through bQuitGuild, forces both lists to rebuild.
 */
using UnityEngine;
using PUnion;

namespace IxroLia
{
    public class GuildBattleMediator
    {
        public GuildBattlePanel panel;
        public GuildBattleActData actData;
        /// <summary>
        /// These flags are set from a pending guild leave. Each one stays true until its own list
        /// next rebuilds, because TakeQuitGuild clears bQuitGuild on whichever reply arrives first.
        /// </summary>
        private bool wNeedRebuild;
        private bool uNeedRebuild;
        /// <summary>
        /// Member count used at the last rebuild; a different count forces a rebuild, because the
        /// loop tool was set up for the old length.
        /// </summary>
        private int uBuiltCount;

        private void TakeQuitGuild()
        {
            if (!actData.bQuitGuild) return;
            wNeedRebuild = true;
            uNeedRebuild = true;
            actData.bQuitGuild = false;
        }

        public GuildBattleMediator(GuildBattlePanel p, GuildBattleActData data)
        {
            panel = p;
            actData = data;
        }

        public void LoadWData()
        {
            UnionBattleWRankRequest request = new UnionBattleWRankRequest(OnUnionBattleWRankCallback);

            CTS_UnionBattleWRank_MSG msg = request.baseMessage.MessageData as CTS_UnionBattleWRank_MSG;
            msg.NotNull = 1;
            SingletonBase<NetSender>.Instance.Send(request);
        }

        private void OnUnionBattleWRankCallback(STC_UnionBattleWRank_MSG msg, BackReason reason)
        {
            // Transport failures are dropped silently, while server error codes show a tip; in
            // both cases the current lists stay as they are.
            if (reason != BackReason.OnSuccess) return;
            if (msg.ErrorCode != PackagedErrorCode.SUCCESS)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            actData.worldRankList.Clear();
            foreach (UBWRank data in msg.Ranks)
            {
                actData.worldRankList.Add(new GuildBattleWorldData(data));
            }
            actData.myGuildData = new GuildBattleWorldData(msg.MyRank);
			// Also pushes the guild rank to the entry button through GuildBattleRankGet.
			actData.rank = msg.MyRank.Rank;
			Singleton.Instance.TriggerHandler(UIEventDefine.GuildBattleRankGet);

			// The leave flag must be consumed before choosing between a rebuild and a refresh.
			TakeQuitGuild();
			// Rebuilds on the first load or after a leave; otherwise it keeps the layout and
			// scroll position and only rebinds rows.
			if (!panel.bWInited || wNeedRebuild)
            {
                panel.InitWSR();
                panel.bWInited = true;
                wNeedRebuild = false;
            }
            else
            {
                panel.RefreshWSR();
            }
        }

        public void LoadUData()
        {
            UnionBattleURankRequest request = new UnionBattleURankRequest(OnUnionBattleURankCallback);
            CTS_UnionBattleURank_MSG msg = request.baseMessage.MessageData as CTS_UnionBattleURank_MSG;
            msg.NotNull = 1;
            SingletonBase<NetSender>.Instance.Send(request);
        }
        private void OnUnionBattleURankCallback(STC_UnionBattleURank_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess) return;
            if (msg.ErrorCode != PackagedErrorCode.SUCCESS)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            actData.selfRankList.Clear();
            foreach (UBURank data in msg.Ranks)
            {
                actData.selfRankList.Add(new GuildBattleSelfData(data));
            }
            actData.myData = new GuildBattleSelfData(msg.MyRank);
            actData.starCount = msg.MyRank.Star;
            TakeQuitGuild();
            // For example, if the list was built with 20 members, a reply with 21 rebuilds it,
            // while a reply with 20 again only refreshes the rows shown.
            if (!panel.bUInited || uNeedRebuild || actData.selfRankList.Count != uBuiltCount)
            {
                panel.InitUSR();
                panel.bUInited = true;
                uNeedRebuild = false;
                uBuiltCount = actData.selfRankList.Count;
            }
            else
            {
                panel.RefreshUSR();
            }
        }
    }
}
