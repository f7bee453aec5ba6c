/*
 * Factory extension methods that build the entity wrapper for an item type or effect type and bind
 * it to a GameObject through SetObject. The file also has small null-tolerant checks on cells and
 * items, and a helper that creates and initializes a new Cell. Several item and effect types share
 * one entity class.
 */
using UnityEngine;

namespace IxroLia
{
    //负责生成游戏对象
    public static class CellTools
    {
        #region this
        /// <summary>
        /// Some types share a class, for example MagicBall and both disco combos use
        /// DisBallItemEntity. A type with no case logs an error and returns null without binding
        /// the GameObject, so callers must handle null.
        /// </summary>
        public static ItemEntity BindItemByType(this GameObject g, ItemType type)
        {
            ItemEntity item = null;
            switch (type)
            {
                case ItemType.SolidColor1:
                case ItemType.SolidColor2:
                case ItemType.SolidColor3:
                case ItemType.SolidColor4:
                case ItemType.SolidColor5:
                case ItemType.SolidColor6:
                    item = new SolidColorItemEntity();
                    break;
                case ItemType.Rocket:
                    item = new RocketItemEntity();
                    break;

                case ItemType.DiscoBallAndBomb:
                case ItemType.DiscoBallAndRocket:
                case ItemType.MagicBall:
                    item = new DisBallItemEntity();
                    break;

                case ItemType.Bomb:
                    item = new BombItemEntity();
                    break;

                case ItemType.Balloon:
                    item = new BallonItemEntity();
                    break;
                case ItemType.Pinata:
                case ItemType.MetalCrate:
                    item = new BaseItemEntity();
                    break;
                case ItemType.SmallBird:
                    item = new DuckItemEntity();
                    break;
                case ItemType.BigBird:
                    item = new BigBirdItemEntity();
                    break;
                case ItemType.Crate:
                    item = new CrateItemEntity();
                    break;
                case ItemType.MagicHat:
                    item = new MagicHatItemEntity();
                    break;

                case ItemType.DoubleRocket:
                    item = new TwoRocketItemEntity();
                    break;
                case ItemType.DoubleBomb:
                    item = new TwoBallItemEntity();
                    break;
                case ItemType.DoubleDiscoBall:
                    item = new TwoDisBallItemEntity();
                    break;
                case ItemType.RocketAndBomb:
                    item = new RocketAndBombItemEntity();
                    break;

                case ItemType.ColoredBalloon:
                    item = new ColoredBallonItemEntity();
                    break;

                case ItemType.Collect:
                    item = new CollectItemEntity();
                    break;
                case ItemType.ClockBird:
                    item = new ClockBirdItemEntity();
                    break;
                case ItemType.CollectClockBird:
                    item = new CollectItemEntity();
                    break;
                case ItemType.ColoredCrate:
                    item = new ColorCrateItemEntity();
                    break;
                case ItemType.CanToss:
                    item = new MilkCanTossItemEntity();
                    break;
                case ItemType.Jelly:
                    item = new JellyItemEntity();
                    break;

                case ItemType.SwimQuan:
                    item = new QuanItemEntity();
                    break;

                case ItemType.Cage:
                    item = new CageItemEntity();
                    break;
                case ItemType.GiantPinata:
                    item = new StoneItemEntity();
                    break;

                case ItemType.Oyster:
                    item = new FishItemEntity();
                    break;

                case ItemType.Doll:
                    item = new SodaItemEntity();
                    break;

                case ItemType.WaterMelon:
                    item = new EggItemEntity();
                    break;

                case ItemType.Fish:
                    item = new BubbleFishItemEntity();
                    break;

                // FakeDuck gets the plain ItemEntity base class with no specialised behaviour.
                case ItemType.FakeDuck:
                    item = new ItemEntity();
                    break;

                case ItemType.BalloonGenerator:
                    item = new BalloonGeneratorItemEntity();
                    break;
                case ItemType.Monster:
                    item = new MonsterItemEntity();
                    break;
                case ItemType.ColorMonster:
                    item = new ColorMonsterItemEntity();
                    break;
                case ItemType.RandomSolid:
                    item = new RandomSolidItemEntity();
                    break;
                case ItemType.MouseHole:
                    item = new RatHoleItemEntity();
                    break;
                case ItemType.SunGlassFish:
                    item = new SunGlassesFish();
                    break;
                case ItemType.Honey:
                    item = new HoneyItemEntity();
                    break;
               
                case ItemType.SingleColorDoll:
                    item = new ColoredSodaItemEntity();
                    break;
                case ItemType.Diamond:
                    item = new DiamondBoxItemEntity();
                    break;
                case ItemType.Penguin:
                    item = new PenguinItemEntity();
                    break;
                case ItemType.Soap:
                    item = new SoapItemEntity();
                    break;
                case ItemType.Flower:
                    item = new FlowerItemEntity();
                    break;
                case ItemType.Blaster:
                    item = new BlasterItemEntity();
                    break;
                case ItemType.MoleHouse:
                    item = new MoleHouseItemEntity();
                    break;
                case ItemType.Wall:
                    item = new WallItemEntity();
                    break;
                case ItemType.Barrel:
                    item = new BarrelItemEntity();
                    break;
                case ItemType.Stone:
                    item = new StoneWallItemEntity();
                    break;
                case ItemType.PathCat:
                    item = new PathCatItemEntity();
                    break;
                case ItemType.Ufo:
                    item = new UfoItemEntity();
                    break;
                default:
                    Logger.LogError("get unknow itemEntity: " + type);
                    break;
            }
            if (item != null)
            {
                item.SetObject(g);
            }
            return item;
        }

