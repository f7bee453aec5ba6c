/*
 * Drives the view of a double rocket. OnBind finds the vertical and horizontal animation objects
 * and their four head transforms, hides both objects and saves the heads' starting local
 * positions. Play hides the item's own render, shows both animations, moves the entity to the
 * effect layer and binds a rocket trail to each head for the given time. OnRemove puts the heads
 * back at the saved positions. For this to work, Init must create localPos and OnBind must fill it
 * before Play or OnRemove is called.
 */
using UnityEngine;

namespace IxroLia
{
    public class TwoRocketItemEntity : SpecialItemEntity
    {
        public TwoRocketItemEntity():base(){}


        private GameObject VAnimation;
        private GameObject HAnimation;

        public Transform HeadDown;
        public Transform HeadUp;
        public Transform HeadLeft;
        public Transform HeadRight;

        private Vector3[] localPos;

        public override void Init()
        {
            base.Init();
            // Slots are 0 left, 1 right, 2 up and 3 down, the order used by both OnBind and
            // OnRemove.
            localPos = new Vector3[4];
        }

        // 初始化特殊元素加载的地方
        public override void OnBind()
        {
            TwoRocketItem twoRocketItem = this.item as TwoRocketItem;
            // The container has to hold children named VAnimation and HAnimation, each with the
            // head children looked up below.
            VAnimation = container.Find("VAnimation").gameObject;
            HAnimation = container.Find("HAnimation").gameObject;
            HeadLeft = HAnimation.transform.Find("left");
            HeadRight = HAnimation.transform.Find("right");
            HeadUp = VAnimation.transform.Find("up");
            HeadDown = VAnimation.transform.Find("down");


            // 隐藏特效
            VAnimation.gameObject.SetActive(false);
            HAnimation.gameObject.SetActive(false);
            // 保存初始化的位置信息
            localPos[0] = HeadLeft.localPosition;
            localPos[1] = HeadRight.localPosition;
            localPos[2] = HeadUp.localPosition;
            localPos[3] = HeadDown.localPosition;

        }

        public void Play(float time)
        {
            HidenRender();
            VAnimation.SetActive(true);
            HAnimation.SetActive(true);
            SetLayer(GameLayer.EFFECT2);	//火箭
            EffectEntity eff1 = EffectManager.Instance.BindEffectTo (GameEffectType.ROCKET_TRAIL, HeadLeft);
            EffectEntity eff2 = EffectManager.Instance.BindEffectTo (GameEffectType.ROCKET_TRAIL, HeadRight);
            EffectEntity eff3 = EffectManager.Instance.BindEffectTo (GameEffectType.ROCKET_TRAIL, HeadUp);
            EffectEntity eff4 = EffectManager.Instance.BindEffectTo (GameEffectType.ROCKET_TRAIL, HeadDown);
            // All four trails run for the same duration.
            eff1.PlayInTime(time);
            eff2.PlayInTime(time);
            eff3.PlayInTime(time);
            eff4.PlayInTime(time);
        }

        public override void OnRemove()
        {
            // The heads are restored before base.OnRemove runs.
            HeadLeft.localPosition = localPos[0];
            HeadRight.localPosition = localPos[1];
            HeadUp.localPosition = localPos[2];
            HeadDown.localPosition = localPos[3];
            base.OnRemove();
        }
    }
}
