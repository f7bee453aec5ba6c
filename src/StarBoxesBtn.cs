/*
 * Main-screen button for the star boxes activity. On init it sets its activity id, its panel and a
 * true param. Its animation runs only while the boxes data reports a reward. A click records the
 * cooldown view, opens the panel under the main UI, and logs the operation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	public class StarBoxesBtn : ActivityBtn
	{
		public StarBoxesBtn() : base()
		{

		}

		protected override void OnInit()
		{
			base.OnInit();
			ActId = 9;
			showPanelId = 670;
			param = true;
		}

		protected override void OnShowBtn()
		{
			// Looked up on every show, so the animation follows the reward state at that moment.
			StarBoxesData actData = ActData.Get<StarBoxesData>();
			if (actData.HasReward)
				anim.enabled = true;
			else
				anim.enabled = false;
		}

		protected override void OnShowEff()
		{
			recEff.gameObject.SetActive(true);
			anim.enabled = true;
		}

		protected override void OnHideEff()
		{
			recEff.gameObject.SetActive(false);
			anim.enabled = false;
		}

		protected override void OnBtnClicked(GameObject go)
		{
		    // BeforeBtnClicked runs before the cooldown click is recorded and the panel opens.
		    BeforeBtnClicked();
		    ActivityManager.Instance.Click2ShowCd(ActId);
		    LogicHandler.mUIManager.ShowUI(showPanelId, param, UICollection.EUIParentType.MainUI);
		    SDKLogUtil.getInstance().LogUserOperate("button", 2, string.Format("{0}", 1));
        }
	}
}
