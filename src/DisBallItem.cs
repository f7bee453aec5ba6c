/*
 * A disco ball special item that, when it explodes, fires rays from its own cell at the cells
 * LevelManager picks for its match type, then explodes those cells and adds up their scores.
 * ExplodeCells is the coroutine that drives the whole sequence. ExplodeALLCells and
 * SimpleRayReached are virtual steps that subclasses replace. While the sequence runs it holds the
 * item-animation and boss blocks, and the fall block when ShouldBlockFalls allows it, releasing
 * each one near the end. BeforeDie raises the accumulated score just before the item destroys
 * itself.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
    public class DisBallItem : SpecialItem {
        protected bool _raysEnded;

        private List<EffectEntity> rayEffects = new List<EffectEntity>();

        private List<Cell> explodeCells;

        protected int score;

        public DisBallItem() {
        }

        protected override void Init(ItemData data) {
            base.Init(data);
            initMatchType();
        }

        /// <summary>
        /// Maps the six disco-ball tile ids to a colour; any other tile id sets MatchType.None.
        /// </summary>
        protected virtual void initMatchType() {
            MatchType matchType = MatchType.None;
            switch (GetTileId()) {
                case TileId.DiscoBallColor1:
                    matchType = MatchType.Yellow;
                    break;
                case TileId.DiscoBallColor2:
                    matchType = MatchType.Red;
                    break;
                case TileId.DiscoBallColor3:
                    matchType = MatchType.Blue;
                    break;
                case TileId.DiscoBallColor4:
                    matchType = MatchType.Green;
                    break;
                case TileId.DiscoBallColor5:
                    matchType = MatchType.Purple;
                    break;
                case TileId.DiscoBallColor6:
                    matchType = MatchType.Orange;
                    break;
                default:
                    break;
            }

            SetMathType(matchType);
        }

        /// <summary>
        /// Drops the cached entity and empties explodeCells before the base destruction runs.
        /// </summary>
        protected override void BeforeDestory() {
            itemEntity = null;
            if (null != explodeCells) {
                explodeCells.Clear();
            }

            base.BeforeDestory();
        }

        DisBallItemEntity itemEntity;

        /// <summary>
        /// The entity is fetched only when ExplodeCells starts, so itemEntity is null until then.
        /// </summary>
        private void InitItenEnity() {
            itemEntity = LevelEntityManager.Instance.GetItemEntity(this) as DisBallItemEntity;
        }

        protected override IEnumerator ExplodeCells() {
            InitItenEnity();

            itemEntity.OnExploreStart();
            // ShouldBlockFalls is checked again before the decrease, so both calls must return the
            // same value for the fall block count to balance.
            if (ShouldBlockFalls()) {
                FallManager.Instance.IncreaseFallBlock();
            }

            FallManager.Instance.IncreaseItemAnimtion();
            LevelManager.Instance.IncreaseBossBlock();

            RedGiftManager.Instance.ReadyDisRedGift();

            // The running score starts from the item's own Score(); ExplodeALLCells adds to it and
            // BeforeDie raises the total.
            score = Score();

            //清理射线次计数器
            rayEffects.Clear();

            if (null == explodeCells)
                explodeCells = new List<Cell>(20);

            explodeCells.Clear();
            LevelManager.Instance.GetSuitDisBallCell(GetMatchType(), cellRef, explodeCells);
            UtilTools.Shuffle(explodeCells);
            int cellCount = explodeCells.Count;

            //将要交换的物品置位，防止与界面越来越近，导致穿帮
            for (int i = 0; i < cellCount; i++) {
                Cell cell = explodeCells[i];
                cell.curItem.BeExBy = EXReason.Disco;
            }

            // 等待灯光效果
            yield return TaskManager.Instance.GetWaitForSecond(0.1f * GameSpeedManager.Instance.TimeScale);

            // A temporary AudioSource on the entity plays each launch sound, and it is stopped and
            // destroyed after the rays end.
            AudioSource audioSource = itemEntity.transform.gameObject.AddComponent<AudioSource>();
                
            // One ray per target cell, 0.05 scaled seconds apart, each calling SimpleRayReached
            // when it arrives; eight targets take 0.4 scaled seconds to launch.
            for (int i = 0; i < cellCount; i++) {
                Cell cell = explodeCells[i];
                //显示射线效果
                DisLineEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.DISLINE, cellRef) as DisLineEntity;
                SoundManager.Instance.Play(SoundType.Game_Disc_Launch, PlayMode.AUTO, audioSource, 0.5f);
                effect.MoveToCell(cell, SimpleRayReached);
                rayEffects.Add(effect);
                yield return TaskManager.Instance.GetWaitForSecond(0.05f * GameSpeedManager.Instance.TimeScale);
            }
            
            yield return TaskManager.Instance.GetWaitForSecond(0.8f * GameSpeedManager.Instance.TimeScale);
            EffectEntity effectEx = EffectManager.Instance.ShowEffect(GameEffectType.DISEX, cellRef);
            effectEx.PlayInTime(1  * GameSpeedManager.Instance.TimeScale);
            yield return TaskManager.Instance.GetWaitForSecond(0.35f * GameSpeedManager.Instance.TimeScale);
            // The rays are ended only after the explosion effect has been playing for 0.35 scaled
            // seconds.
            int count = rayEffects.Count;
            for (int i = 0; i < count; i++) {
                DisLineEntity effect = rayEffects[i] as DisLineEntity;
                effect.End();
            }

            rayEffects.Clear();

            // One frame passes before the audio source is stopped and destroyed.
            yield return null;
            
            audioSource.Stop();
            GameObject.Destroy(audioSource);
            
            SoundManager.Instance.Play(SoundType.Game_Disc_Explde, PlayMode.ONCE, null, 1f);
            itemEntity.HidenAnimtion();
            yield return ExplodeALLCells();

            yield return TaskManager.Instance.GetWaitForSecond(0.05f * GameSpeedManager.Instance.TimeScale);

            if (ShouldBlockFalls()) {
                FallManager.Instance.DecreaseFallBlock();
            }

            FallManager.Instance.DecreaseItemAnimtion();
            LevelManager.Instance.DecreaseBossBlock();

            yield return TaskManager.Instance.GetWaitForSecond(0.1f * GameSpeedManager.Instance.TimeScale);

            // The score is raised before Destory(false); the final 0.3 second wait is not scaled
            // by TimeScale.
            BeforeDie();
            Destory(false);

            yield return TaskManager.Instance.GetWaitForSecond(0.3f);

            RedGiftManager.Instance.OnDisItemFinish();
        }

        protected virtual void BeforeDie() {
            ScoreManager.Instance.RaiseScore(score);
        }

        /// <summary>
        /// 炸掉所有的cell
        /// </summary>
        /// <returns></returns>
        protected virtual IEnumerator ExplodeALLCells() {
            // item is read before ExplodeCell, so a special item's score is taken from the item
            // that stood there before the explosion. Otherwise a score is added only if the cell
            // still holds an item that has a score and can score now, and it is the earlier item's
            // Score() that is added.
            foreach (Cell cell in explodeCells) {
                Item item = cell.curItem;

                if (ExplodeCell(cell)) {
                    score += SpecialItem.GetScoreForSpecialItem(item, cell);
                    continue;
                }

                if (cell.HasItem && cell.curItem.HasScore() && cell.curItem.CanGetScoreNow()) {
                    score += item.Score();
                }
            }

            yield break;
        }

        /// <summary>
        /// Empty here; subclasses use it to act on each cell as its ray arrives.
        /// </summary>
        protected virtual void SimpleRayReached(Cell c) {
        }

        public override bool CanCastShadow() {
            return true;
        }

        public override bool IsMagicEffectable() {
            return false;
        }
    }
}
