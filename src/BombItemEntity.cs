/*
 * Shows and hides the bomb's render together with its Bomb_FX child; OnBind looks the child up
 * once, then turns the render, its Animator and the effect back on and resets the scale to 1,
 * undoing the hide and shake from BombItem's explosion.
 */
using UnityEngine;

namespace IxroLia
{
    public class BombItemEntity : SpecialItemEntity
    {
        private GameObject fx;

        public BombItemEntity()
        {
        }

        public override void OnBind()
        {
            if (fx == null)
            {
                fx = container.Find("Bomb_FX").gameObject;
            }
            ShowRender();
            render.transform.localScale = Vector3.one;
        }

        public override void HidenRender()
        {
            base.HidenRender();
            fx.SetActive(false);
        }

        public override void ShowRender()
        {
            base.ShowRender();
            var ani = render.GetComponent<Animator>();
            ani.enabled = true;
            fx.SetActive(true);
        }
    }
}
