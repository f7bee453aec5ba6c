/*
 * Animates and updates the on-screen entity of a path cat item. OnBind records the render size,
 * joins the update list and sets the ITEM3 layer, after which each Update forwards to the bound
 * item when it is a PathCatItem. Squash adds one squash-and-stretch step to a DOTween sequence: a
 * scale tween joined with a vertical move. The fall and rescue bounces chain three such steps into
 * m_Fall and m_Seq, which OnRemove kills before leaving the update list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace IxroLia
{
    public class PathCatItemEntity : BaseItemEntity
    {

        public PathCatItemEntity() { }

        public override void OnBind()
        {
            renderSize = (render as UnityEngine.UI.Graphic).rectTransform.sizeDelta;
            AddToUpdateList();
            SetLayer(GameLayer.ITEM3);
        }

        public override void OnRemove()
        {
            // Kill(false) stops the tweens without firing their completion callbacks, so the reset
            // queued by SquashItemAfterFall does not run after removal.
            if (m_Fall != null) { m_Fall.Kill(false); m_Fall = null; }
            if (m_Seq != null) { m_Seq.Kill(false); m_Seq = null; }
            RemoveFromUpdateList();
            base.OnRemove();
        }

        private DG.Tweening.Sequence m_Fall;
        /// <summary>
        /// The x scale is 1/yScale, so the shape keeps its area. The move target is read from
        /// localPosition when the step is added, not when it plays, so every step in one sequence
        /// is offset from the starting height.
        /// </summary>
        public void Squash(DG.Tweening.Sequence seq, Transform rt, float yScale, float time, float jumpEffect, Ease e = Ease.Linear)
        {
            seq.Append(rt.DOScale(new Vector3(1 / yScale, yScale), time).SetEase(e));
            float jump = 1f * (yScale - 1f) / 2f;
            jump += jumpEffect;
            // For yScale 0.9 and jumpEffect -0.05: jump = (0.9 - 1) / 2 - 0.05 = -0.1. A yScale of
            // 1.0 with no effect gives 0 and returns to the start height.
            seq.Join(rt.DOLocalMoveY(rt.localPosition.y + jump, time).SetEase(e));
        }

        private DG.Tweening.Sequence m_Seq;
        public void SquashItemForRescue()
        {
            // Pausing the fall bounce keeps it from fighting this bounce over the same container
            // transform.
            if (m_Fall != null) m_Fall.Pause();
            m_Seq = DOTween.Sequence();
            Squash(m_Seq, container, 0.8f, 0.10f, 0, Ease.OutQuad);
            Squash(m_Seq, container, 1.1f, 0.08f, 0, Ease.InQuad);
            Squash(m_Seq, container, 1.0f, 0.03f, 0, Ease.OutQuad);
        }
        
        private DG.Tweening.Sequence m_MoveSeq;
        /// <summary>
        /// Moves the whole entity transform, not the container, to the cell entity's local position
        /// in 0.25 seconds and then calls the callback.
        /// </summary>
        public void MoveToCell(Cell cell, TweenCallback tweenCallback)
        {
            CellEntity targetCellEntity = LevelEntityManager.Instance.GetCellEntity(cell);
            transform.DOLocalMove(targetCellEntity.transform.localPosition, 0.25f).OnComplete(tweenCallback);
        }
        private void UpdateSortingOrderAfterFall() { }

        public void SquashItemAfterFall()
        {
            // Stops any tweens still running on the container before the new bounce starts.
            container.DOKill(false);
            GameTools.Init(container);
            m_Fall = DOTween.Sequence();
            Squash(m_Fall, container, 0.9f, 0.08f, -0.05f, Ease.OutQuad);   //squish
            Squash(m_Fall, container, 1.03f, 0.08f, 0.03f, Ease.InOutQuad);        //stretch
            Squash(m_Fall, container, 1.0f, 0.08f, 0, Ease.OutQuad);
            // GameTools.Init runs on the container again once the three steps finish.
            m_Fall.OnComplete(() => { GameTools.Init(container); });
        }
        private void UpdateSortingForRescue() { }

        /// <summary>
        /// The null and type checks mean that an entity bound to another item kind, or to none,
        /// does nothing per frame.
        /// </summary>
        public override void Update()
        {
            if(item != null)
            {
                PathCatItem pathCatItem = item as PathCatItem;
                if(pathCatItem != null)
                {
                    pathCatItem.Update();
                }
            }
        }
    }
}
