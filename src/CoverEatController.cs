/*
 * Coroutine that moves an item onto a cell and covers the item already there. The mover's own
 * inner item is left behind in its old cell, the mover takes over the target cell and its entity
 * tweens across. After 0.4 seconds and one more frame, the covered item becomes the mover's inner
 * item.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace IxroLia
{
    public class CoverEatController : IEatController
    {
        public CoverEatController()
        {

        }

        public IEnumerator Eat(Item item, Cell cell)
        {
            Item motToItem = cell.curItem;

            ItemEntity moveToItemEnity = LevelEntityManager.Instance.GetItemEntity(motToItem);
            // item must implement IMoveItem, because ShowTween is called on the result of this
            // cast.
            IMoveItem move = item as IMoveItem;
            Cell curCell = item.curCell;
            Item inner = item.ExtractSubItem();
            // The covered entity's sibling index is saved so that the mover's entity can take its
            // place in draw order after the tween.
            int index = moveToItemEnity.transform.GetSiblingIndex();
            curCell.SetItem(inner);
            // The old cell receives the extracted inner item, or nothing if the mover had none.
            if(inner != null)
            inner.SetCell(curCell);
            ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(item);
            Vector3 posOriginal = itemEntity.transform.localPosition;
            Vector3 posTarget = moveToItemEnity.transform.localPosition;
            motToItem.LevelCell();
            cell.SetItem(item);
            item.SetCell(cell);
            move.ShowTween(posOriginal, posTarget);
            if (moveToItemEnity is SolidColorItemEntity)
            {
                SolidColorItemEntity itemEn = moveToItemEnity as SolidColorItemEntity;
                itemEn.ResetHintByMonster();
            }
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Monster_Jump, PlayMode.Oneshot);
            yield return TaskManager.Instance.GetWaitForSecond(0.4f);
            itemEntity.transform.SetSiblingIndex(index);
            // Waits one more frame before nesting the covered item inside the mover.
            yield return null;
            item.SetInnerItem(motToItem);
        }
    }
}
