/*
 * Balloon board item that reacts to any neighbouring match, casts a shadow and supports quick
 * showing. Exploding plays one of three sounds picked at random, and its start animation shows the
 * BALLON effect for 1. UpEffect binds a BallonDrop listener to this item and ends it at once.
 */
using UnityEngine;


#pragma warning disable 0168
namespace IxroLia
{
    public class BallonItem : Item
	{
		public static SoundType[] audioClips = new SoundType[] {SoundType.Game_Balloon_Explode01,SoundType.Game_Balloon_Explode02,SoundType.Game_Balloon_Explode03 };

	
		public override bool CanEffectByNeighber(MatchType sourceType)
		{
			return true;
		}
		public override bool CanCastShadow()
		{
			return true;
		}
		public override void UpEffect()
		{
			var anim = AnimationManager.Instance.GetListener(ListenerType.BallonDrop);
			AnimationManager.Instance.AddListener(anim);
			anim.ownerId = id;
			anim.OnAnimEnd(0f);
		}

        public override void PlayExSound()
        {
	        // Random.Range with ints excludes the upper bound, so the index is 0, 1 or 2.
	        SoundManager.Instance.PlayAudioAccos(audioClips[Random.Range(0, audioClips.Length)]);
        }
        protected override void ShowExStartAnimation()
        {
            EffectEntity e = EffectManager.Instance.ShowEffect(GameEffectType.BALLON, curCell);
            e.PlayInTime(1f);
        }

		protected override ListenerType GetListenerType()
		{
		    return ListenerType.BallonDrop;
		}
        public override bool hasQuickShow()
        {
            return true;
        }
    }
}
