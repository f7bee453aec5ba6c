/*
 * A two-by-two board item holding nine cans. The item sits on its own cell, and three
 * MilkCanTossSubItem proxies fill cells (X, Y+1), (X+1, Y+1) and (X+1, Y). Hits on the item or any
 * proxy go to ExplodeBy, which removes one can per hit and runs DropMilk to hide that can and fly
 * a collect item from its position. The hit that empties the last can starts the explosion, which
 * hides the item and destroys it half a second later. Bomb hits are counted separately by
 * OnBombExplode and resolved by TryBombExplode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class MilkCanTossItem : Item
    {
        private float m_WaitTime;

        private static SoundType[] m_Sounds = new SoundType[]
        {
            SoundType.Game_MilkBtn_Remove01,
            SoundType.Game_MilkBtn_Remove02,
            SoundType.Game_MilkBtn_Remove03
        };

        private static string m_AnimatorParam = "To";

        private float m_DealyTime;

        private static string m_ShakeAni = "Shake";

        /// <summary>
        /// Cans still standing. It is also the index of the next can to hide, because each hit
        /// decrements it first.
        /// </summary>
        private int _canCount = 9;

        private static string[] triggers = new[]
        {
            "T1", "T2", "T3", "T4", "T5", "T6", "T7"
        };

        private MilkCanTossItemEntity milkCanTossItemEntity;

        private int _audio = 0;

        /// <summary>
        /// Proxies that occupy the other three cells; only BottomRight reports an entity of its
        /// own.
        /// </summary>
        public MilkCanTossSubItem BottomRight;
        public MilkCanTossSubItem TopLeft;
        public MilkCanTossSubItem TopRight;

        /// <summary>
        /// True for 0.2 seconds after a shake starts, so hits within that window do not start
        /// another shake.
        /// </summary>
        private bool inAnim = false;

        /// <summary>
        /// Set once the last can is gone; later hits are ignored.
        /// </summary>
        private bool _isExploded = false;

        /// <summary>
        /// 迷糖炸弹
        /// </summary>
        public int BombExplodeCount = 0;

        /// <summary>
        /// 正在播放的动画的方向
        /// </summary>
        private HashSet<int> m_RunningAni;
        public MilkCanTossItem() : base()
        {
        }

        /// <summary>
        /// Proxies are FakeCanToss items with no tile that point back to this master.
        /// </summary>
        private MilkCanTossSubItem CreateSubItem()
        {
            ItemData itemData = ItemDataFactory.GetItemData();
            itemData.type = ItemType.FakeCanToss;
            itemData.tileId = TileId.None;
            MilkCanTossSubItem tossItem = ItemFactory.CreateItem(itemData) as MilkCanTossSubItem;
            tossItem.MasterTossItem = this;
            return tossItem;
        }

        protected override void Init(ItemData data)
        {
            base.Init(data);
            m_WaitTime = 1f;
            m_DealyTime = 0.1f;
            m_AnimatorParam = "To";
            _canCount = 9;
            m_ShakeAni = "Shake";
            TopLeft = CreateSubItem();
            TopRight = CreateSubItem();
            BottomRight = CreateSubItem();
            BottomRight.IsBottomRight = true;
            m_RunningAni = new HashSet<int>();
            inAnim = false;
            _isExploded = false;
        }

        protected override void BeforeDestory()
        {
            milkCanTossItemEntity = null;
            base.BeforeDestory();
        }

        /// <summary>
        /// Rebinds only when the cell changes, and needs X+1 and Y+1 to be inside RealCells.
        /// </summary>
        public override void SetCell(Cell cell)
        {
            if (curCell != cell)
            {
                curCell = cell;
                Cell[][] cells = LevelManager.Instance.RealCells;
                TopLeft.BindCell(cells[cell.X][cell.Y + 1]);
                TopRight.BindCell(cells[cell.X + 1][cell.Y + 1]);
                BottomRight.BindCell(cells[cell.X + 1][cell.Y]);
            }
        }

        public override void LevelCell()
        {
            // Clears the master's cell only if it still holds this item, then releases the three
            // proxy cells and forgets any running can animations.
            if (curCell != null)
            {
                if (curCell.curItem == this)
                {
                    curCell.ClearItem();
                }

                curCell = null;

                BottomRight.LevelCell();
                TopLeft.LevelCell();
                TopRight.LevelCell();
                m_RunningAni.Clear();
            }
        }

        public override bool CanShadowDrop()
        {
            return true;
        }

        public override void ShowBiliBiliAnim()
        {
            // The shake animator is turned off so it does not fight the wrong-move animation on
            // m_WrongTransform.
            itemEntity.m_ShakeAnimator.enabled = false;
            SoundManager.Instance.Play(SoundType.Game_Goods_CannotRemovw, PlayMode.Random);
            AnimationManager.Instance.PlayBigWrongAnimation(this, itemEntity.m_WrongTransform);
        }

        /// <summary>
        /// Looked up once and cached; BeforeDestory drops the cache.
        /// </summary>
        private MilkCanTossItemEntity itemEntity
        {
            get
            {
                if (milkCanTossItemEntity == null)
                {
                    milkCanTossItemEntity =
                        LevelEntityManager.Instance.GetItemEntity(this) as MilkCanTossItemEntity;
                }

                return milkCanTossItemEntity;
            }
        }


        /// <summary>
        /// Hides the can at the current _canCount index, which ExplodeBy has already decremented,
        /// and spawns a collect item at the cell that flies from that can's position.
        /// </summary>
        public IEnumerator DropMilk()
        {
            #region 开罐子动画

            itemEntity.m_CanBoxAnimator[_canCount].gameObject.SetActive(false);
            var pos = itemEntity.m_CanBoxAnimator[_canCount].transform.position;
            CollectItem carretItem
                = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, curCell) as CollectItem;
            CollectItemEntity ce = LevelEntityManager.Instance.GetItemEntity(carretItem) as CollectItemEntity;
            carretItem.SetCell(curCell);
            ce.SetGoalImg("T_milk.png");
            ce.SetSize(new Vector2(80, 80));
            var rc = AnimationManager.Instance.AppendCollectAnimation(carretItem,
                AnimType.CollectRat, ItemType.CanToss) as RatCollectAnimation;
            rc.SetPosition(pos);
            // Cycles through the three drop sounds: the first hit plays index 1, then 2, then 0.
            SoundManager.Instance.PlayAudioAccos(m_Sounds[(++_audio) % 3], PlayMode.Random, null, 1);
            if (!inAnim)
            {
                inAnim = true;
                // Each can still standing gets one of the first six triggers at random, because
                // Range(0, 6) excludes 6.
                for (int i = 0; i < _canCount; i++)
                {
                    int ri = UnityEngine.Random.Range(0, 6);
                    itemEntity.m_CanBoxAnimator[i].SetTrigger(triggers[ri]);
                }

                itemEntity.m_ShakeAnimator.enabled = true;
                itemEntity.m_ShakeAnimator.SetTrigger(m_ShakeAni);
                yield return TaskManager.Instance.GetWaitForSecond(0.2f);
                inAnim = false;
            }

            #endregion
        }

        public override void ExplodeBySuperMagicItem()
        {
            // Drops cans one at a time down to a count of 1. From 9, it hides indices 8 to 1 with
            // a collect item for each, with no sound or shake, then hands over to the base
            // super-magic explosion.
            while (_canCount > 1)
            {
                _canCount--;
                itemEntity.m_CanBoxAnimator[_canCount].gameObject.SetActive(false);
                var pos = itemEntity.m_CanBoxAnimator[_canCount].transform.position;
                CollectItem carretItem
                    = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, curCell) as CollectItem;
                CollectItemEntity ce = LevelEntityManager.Instance.GetItemEntity(carretItem) as CollectItemEntity;
                carretItem.SetCell(curCell);
                ce.SetGoalImg("T_milk.png");
                ce.SetSize(new Vector2(80, 80));
                var rc = AnimationManager.Instance.AppendCollectAnimation(carretItem,
                    AnimType.CollectRat, ItemType.CanToss) as RatCollectAnimation;
                rc.SetPosition(pos);
            }

            base.ExplodeBySuperMagicItem();
        }

        public override bool CanEXByMagic()
        {
            return true;
        }

        public override bool CanExBySupperMagic()
        {
            return true;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool TryExplode()
        {
            return ExplodeBy(this);
        }

        /// <summary>
        /// With 9 cans, the first hit leaves 8 and drops can 8, and the ninth hit leaves 0, drops
        /// can 0 and starts the explosion. Hits after that, or with the count below zero, do
        /// nothing. Every path returns false.
        /// </summary>
        public bool ExplodeBy(Item milkCanTossItem)
        {
            if (_isExploded) return false;
            _canCount--;
            if (_canCount < 0)
            {
                return false;
            }
            TaskManager.Instance.CreateTask(DropMilk());

            if (_canCount <= 0)
            {
                _isExploded = true;
                StartEx();
                return false;
            }
            return _isExploded;
        }

        protected override void ShowExStartAnimation()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_MilkBtn_Explode, PlayMode.Random, null, 1);
            EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.CANTOSSCLEAR, curCell);
            effect.PlayOnce();
        }

        private IEnumerator PlayOneCanAni(int index)
        {
            if (itemEntity != null && itemEntity.transform.gameObject.activeSelf)
            {
                itemEntity.m_ParticleSystems[index].gameObject.SetActive(true);
                LayerManager.Instance.ChangeLayer(itemEntity.m_CanBoxAnimator[index].transform.parent, GameLayer.ITEMUP);
            }

            int randomDir;
            switch (index)
            {
                case 2:
                case 3:
                case 5:
                case 6:
                case 8:
                    randomDir = UnityEngine.Random.Range(21, 23);
                    if (m_RunningAni.Contains(randomDir))
                    {
                        randomDir = randomDir == 21 ? 22 : 21;
                    }
                    break;
                default:
                    randomDir = UnityEngine.Random.Range(31, 33);
                    if (m_RunningAni.Contains(randomDir))
                    {
                        randomDir = randomDir == 31 ? 32 : 31;
                    }
                    break;
            }

            m_RunningAni.Add(randomDir);
            Animator curAnim = itemEntity.m_CanBoxAnimator[index];
            curAnim.SetInteger(m_AnimatorParam, randomDir);
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            inAnim = false;
            yield return TaskManager.Instance.GetWaitForSecond(0.8f);
            if (itemEntity != null) itemEntity.dropEnd(index);
            m_RunningAni.Remove(randomDir);
        }

        /// <summary>
        /// Marks the item as exploding and stops its animations, plays sound and effect, hides it,
        /// and leaves Destory to DelayDie.
        /// </summary>
        public override void StartEx()
        {
            SetEx(true);
            AnimationManager.Instance.KillAnimById(id, 100);
            PlayExSound();
            ShowExStartAnimation();
            LayerTools.Hiden(this);
            TaskManager.Instance.CreateTask(DelayDie());
        }

        public IEnumerator DelayDie()
        {
            //等待粉末飞完
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            Destory();
        }

        public override bool InBubble()
        {
            return false;
        }


        /// <summary>
        /// Proxies forward their bomb hits here too, so the count is the sum of hits on all four
        /// cells.
        /// </summary>
        public void OnBombExplode()
        {
            BombExplodeCount++;
        }

        /// <summary>
        /// Ignored once exploded. Otherwise the master cell is exploded only when exactly one hit
        /// was counted, and the count is then reset.
        /// </summary>
        public void TryBombExplode()
        {
            if (_isExploded)
            {
                return;
            }
            if (BombExplodeCount == 1 && curCell != null)
            {
                LevelManager.Instance.ExplodeCell(curCell, null);
            }

            BombExplodeCount = 0;
        }

        /// <summary>
        /// Only BottomRight, the proxy that reports an entity, is destroyed here; the other two
        /// proxies are only dereferenced.
        /// </summary>
        public override void Destory(bool callByanimation = false)
        {
            base.Destory(false);
            TopLeft = null;
            TopRight = null;
            BottomRight.Destory();
            BottomRight = null;
        }
    }
}