        /// <summary>
        /// Unlike BindItemByType this never returns null: any type without a case falls back to
        /// BaseEffectEntity, and several destroy effects use the plain EffectEntity.
        /// </summary>
        public static EffectEntity BindEffectByType(this GameObject g, GameEffectType type)
        {
            EffectEntity effect = null;
            switch (type)
            {
                case GameEffectType.SOLID_EX: effect = new SolidEffectEntity(); break;
                case GameEffectType.DISLINE: effect = new DisLineEntity(); break;
                case GameEffectType.BOMBROCKET: effect = new BREffectEntity(); break;
                case GameEffectType.CRATE_COLOR:
                case GameEffectType.CRATE_COLOR_2:
                case GameEffectType.CRATE_COLOR_3:
                case GameEffectType.CRATE_COLOR_4: effect = new BoxColorEffectEntity(); break;
                case GameEffectType.QUANCOLORCHANGE: effect = new ColorEffectEntity(); break;
                case GameEffectType.HAMMER: effect = new HammerEffectEntity(); break;
                case GameEffectType.ANVIL: effect = new AnvilEffectEntity(); break;
                case GameEffectType.SHOES: effect = new ShoesEffectEntity(); break;
                case GameEffectType.SODA_GLASSDESTORY_B:
                case GameEffectType.SODA_GLASSDESTORY_G:
                case GameEffectType.SODA_GLASSDESTORY_P:
                case GameEffectType.SODA_GLASSDESTORY_R:
                case GameEffectType.SODA_GLASSDESTORY_Y: effect = new SodaEffectEntity(); break;
                case GameEffectType.EGG_DESTORY: effect = new EffectEntity(); break;
                case GameEffectType.ROCKET_TRAIL: effect = new RocketEntity(); break;
                case GameEffectType.QieDestroy: effect = new EffectEntity(); break;
                case GameEffectType.SuperMagicDestroy_Blue:
                case GameEffectType.SuperMagicDestroy_Green:
                case GameEffectType.SuperMagicDestroy_Purple:
                case GameEffectType.SuperMagicDestroy_Red:
                case GameEffectType.SuperMagicDestroy_Yellow: effect = new EffectEntity(); break;
                case GameEffectType.BarrelDestroy: effect = new EffectEntity(); break;
                default:
                    effect = new BaseEffectEntity();
                    break;
            }
            effect.SetObject(g);
            return effect;
        }

        /// <summary>
        /// Null, destroyed or exploded items all count as unavailable.
        /// </summary>
        public static bool Available(this Item item)
        {
            return item != null && !item.IsDestoryed() && !item.IsExploded();
        }

        /// <summary>
        /// Refers to the cell slot itself: a cell that exists but holds no item is not empty here.
        /// </summary>
        public static bool isEmpty(this Cell cell)
        {
            return cell == null || !cell.Exists;
        }

        public static bool HasItem(this Cell cell)
        {
            return cell != null && cell.Exists && cell.HasItem;
        }

        /// <summary>
        /// Returns 99 when the cell is null, has no item, or its item is magic, has no entity or is
        /// still dropping; otherwise it asks LevelEntityManager for the item's index.
        /// </summary>
        public static int GetItemIndex(this Cell cell)
        {
            if (cell != null && cell.HasItem)
            {
                Item item = cell.curItem;
                if (!item.IsMagicItem() && item.hasEntity() && !item.Dropping)
                {
                    return LevelEntityManager.Instance.GetItemIndex(item);
                }
            }
            return 99;
        }
        #endregion

        /// <summary>
        /// Returns a Cell on which Init has already been called.
        /// </summary>
        public static Cell GetNewCell()
        {
            Cell c = new Cell();
            c.Init();
            return c;
        }
    }

}
