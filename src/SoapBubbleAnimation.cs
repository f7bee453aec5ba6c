/*
 * Flies a bubble from the owner's position to a target cell. SetTarget shows and reserves the
 * bubble on the cell and turns off the cell's animator. It then tweens the bubble to the cell's
 * position over a random 0.6–0.8 s with OutBack, and calls ShowForAnim when it lands.
 */
using UnityEngine;
using DG.Tweening;
namespace IxroLia
{
    public class SoapBubbleAnimation : BubbleAnimation
    {
        public override AnimType animType { get { return AnimType.SoapBubble; } }

        public void SetTarget(Cell targetCell)
        {
            CellEntity targetEntity = targetCell.cellEntity;
            targetEntity.ShowBubble();
            targetCell.ApplyReservedBubble(this);
            targetEntity.animator.enabled = false;

            Transform bubble = targetEntity.bubble;
            bubble.localPosition = _owner.localPosition;
            bubble.localScale = Vector3.one;
            Vector3 targetpos = LevelEntityManager.Instance.GetCellPos(targetCell);
            bubble.DOLocalMove(targetpos, Random.Range(0.6f, 0.8f)).SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    targetEntity.ShowForAnim(this);
                });
        }
    }
}
