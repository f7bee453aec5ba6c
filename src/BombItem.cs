/*
 * Bomb explosion for the match board, run as a coroutine: it clears the 3x3 block around the bomb
 * and animates items in the 5x5 block. The order is an optional shake when isTouchFire is set,
 * then sound, delay, hiding the bomb, particles, clearing and scoring each cell in the 3x3 block,
 * triggering chained items, explosion animations for the 5x5 block, and finally re-allowing falls
 * and destroying the bomb. Both cell lists and checkBombItems are instance fields, refilled at the
 * start of each explosion. A bomb caught in the blast gets a 0.1 s delay written into its
 * _explodeDelay, which staggers chained explosions.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class BombItem : SpecialItem
    {
        /// <summary>
        /// Items hit by this blast that implement ICheckBombItem; they are notified during clearing
        /// and asked to explode afterwards.
        /// </summary>
        protected List<ICheckBombItem> checkBombItems = new List<ICheckBombItem>();
        protected List<Cell> neighborlist = new List<Cell>();
        protected List<Cell> effectList = new List<Cell>();
        /// <summary>
        /// Extra wait before this bomb's particles. It is 0 unless another bomb's blast sets it.
        /// </summary>
        private float _explodeDelay = 0f;
        public BombItem() : base()
        {
        }

        protected override void Init(ItemData data)
        {
            base.Init(data);
        }

        protected override void BeforeDestory()
        {
            base.BeforeDestory();
        }

        /// <summary>
        /// 炸弹自毁
        /// 
        /// * 炸弹自毁后，炸弹的主体可能会落到下面的格子，因此需要先收集会被炸掉的格子
        /// </summary>
        /// <returns>The explode.</returns>
        protected override IEnumerator ExplodeCells()
        {
            // Empties the chain list left over from any earlier explosion before new items are
            // collected.
            this.InitBomb();

            var entity = LevelEntityManager.Instance.GetItemEntity(this) as BombItemEntity;

            //收集所有会被此炸弹消除的格子
            GetNeighbors(1, neighborlist);
            // The 5x5 list overlaps the 3x3 one but is used only for explosion animations, never
            // for clearing.
            GetNeighbors(2, effectList);
            // Every wait and tween below is multiplied by this factor, so game speed stretches or
            // shortens the whole explosion.
            var timeScale = GameSpeedManager.Instance.TimeScale;
            //播放animator动画
            if (isTouchFire)
            {
                Sequence scaleSeq = DOTween.Sequence();
                // The Animator is switched off while the tweens drive the transform;
                // BombItemEntity.ShowRender turns it back on.
                var ani = entity.render.GetComponent<Animator>();
                ani.enabled = false;
                var trans = entity.render.transform;
                trans.localScale = Vector3.one;
                // Two wobbles of ±15 degrees with a squash to 0.93 and back, ending with a swell
                // to 1.1 before the blast.
                scaleSeq.Append(trans.DOLocalRotate(new Vector3(0, 0, 15), 0.035f * timeScale));
                scaleSeq.Join(trans.DOScale(0.93f, 0.035f * timeScale));
                scaleSeq.Append(trans.DOLocalRotate(new Vector3(0, 0, -15), 0.070f * timeScale));
                scaleSeq.Append(trans.DOLocalRotate(new Vector3(0, 0, 0), 0.035f * timeScale));
                scaleSeq.Append(trans.DOLocalRotate(new Vector3(0, 0, 15), 0.035f * timeScale));
                scaleSeq.Append(trans.DOLocalRotate(new Vector3(0, 0, -15), 0.070f * timeScale));
                scaleSeq.Append(trans.DOLocalRotate(new Vector3(0, 0, 0), 0.035f * timeScale));
                scaleSeq.Join(trans.DOScale(1, 0.035f * timeScale));
                scaleSeq.Append(trans.DOScale(1.1f, 0.035f * timeScale));
                yield return TaskManager.Instance.GetWaitForSecond(0.305f * timeScale);
            }

            //播放特效效果
            SoundManager.Instance.Play(SoundType.Game_Bomb_Explde);
            yield return TaskManager.Instance.GetWaitForSecond(_explodeDelay * timeScale);

            //仅隐藏炸弹，并不从棋盘销毁，因为在下面的代码中依然要访问节点上的炸弹
            entity.HidenRender();

            //显示炸弹该有的效果
            PlayExplodeParticle();
            yield return TaskManager.Instance.GetWaitForSecond(0.1f*timeScale);
            //真正处理每一个格子上的物品
            int score = 0;
            int count = neighborlist.Count;
            for (int i = 0; i < count; ++i)
            {
                var cell = neighborlist[i];//收集列表中的节点
                // Blocks falls into each cleared cell until the matching AcceptsFallInside at the
                // end, so nothing drops in while effects play.
                cell.RejectsFallInside();
                //检查节点上的物品是否应该被消除
                if (cell.HasItem)
                {
                    var item = cell.curItem;
                    // Another bomb in range gets a 0.1 s delay on its own explosion.
                    if (item.GetItemType() == ItemType.Bomb)
                    {
                        (item as BombItem)._explodeDelay = 0.1f;
                    }
                    //获得该物品的分数
                    var thisScore = 0;
                    thisScore = item.Score();//记录爆炸节点上的物品是否被消除
                    // Eliminated items score through GetScoreForSpecialItem; surviving items add
                    // their own score only when HasScore and CanGetScoreNow both hold.
                    if (ExplodeCell(cell))//返回值表示该物品是否被消除
                    {
                        score += GetScoreForSpecialItem(item, cell);
                    }
                    else if (item.HasScore() && item.CanGetScoreNow())
                    {
                        score += item.Score();
                    }
                    // Marking happens whether or not the item was eliminated, so a surviving chain
                    // item is still triggered afterwards.
                    MarkSpecialItem(item);
                }
            }

            //检查是否要触发其他的物品
            ExplodeMoreIfNeeded();
            //增加本物品的score
            ScoreManager.Instance.RaiseScore(this.Score() + score);

            // Animations are queued after scoring and chaining, so they reflect whatever items
            // remain in the 5x5 block.
            int eCount = effectList.Count;
            for (int i = 0; i < eCount; i++)
            {
                var cell = effectList[i];//收集列表中的节点
                if (CellTools.HasItem(cell))
                {
                    var item = cell.curItem;
                    // Fake items are skipped here because their clearing effect is handled
                    // elsewhere in one place.
                    if (item.IsFakeItem())//假物品的消除效果会统一处理
                    {
                        continue;
                    }

                    // A nonzero row offset always gives a vertical direction, even for diagonal
                    // cells. Example: offset (2, -1) gives Up with count 1; the bomb's own cell
                    // gives Right with count 0.
                    var offsetX = cell.X - this.cellRef.X;
                    var offsetY = cell.Y - this.cellRef.Y;
                    int offsetCount = 0;
                    Direction direction = Direction.None;
                    if (offsetY == 0)
                    {
                        direction = offsetX < 0 ? Direction.Left : Direction.Right;
                        offsetCount = Mathf.Abs(offsetX);
                    }
                    else
                    {
                        direction = offsetY < 0 ? Direction.Up : Direction.Down;
                        offsetCount = Mathf.Abs(offsetY);
                    }
                    AnimationManager.Instance.AppendExplodeAnimation(item, direction, offsetCount);
                }
            }

            //播放消除效果
            if (isTouchFire)
            {
                // The extra pause happens only on the touch-fire path; chained bombs continue
                // without it.
                yield return TaskManager.Instance.GetWaitForSecond(0.25f * timeScale);
            }

            //这种方法可以是物品下落
            for (int i = 0; i < count; ++i)
            {
                var cell = neighborlist[i];//收集列表中的节点
                cell.AcceptsFallInside();
            }

            // Runs only after falls are accepted again, so the bomb's removal comes after the
            // surrounding cells are released.
            Destory(false);
            yield break;
        }

        /// <summary>
        /// 爆炸其他物品
        /// </summary>
        protected void ExplodeMoreIfNeeded()
        {
            // Chained items are triggered only after every cell in this blast has been handled;
            // clearing the list keeps the next explosion from triggering them again.
            for (int i = 0; i < checkBombItems.Count; ++i)
            {
                checkBombItems[i].TryBombExplode();
            }
            checkBombItems.Clear();
        }

        /// <summary>
        /// 将item保存
        /// </summary>
        /// <param name="item">Item.</param>
        protected void MarkSpecialItem(Item item)
        {
            // OnBombExplode is called at once for each hit item, while TryBombExplode waits for
            // ExplodeMoreIfNeeded.
            if (item is ICheckBombItem)
            {
                var bombitem = item as ICheckBombItem;
                bombitem.OnBombExplode();
                checkBombItems.Add(bombitem);
            }
        }

        /// <summary>
        /// 消除的数量级，在CellMatrix类中也有类似的使用
        /// </summary>
        /// <param name="size">Size.</param>
        /// <param name="list">List.</param>
        protected void GetNeighbors(int size, List<Cell> list)
        {
            // Builds a square of side 2 * size + 1 centered on the bomb, including its own cell
            // and dropping positions off the board. Example: size 1 at row 0 and column 0 gives
            // only 4 cells.
            list.Clear();
            var level = LevelManager.Instance;
            var width = level.GetWdith();
            var height = level.GetFixedHeight();
            var cells = level.cells;
            var nearRow = curCell.X;
            // The column comes from the level's fixed Y, and the bounds are GetWdith for rows and
            // GetFixedHeight for columns.
            var nearCol = level.GetCellFixedY(curCell);
            for (int r = nearRow - size; r <= nearRow + size; ++r)
            {
                for (int c = nearCol - size; c <= nearCol + size; ++c)
                {
                    if (r >= 0 && r < width && c >= 0 && c < height)
                    {
                        list.Add(cells[r][c]);
                    }
                }
            }
        }
        public void InitBomb()
        {
            this.checkBombItems.Clear();
        }

        /// <summary>
        /// 播放爆炸粒子效果
        /// </summary>
        public virtual void PlayExplodeParticle()
        {
            // A bomb with no cell reference plays no particles.
            if (this.cellRef == null)
            {
                return;
            }
            var effect = EffectManager.Instance.ShowEffect(GameEffectType.BOMB, cellRef);
            // The effect's play time scales with game speed like the waits in ExplodeCells.
            effect.PlayInTime(0.5f * GameSpeedManager.Instance.TimeScale);
        }

        public override bool CanCastShadow()
        {
            return true;
        }
    }
}
