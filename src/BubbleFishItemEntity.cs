/*
 * The visual for the bubble fish. Init caches the child transforms once. OnBind mirrors the fish
 * according to the item's direction and shows idle. Refresh switches between idle, throw and sleep
 * by firing animator triggers and toggling face parts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BubbleFishItemEntity : ItemEntity
    {
        private static int animState = Animator.StringToHash("Base Layer.FishComp");
        public static int anim_Idle = Animator.StringToHash("Idle");
        public static int anim_Bubble = Animator.StringToHash("Bubble");

        private Transform fishTrans;
        private Transform fish;
        private Animator fishAnim;
        private GameObject eye;
        private GameObject eye2;
        private GameObject mouthOpen;
        private GameObject mouthClose;
        
        public BubbleFishItemEntity()
        {
            
        }
        
        public override void Init()
        {
            base.Init();
            
            // The shadow null check makes these child lookups happen only once per entity, even
            // when Init runs again.
            if (shadow == null)
            {
                shadow = container.Find("Shadow").GetComponent<Image>();
                renderSize = Vector2.one * 80;
                
                fish = container.Find("fish");
                fishTrans = fish.Find("FishComp");
                fishAnim = fishTrans.GetComponent<Animator>();
                eye = fishTrans.Find("Eye_02").gameObject;
                eye2 = fishTrans.Find("Eye_01").gameObject;

                mouthOpen = fishTrans.Find("Image7").gameObject;
                mouthClose = fishTrans.Find("Mouth_close").gameObject;
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            BubbleFishItem bubbleFishItem = item as BubbleFishItem;
            // Direction 0 places the fish on the left and flips it horizontally with a negative x
            // scale. Direction 1 places it on the right unflipped, both at 0.8 scale.
            if (bubbleFishItem.direction == 0)
            {
                fish.localPosition = new Vector3(-43, -5, 0);
                fish.localScale = new Vector3(-0.8f, 0.8f, 1);
            }
            else
            {
                fish.localPosition = new Vector3(43, -5, 0);
                fish.localScale = new Vector3(0.8f, 0.8f, 1);
            }

            Refresh(0);
        }

        /// <summary>
        /// Stage 0 is idle, 1 is throw and 2 is sleep, and any other value does nothing. Stage 2
        /// runs the animator 100 times faster and stage 1 resets the speed to 1, while stage 0
        /// leaves the speed as it is.
        /// </summary>
        public void Refresh(int stage)
        {
            if (stage == 0)
            {
                fishAnim.SetTrigger(anim_Idle);
                mouthOpen.SetActive(true);
                eye2.SetActive(false);
                eye.SetActive(false);
                mouthClose.SetActive(false);
            }
            else if (stage == 1)
            {
                fishAnim.speed = 1;
                fishAnim.SetTrigger(anim_Bubble);
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Star_BubbleFistEntity, PlayMode.Effect);
            }
            else if (stage == 2)
            {
                fishAnim.SetTrigger(anim_Idle);
                fishAnim.speed = 100;
                mouthOpen.SetActive(false);
                eye2.SetActive(true);
                eye.SetActive(true);
                mouthClose.SetActive(true);
            }
        }
    }
}
