/*
 * Main-screen button for the star activity. On init it binds its animator and particle system by
 * child path and fetches the shared StarActData. Each time the button is shown, it picks the panel
 * to open according to whether the player has joined.
 */
using UnityEngine;
using Google.Protobuf.Collections;

namespace IxroLia
{
	public class StarActBtn : ActivityBtn
	{
		const int MAX_RANK_COUNT = 2;
		public ParticleSystem starParticle;

		StarActData actData;

		public StarActBtn() : base()
		{
		}

		protected override void OnInit()
		{
			base.OnInit();
			ActId = 1;
			showPanelId = 614;
			param = null;
			anim = GetUIComponentByPath<Animator>("AnimRoot/starM");
			starParticle = GetUIComponentByPath<ParticleSystem>("star/StarView_FX/Particle System");

			// ShowBtn reads actData, so OnInit must run before the button is shown.
			actData = ActData.Get<StarActData>();
		}

		public void SetTriggerByName(string state)
		{
			anim.SetTrigger(state);
		}

		public override void ShowBtn(bool value)
		{
			// The panel is chosen only when showing; hiding leaves showPanelId as it was.
			if (value)
			{
				if (actData.IsJoin())
				{
					showPanelId = 609;
				}
				else
				{
					showPanelId = 614;
				}
			}

			// When the active state already matches, SetActive is skipped.
			if (value == gameObject.activeSelf)
				return;

			gameObject.SetActive(value);
		}

		protected override void OnShowEff()
		{
			anim.gameObject.SetActive(true);
		}

		protected override void OnHideEff()
		{
			anim.gameObject.SetActive(false);
		}

		public void EnableAnim(bool value)
		{
			anim.gameObject.SetActive(value);
		}

		public void SetRank(int rank)
		{
		}
	}
}
