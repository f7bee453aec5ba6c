/*
 * Base view for a board item: a pooled game object that is bound to an Item and shown or animated
 * through its container. It is reset to the POOL layer when the item is removed. Most display,
 * effect, hint and clip methods here are empty hooks for subclasses; this base itself only toggles
 * the two shadow images, resets transforms, pops the container in and switches layers. BindItem
 * and OnRemove form the bind and unbind pair around each use of a pooled entity.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class ItemEntity : GameEntity
    {
        /// <summary>
        /// The bound item; set by BindItem and cleared to null by OnRemove.
        /// </summary>
        public Item item;
        
        /// <summary>
        /// Optional shadow images; nothing in this base assigns them, so the shadow show and hide
        /// methods do nothing unless a subclass sets them.
        /// </summary>
        protected Image shadow;
        protected Image shadow2;

        /// <summary>
        /// Default 80 by 80 size that GetSize returns unless a subclass overrides it.
        /// </summary>
        protected Vector2 renderSize = new Vector2(80, 80);

        public ItemEntity() { }

        /// <summary>
        /// Order of calls: the entity's own OnBind hook runs before the item's OnEntityBind, so
        /// view setup in a subclass happens before the item reacts to the binding.
        /// </summary>
        public void BindItem(Item _item)
        {
            item = _item;
            _stored = false;
            OnBind();
            _item.OnEntityBind();
        }

        public virtual void OnRemove()
        {
            item = null;
            _stored = false;
            // Only the visual reset depends on the game object existing; the item and the stored
            // flag are cleared either way.
            if (gameObject != null)
            {
                gameObject.SetActive(false);
                HidenShadow();
                HidenExShadow();
  
                // Moving to the POOL layer, then restoring transforms and re-showing the
                // container, leaves a reused entity in the same state whatever a previous use left
                // hidden or scaled.
                SetLayer(GameLayer.POOL);
                ResetTrans();
                ShowContainer();
            }
        }

        public virtual void SetColor(Color color)
        {

        }

        #region 资源变换相关

        public void ResetTrans()
        {
            // Only scale and rotation of the root are reset; its position is left as it is, while
            // the container also gets its initial position back.
            transform.transform.localScale     = Vector3.one;
            transform.transform.localEulerAngles    = Vector3.zero;
            ResetContainer();
        }
        public void ShowContainer()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
            }
        }

        #region 生成销毁
        
        /// <summary>
        /// New entities start on the POOL layer, and only Init moves them to the ITEM layer.
        /// </summary>
        public override void OnCreate()
        {
            SetLayer(GameLayer.POOL);
        }

        /// <summary>
        /// Puts the container back to its recorded initial position and scale with zero rotation,
        /// undoing the pop-in scaling and any animation offsets.
        /// </summary>
        public virtual void ResetContainer()
        {
            if (container != null)
            {
                container.localPosition = initPos;
                container.localScale = initScale;
                container.localEulerAngles = Vector3.zero;
            }
        }

        #endregion

        #endregion

        #region 动画部分
        
        public virtual void OnBind()
        {
            
        }

        public virtual void OnMoveToSpecial()
        {
            
        }

        public virtual void OnExplodeEffect(Direction direction)
        {

        }

        public virtual void Init()
        {
            // Subclasses that override Init call this base first so the entity is on the ITEM
            // layer before they look up their child objects.
            SetLayer(GameLayer.ITEM);
        }



        public virtual void ApplyHint(ItemType itemType)
        {

        }

        public virtual void ApplyEffectType(MatchType matchType)
        {

        }

        public virtual void StartAnimations()
        {

        }

        #endregion


        #region 显示部分


        public virtual void HidenRender()
        {

        }

        public virtual void ShowRender()
        {

        }

        public virtual void ShowRectShadow()
        {

        }

        public virtual void HidenRectShadow()
        {

        }

        public bool IsInner { get; set; }


        public virtual GameObject GetRectShadow()
        {
            return null;
        }

        public virtual Sprite GetSprite()
        {
            return null;
        }

        /// <summary>
        /// Returns the fixed renderSize unless overridden; the base render and sprite getters
        /// return null.
        /// </summary>
        public virtual Vector2 GetSize()
        {
            return renderSize;
        }

        public virtual void ShowShadow()
        {
            if(shadow != null)
            {
                shadow.gameObject.SetActive(true);
            }
        }

        public virtual void HidenShadow()
        {
            if (shadow != null)
            {
                shadow.gameObject.SetActive(false);
            }
        }

        public virtual void ShowExShadow()
        {
            if (shadow2 != null)
            {
                shadow2.gameObject.SetActive(true);
            }
        }

        public virtual void HidenExShadow()
        {
            if (shadow2 != null)
            {
                shadow2.gameObject.SetActive(false);
            }
        }
        #endregion

        public virtual void HidenContainer()
        {
            if (container != null)
            {
                container.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Pops the container in: it is shown at 30% scale and tweened to full scale over 0.35
        /// seconds.
        /// </summary>
        public virtual void ShowInCell()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
                container.localScale = Vector3.one * 0.3f;
                container.DOScale(1, 0.35f);
            }
        }

        /// <summary>
        /// In this base it behaves exactly like ShowInCell, with the same 0.3 start scale and 0.35
        /// second tween.
        /// </summary>
        public virtual void ShowQuick()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
                container.localScale = Vector3.one * 0.3f;
                container.DOScale(1, 0.35f);
            }
        }

        public virtual Image GetRender()
        {
            return null;
        }

        public virtual void SetClip(int clipType, float clipValue)
        {

        }

        public virtual void ResetClip()
        {

        }
    }
}
