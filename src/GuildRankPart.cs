/*
 * Shows the guild ranking in a recycled scroll view. OnInit wraps each prefab row under the
 * content node as a GuildRankRecord and gives them to a LoopScrollTool. The loop tool calls
 * OnWRefresh with a row and a data index whenever it fills a row. GetRankData asks the server for
 * rankings, and the reply replaces GuildManager's rank cache, then either sets the loop tool up
 * again or only refreshes the rows. OnUpdate drives the loop tool each frame while the part is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class GuildRankPart : GameUIComponent
	{
		#region Sibling Comps
		ScrollRect wSR;
		RectTransform wContent;
		/// <summary>
		/// Row height and gap passed to the loop tool to place the rows.
		/// </summary>
		float prefabHeight = 110f;
		float spacing = 0f;
		bool bInited = false;
		/// <summary>
		/// Row count the loop tool was last set up with, compared against each new reply.
		/// </summary>
		int initedCount = 0;
		LoopScrollTool wLoopTool;
		LinkedList<IScrollRecord> wRecords;
		#endregion
		#region Temp
		#endregion

		#region Properties
		/// <summary>
		/// Sent as the request's Type; nothing here changes it from 1.
		/// </summary>
		int rankType = 1;	
		/// <summary>
		/// Read from GuildManager on each access, so rows always index the latest cached list.
		/// </summary>
		List<GuildRankData> data {
			get { return GuildManager.Instance.RankDataList; }
		}
		#endregion

		#region Framework
		protected override void OnInit()
		{
			base.OnInit ();
			wSR = GetUIComponentByPath<ScrollRect>("WScrollView");
			wContent = GetUIComponentByPath<RectTransform>("WScrollView/Viewport/Content");
			wRecords = new LinkedList<IScrollRecord>();
			// Only rows already placed under Content become recyclable records; none are created
			// here.
			for (int i = 0; i < wContent.childCount; i++)
			{
				var item = wContent.GetChild(i).gameObject;
				var rec = Make<GuildRankRecord>(item);
				wRecords.AddLast(rec);
			}
			wLoopTool = new LoopScrollTool();
			wLoopTool.onRefresh += OnWRefresh;

		}

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            // Scrolling work is skipped while the part is hidden.
            if (!gameObject.activeInHierarchy)
                return;

			wLoopTool.Update();
        }
		#endregion

		#region LScrollView
		public void OnWRefresh(IScrollRecord record, int index)
		{
			var rec = (record as GuildRankRecord);
			var dat = data[index];
			rec.Refresh(dat);
			rec.Index = index;
		}
		
		#endregion

		#region WScrollView
		public void GetRankData () {
            UnionRankRequest request=new UnionRankRequest(OnRankDataCallback);
            var msg=(PUnion.CTS_UnionRank_MSG)request.baseMessage.MessageData;
            msg.Type=rankType;
            SingletonBase<NetSender>.Instance.Send(request);
        }
        void OnRankDataCallback(PUnion.STC_UnionRank_MSG msg, BackReason reason)
        {
             // On failure, the previous cache and rows are left as they are.
             if (reason != BackReason.OnSuccess)
            {
                return;
            }
            var rankDataList=new List<GuildRankData>();
            foreach(var item in msg.List)
            {
                rankDataList.Add(new GuildRankData(item));
            }
			GuildManager.Instance.RankDataList = rankDataList;
			// An empty reply still replaces the cache with an empty list but leaves the view
			// untouched.
			if (rankDataList.Count > 0) {
				// The loop tool is set up again whenever the count changes; results with the same
				// count only refresh the rows.
				if (!bInited || initedCount != rankDataList.Count) {
					InitWSR ();
					bInited = true;
					initedCount = rankDataList.Count;
				} else {
					RefreshWSR ();
				}
			}
        }
		void InitWSR () {
			wLoopTool.Init(wRecords, data.Count, wContent, prefabHeight, spacing);
			// Starts the view at the first row.
			wLoopTool.SetShowRecordPart(0, true);
		}

		void RefreshWSR () {
			wLoopTool.OnlyRefreshRecords(true);
		}
		#endregion

		public void ResetScrollPos()
		{
			if (bInited)
			{
				// Clamps an overscroll past either end back into the 0 to 1 range, then jumps to
				// the first row. Nothing happens before the first successful setup.
				if (wSR.verticalNormalizedPosition < 0 || wSR.verticalNormalizedPosition > 1)
				{
					wSR.verticalNormalizedPosition = Mathf.Clamp(wSR.verticalNormalizedPosition, 0, 1);
				}
				wLoopTool.SetShowRecordPart(0, true);
			}
		}
	}
}
