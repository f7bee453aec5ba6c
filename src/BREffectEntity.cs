/*
 * Shows a reward-scene Icon child while the effect plays and hides it 1.4 seconds of real time
 * after PlayInTime. PlayInTime activates the icon, joins the update list and stamps the start
 * time. Update polls that stamp. OnRecycle leaves the update list first if the timer is still
 * running, then recycles.
 */
using UnityEngine;

namespace IxroLia
{
    //奖励场景特效
    public class BREffectEntity : BaseEffectEntity
    {
        public GameObject icon;
        public bool isRotate = false;
        public float rotateTime = 0f;
        public override void Init()
        {
            base.Init();
            rotateTime = 0f;
            if (icon == null){
                // Falls back to the child named Icon only when no object was assigned.
                icon = transform.Find("Icon").gameObject;
            }
            isRotate = false;
        }

        public override void PlayInTime(float time)
        {
            icon.SetActive(true);
            base.PlayInTime(time);
            isRotate = true;
            AddToUpdateList();
            rotateTime = Time.realtimeSinceStartup;
        }
        public override void Update()
        {
            // realtimeSinceStartup ignores Time.timeScale, so the 1.4-second hold lasts the same
            // during slowed play.
            if (isRotate && Time.realtimeSinceStartup - rotateTime >= 1.4f){
                icon.SetActive(false);
                isRotate = false;
                RemoveFromUpdateList();
            }
        }

        public override void OnRecycle()
        {
            if (isRotate)
            {
                isRotate = false;
                RemoveFromUpdateList();
            }
            base.OnRecycle();
        }
    }
}
