/*
 * Runs the explosion of a double disc in rings around its cell. After the sound and
 * LevelTools.InitPoints, it shows a black overlay, fires the foot-moving event with 0, raises the
 * fall block and readies the red gift. It then waits two scaled seconds, hides the overlay and
 * fires the event with 1. Next it walks ten ring lists from LevelTools.GetRoundCells, waiting a
 * short scaled delay before each ring, exploding items and summing score. Finally it clears
 * LevelTools, raises the score, reopens the matched cells, lowers the fall block and destroys
 * itself, telling the red gift manager it finished only after a further wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class TwoDisItem : SpecialItem
    {
        public TwoDisItem() : base(){}

        protected int ComboMergeScores = 0;

        /// <summary>
        /// Per-ring delay before TimeScale: at a TimeScale of 1, ten rings take 1.1 seconds.
        /// </summary>
        private const float delaytime = 0.11f;



        private TwoDisBallItemEntity itemEntity;


        #region factory setup
        protected override void Init(ItemData data)
        {
            base.Init(data);
            // Merge scores restart at zero each time the item is initialised from data.
            ComboMergeScores = 0;
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
        }
        #endregion



        protected override void BeforeDestory()
        {
            // Clearing the cached entity means ExplodeCells looks it up again through
            // InitItenEnity.
            itemEntity = null;
            base.BeforeDestory();
        }


        private void InitItenEnity()
        {
            itemEntity = LevelEntityManager.Instance.GetItemEntity(this) as TwoDisBallItemEntity;
        }

        public override void AddScore(int v)
        {
            ComboMergeScores += v;
        }

        public override int Score()
        {
            return base.Score() + ComboMergeScores;
        }

        protected override IEnumerator ExplodeCells()
        {
            InitItenEnity();
            SoundManager.Instance.Play (SoundType.Game_DiscDisc_Explode, PlayMode.LOCALANDREMOTE);
            LevelTools.InitPoints(curCell.X, curCell.Y);
            // The running total starts from the disc's own score, merge scores included.
            int score = Score();


            // 进场
            itemEntity.ShowBlack();
            GameEventManager.Instance.Fire(GameEvent.ON_DIS_FOOT_MOVING, 0);
            // This increase is paired with the DecreaseFallBlock that runs after all rings are
            // done.
            FallManager.Instance.IncreaseFallBlock();
            RedGiftManager.Instance.ReadyDisRedGift();

            yield return TaskManager.Instance.GetWaitForSecond(2 * GameSpeedManager.Instance.TimeScale);

            // 出场
            itemEntity.HidenBlack();
            GameEventManager.Instance.Fire(GameEvent.ON_DIS_FOOT_MOVING, 1);
            EffectEntity effect = EffectManager.Instance.ShowEffect (GameEffectType.DOUBLEDIS_EX, cellRef);
            effect.PlayInTime (1.6f * GameSpeedManager.Instance.TimeScale);
            List<Cell>[] ccells = LevelTools.GetRoundCells();
            // Exactly ten ring entries are read, so GetRoundCells must return at least ten. A null
            // ring is skipped but still costs one delay.
            for (int j = 0; j < 10; j++)
            {
                yield return TaskManager.Instance.GetWaitForSecond(delaytime * GameSpeedManager.Instance.TimeScale);
                if (ccells[j] != null)
                    foreach (Cell c in ccells[j])
                    {
                        if (c.HasItem)
                        {
                            Item item = c.curItem;
                            // Magic items in range have SpecialItemCanOnlyExplodeSelf set while
                            // ExplodeCell runs on them, and it is cleared again right after.
                            if (item.IsMagicItem())
                            {
                                (item as SpecialItem).SpecialItemCanOnlyExplodeSelf = true;
                            }
                            int gescore = 0;
                            bool tempFlag = false;
                            if (item != null)
                            {
                                // The score is read before ExplodeCell runs, and that earlier
                                // value is what gets added when the cell does not explode.
                                gescore = item.Score();
                            }
                            if (ExplodeCell(c))
                            {
                                score += SpecialItem.GetScoreForSpecialItem(item, c);
                            }
                            else if (c.HasItem && item.HasScore() && item.CanGetScoreNow())
                            {
                                score += gescore;
                            }

                            if (item != null && item.IsMagicItem())
                            {
                                (item as SpecialItem).SpecialItemCanOnlyExplodeSelf = false;
                            }
                        }
                    }
            }
            LevelTools.ClearCells();
            ScoreManager.Instance.RaiseScore(score);
            for (int i = 0; i < _cellMatch.allCells.Count; i++)
            {
                Cell c = _cellMatch.allCells[i];
                c.AcceptsFallInside();
            }
            FallManager.Instance.DecreaseFallBlock();
            // Destory runs before the final wait. That 0.6-second wait is not scaled by TimeScale,
            // so OnDisItemFinish comes 0.6 seconds after the item is gone.
            Destory(false);
			yield return TaskManager.Instance.GetWaitForSecond(0.6f);

			RedGiftManager.Instance.OnDisItemFinish();
		}
    }
}
