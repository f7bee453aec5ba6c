/*
 * Models a colored soda crate that covers a 2x2 block of cells and holds four or five bottles of
 * one color. The master item sits in the bottom-left cell and creates three ColoredSodaSubItem
 * parts for the other cells, which pass their hits back to it. Each accepted hit removes one
 * bottle through the entity's RemoveBottle and sends out a flying collect item, and the crate
 * counts as exploded once no bottles remain. Init must run before SetCell, because SetCell binds
 * the sub items that Init created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class ColoredSodaItem : Item
    {
        public ColoredSodaSubItem BottomRight;
        public ColoredSodaSubItem TopLeft;
        public ColoredSodaSubItem TopRight;

        /// <summary>
        /// Color of the crate, set in SetData from the tile id; it keeps its default when the tile
        /// id is none of the five colored doll tiles.
        /// </summary>
        MatchType matchType;

        private ColoredSodaItemEntity sodaItemEntity;

        List<SpecialItem> explodespecialItems;

        public ColoredSodaItem()
            : base()
        {
        }

        /// <summary>
        /// Each sub item is built from fresh item data with the fake doll type and no tile, and it
        /// points back to this master so that its calls can be forwarded.
        /// </summary>
        private ColoredSodaSubItem CreateSubItem()
        {
            ItemData subData = ItemDataFactory.GetItemData();
            subData.type = ItemType.FakeSingleColorDoll;
            subData.tileId = TileId.None;

            ColoredSodaSubItem subItem = ItemFactory.CreateItem(subData) as ColoredSodaSubItem;
            subItem.MasterSodaItem = this;
            return subItem;
        }

        protected override void Init(ItemData data)
        {
            base.Init(data);

            TopLeft = CreateSubItem();
            TopRight = CreateSubItem();
            BottomRight = CreateSubItem();

            // Only the bottom-right part reports hasEntity, so it is the only part besides the
            // master that has a scene entity.
            BottomRight.IsBottomRight = true;
            explodespecialItems = new List<SpecialItem>();
        }

        /// <summary>
        /// Number of bottles still in the crate; TryExplode and ExplodeBySuperMagicItem count it
        /// down, and the entity uses it to pick the next bottle to remove.
        /// </summary>
        int count;
        public override void SetData(ItemData data)
        {
            base.SetData(data);

            ItemDetail itemDetail = data.detail;

            switch (GetTileId())
            {
                case TileId.ColoredDollYellow:
                    matchType = MatchType.Yellow;
                    break;
                case TileId.ColoredDollRed:
                    matchType = MatchType.Red;
                    break;
                case TileId.ColoredDollBlue:
                    matchType = MatchType.Blue;
                    break;
                case TileId.ColoredDollGreen:
                    matchType = MatchType.Green;
                    break;
                case TileId.ColoredDollPurple:
                    matchType = MatchType.Purple;
                    break;
            }

            if (itemDetail != null)
            {
                // A detail value of 0 under key 10 gives a four-bottle crate; any other value, or
                // no detail at all, gives five.
                int key = itemDetail.GetValue(10);
                if (key == 0)
                {
                    count = 4;
                }
                else
                {
                    count = 5;
                }
            }
            else
            {
                count = 5;
            }
        }

        public override bool IsMagicEffectable()
        {
            return false;
        }

        /// <summary>
        /// The moveLeft value at which a magic hit was last accepted.
        /// </summary>
        int lastesMoveCount;
        /// <summary>
        /// Accepts at most one magic hit per moveLeft value: the first call in a move returns true
        /// and records the value, and later calls in the same move return false.
        /// </summary>
        public override bool CanEXByMagic()
        {
            if ((lastesMoveCount) == LevelManager.Instance.moveLeft)
            {
                return false;
            }
            lastesMoveCount = LevelManager.Instance.moveLeft;

            return true;
        }

        /// <summary>
        /// True while the 0.2 second window after an accepted super magic hit is open.
        /// </summary>
        bool _waitItem;
        /// <summary>
        /// Accepts a super magic hit only when no window is open, then opens one, so repeated calls
        /// within 0.2 seconds, such as one from each of the four cells, are refused.
        /// </summary>
        public override bool CanExBySupperMagic()
        {
            if (_waitItem)
                return false;

            TaskManager.Instance.CreateTask(WaitItemExplodeFinish());
            return true;
        }

        IEnumerator WaitItemExplodeFinish()
        {
            _waitItem = true;
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            _waitItem = false;
            // Clearing the recorded reason when the window closes lets the next hit set its own
            // reason.
            base.BeExBy = EXReason.None;
        }

        public override void SetCell(Cell cell)
        {
            curCell = cell;

            // RealCells is indexed [x][y], and the crate spans (X,Y) to (X+1,Y+1), so the cell
            // must not be in the last row or column. Example: cell (2,3) binds TopLeft to (2,4),
            // TopRight to (3,4) and BottomRight to (3,3).
            Cell[][] cells = LevelManager.Instance.RealCells;
            TopLeft.BindCell(cells[cell.X][cell.Y + 1]);
            TopRight.BindCell(cells[cell.X + 1][cell.Y + 1]);
            BottomRight.BindCell(cells[cell.X + 1][cell.Y]);

            _waitItem = false;
            explodespecialItems.Clear();
        }

        public override void LevelCell()
        {
            if (curCell != null)
            {
                // The cell is cleared only if it still holds this item, so an item that something
                // else placed there is left alone.
                if (curCell.curItem == this)
                {
                    curCell.ClearItem();
                }

                curCell = null;
                BottomRight.LevelCell();
                TopLeft.LevelCell();
                TopRight.LevelCell();
            }
        }

        public override void ShowBiliBiliAnim()
        {
            SoundManager.Instance.Play(SoundType.Game_Goods_CannotRemovw, PlayMode.PlayMode_PlayEffect,null,1f);
            AnimationManager.Instance.PlayBigWrongAnimation(this,ItemEntity.m_WrongTransform);
        }

        /// <summary>
        /// Reports the real doll type for the whole crate, while the sub items are created with the
        /// fake type.
        /// </summary>
        public override ItemType GetItemType()
        {
            return ItemType.SingleColorDoll;
        }

        public override ItemType GetGoalItemType()
        {
            return base.GetGoalItemType();
        }

        public override MatchType GetMatchType()
        {
            return matchType;
        }

        /// <summary>
        /// A neighboring match affects the crate only when its color equals the crate's color.
        /// </summary>
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return sourceType == matchType;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool InBubble()
        {
            return false;
        }

        /// <summary>
        /// Removes bottles one at a time until one is left, and each removal has its own collect
        /// animation and score. Example: with five bottles, four are removed here.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
            while (count > 1)
            {
                RemoveItem();
            }

            //还要正常爆炸
            base.ExplodeBySuperMagicItem();
        }

        /// <summary>
        /// Hits that arrive more than once in the same frame, for example through two of the four
        /// cells, count once. Returns true only when the last bottle is gone, so a five-bottle
        /// crate needs hits in five separate frames.
        /// </summary>
        public override bool TryExplode()
        {
            if (ExFrame == Time.frameCount)
                return false;
            ExFrame = Time.frameCount;

            RemoveItem();
            return (count <= 0);
        }

        /// <summary>
        /// Does nothing once no bottles remain.
        /// </summary>
        void RemoveItem()
        {
            if (count > 0)
            {
                // count is passed before it is decremented, so the entity removes bottle index
                // count-1, the last one in its list.
                Transform t = ItemEntity.RemoveBottle(count);
                // A collect item is created at the crate's cell and shown at 48x70 with the bottle
                // image for the crate color; img stays null for any other color.
                CollectItem _collectItem = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, curCell) as CollectItem;
                CollectItemEntity saveEntity = LevelEntityManager.Instance.GetItemEntity(_collectItem) as CollectItemEntity;

                _collectItem.SetCell(curCell);
                string img = null;
                switch (matchType)
                {
                    case MatchType.Green:
                        img = "bottle_wawa_green.png";
                        break;
                    case MatchType.Blue:
                        img = "bottle_wawa_blue.png";
                        break;
                    case MatchType.Yellow:
                        img = "bottle_wawa_yellow.png";
                        break;
                    case MatchType.Purple:
                        img = "bottle_wawa_purple.png";
                        break;
                    case MatchType.Red:
                        img = "bottle_wawa_red.png";
                        break;
                }
                saveEntity.SetGoalImg(img);
                saveEntity.SetSize(new UnityEngine.Vector2(48, 70));

                // The collect animation starts from the world position of the removed bottle.
                RatCollectAnimation rat = AnimationManager.Instance.AppendCollectAnimation(_collectItem, AnimType.CollectRat, ItemType.Doll) as RatCollectAnimation;
                rat.SetPosition(t.position);


                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Doll_Remove, PlayMode.PlayMode_PlayEffect,null,1.0f, false);
                // Each removed bottle raises the score separately.
                ScoreManager.Instance.RaiseScore(Score());

                count--;
            }
        }

        /// <summary>
        /// Maps the crate color to its glass break effect and falls back to SOLID_EX for any other
        /// color.
        /// </summary>
        GameEffectType GetGameEffect()
        {
            if (matchType == MatchType.Red)
            {
                return GameEffectType.SODA_GLASSDESTORY_R;
            }
            else if (matchType == MatchType.Green)
            {
                return GameEffectType.SODA_GLASSDESTORY_G;
            }
            else if (matchType == MatchType.Blue)
            {
                return GameEffectType.SODA_GLASSDESTORY_B;
            }
            else if (matchType == MatchType.Purple)
            {
                return GameEffectType.SODA_GLASSDESTORY_P;
            }
            else if (matchType == MatchType.Yellow)
            {
                return GameEffectType.SODA_GLASSDESTORY_Y;
            }
            else
            {
                return GameEffectType.SOLID_EX;
            }
        }

        public override void PlayExSound()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Doll_Explode, PlayMode.PlayMode_PlayEffect,null, 1.0f, false);

            // Playing the explode sound also raises the score once more.
            ScoreManager.Instance.RaiseScore(Score());
        }

        protected override void ShowExStartAnimation()
        {
            EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.SODA_GLASSWOOD_DESTORY, curCell);
            effect.PlayOnce();
        }

        protected override void BeforeDestory()
        {
            base.BeforeDestory();
        }

        /// <summary>
        /// Always passes false to base, whatever callByanimation holds. Of the sub items only
        /// BottomRight, the one with an entity, is destroyed; the other two references are just
        /// dropped.
        /// </summary>
        public override void Destory(bool callByanimation = false)
        {
            base.Destory(false);

            TopLeft = null;
            TopRight = null;
            BottomRight.Destory(false);
            BottomRight = null;
        }

        /// <summary>
        /// The entity is looked up on first use and then cached.
        /// </summary>
        ColoredSodaItemEntity ItemEntity
        {
            get
            {
                if (sodaItemEntity == null)
                {
                    sodaItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as ColoredSodaItemEntity;
                }
                return sodaItemEntity;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
        }
    }
}
