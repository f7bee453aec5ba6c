/*
 * Item entity that shows its render when bound and lets callers swap the goal sprite or image and
 * set the render's size.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class CollectItemEntity : BaseItemEntity
    {
        public CollectItemEntity() : base()
        {

        }

        public override void Init()
        {
            base.Init();
        }
        public override void OnBind()
        {
            base.OnBind();
            ShowRender();

            // ITEMUP is set on both bind and remove, so the entity keeps this layer through either
            // step.
            SetLayer(GameLayer.ITEMUP);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            SetLayer(GameLayer.ITEMUP);
        }

        public void SetGoalSprite(Sprite sprite)
        {
            render.sprite = sprite;
        }

        public void SetGoalImg(string png)
        {
            UITool.ChangeImage(render, png);
        }

        public void SetSize(Vector2 v)
        {
            render.rectTransform.sizeDelta = v;
        }
    }
}
