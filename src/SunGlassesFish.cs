/*
 * Displays a SunglassesFishItem on the board. Init looks up the shadow and fish nodes once, OnBind
 * mirrors and offsets the fish by the item's direction, and Refresh plays the bubble animation and
 * sound when called with stage 1.
 */
using UnityEngine;
using UnityEngine.UI;
namespace IxroLia
{
    public class SunGlassesFish : ItemEntity
    {
        public static int anim_Idle = Animator.StringToHash("Idle");
        public static int anim_Bubble = Animator.StringToHash("Bubble");

        private Transform fishTrans;
        private Transform fish;
        private Animator fishAnim;
        public override void Init()
        {
            base.Init();

            // Lookups run only on the first Init, while shadow is still null; later calls reuse
            // the cached nodes.
            if (shadow == null)
            {
                shadow = container.Find("Shadow").GetComponent<Image>();
                renderSize = Vector2.one * 80;


                fish = container.Find("fish");
                fishTrans = fish.Find("FishComp");
                fishAnim = fishTrans.GetComponent<Animator>();

            }

        }

        public override void OnBind()
        {
            base.OnBind();
            var temp = item as SunglassesFishItem;
            // Direction 0 places the fish on the left at x -45 and flips it with a negative x
            // scale. Any other direction places it at x 45, unflipped.
            if (temp.direction == 0)
            {
                fish.localPosition = new Vector3(-45, -15, 0);
                fish.localScale = new Vector3(-0.8f, 0.8f, 1);
            }
            else
            {
                fish.localPosition = new Vector3(45, -15, 0);
                fish.localScale = new Vector3(0.8f, 0.8f, 1);
            }
            // Stage 0 does nothing, so binding never triggers the bubble.
            Refresh(0);
        }

    
        public void Refresh(int stage)
        {
            if (stage == 1)
            {
                fishAnim.SetTrigger(anim_Bubble);
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Star_SunGlassFistEntity, PlayMode.Single);
            }
        }
    }
}
