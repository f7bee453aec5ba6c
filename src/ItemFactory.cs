/*
 * Turns item data into the matching Item subclass by switching on the data's item type. Each
 * created item then gets the next number from a shared static id counter before the data is handed
 * to it through SetData. Null data returns null without logging. Any type without a case logs an
 * error and also returns null. Names do not always match one to one: some types share a class, and
 * several map to classes whose names differ from the type names. From here on, the concrete class
 * decides how the item behaves.
 */
using UnityEngine;

namespace IxroLia
{
    public static class ItemFactory
    {
        /// <summary>
        /// Post-incremented in CreateItem, so with the starting value the first item gets id 1 and
        /// the next gets 2; no code in this class resets it.
        /// </summary>
        public static int s_ItemId = 1;  // 构造Item的时候需要传递，临时存储，不能覆盖之前被轰掉但未真正执行移除的物体

        public static Item CreateItem(ItemData itemData)
        {
            // Null data returns null before any id is consumed.
            if (itemData == null)
            {
                return null;
            }

            // Only the type selects the class; the tile id is read only to set the rocket's
            // orientation below.
            ItemType type = itemData.type;
            TileId tile = itemData.tileId;
            Item ret = null;

            switch (type)
            {
                // All six solid colour types share one class, so anything that differs by colour
                // has to come from the data passed to SetData.
                case ItemType.SolidColor1:
                case ItemType.SolidColor2:
                case ItemType.SolidColor3:
                case ItemType.SolidColor4:
                case ItemType.SolidColor5:
                case ItemType.SolidColor6:
                    ret = new SolidColorItem();
                    break;
                case ItemType.Rocket:
                    ret = new RocketItem();
                    RocketItem rocket = ret as RocketItem;
                    // Only TileId.RocketHorizantal sets isHRocket to true; every other tile id
                    // that arrives with the Rocket type leaves it false.
                    if (tile == TileId.RocketHorizantal)
                    {
                        rocket.isHRocket = true;
                    }
                    else
                    {
                        rocket.isHRocket = false;
                    }
                    break;
                case ItemType.MagicBall:
                    ret = new DisBallItem();
                    break;
                // Each combination type in this block has its own class, separate from the classes
                // of the single items it is named after.
                case ItemType.DiscoBallAndRocket:
                    ret = new DisandRocketItem();
                    break;
                case ItemType.DiscoBallAndBomb:
                    ret = new DisandBombItem();
                    break;
                case ItemType.Bomb:
                    ret = new BombItem();
                    break;
                case ItemType.Balloon:
                    ret = new BallonItem();
                    break;

                case ItemType.SmallBird:
                    ret = new DuckItem();
                    break;
                case ItemType.BigBird:
                    ret = new BigBirdItem();
                    break;
                // FakeDuck maps to BBirdSubItem, next to BigBird's BigBirdItem, much as the other
                // fake types below map to sub or fake classes next to their main types.
                case ItemType.FakeDuck:
                    ret = new BBirdSubItem();
                    break;
                    
                case ItemType.Cage:
                    ret = new CageItem();
                    break;
                case ItemType.Crate:
                    ret = new CrateItem();
                    break;
                case ItemType.MagicHat:
                    ret = new MagicHatItem();
                    break;
                case ItemType.DoubleRocket:
                    ret = new TwoRocketItem();
                    break;
                case ItemType.DoubleBomb:
                    ret = new TwoBombItem();
                    break;
                case ItemType.DoubleDiscoBall:
                    ret = new TwoDisItem();
                    break;
                case ItemType.RocketAndBomb:
                    ret = new RocketAndBombItem();
                    break;
                case ItemType.Collect:
                    ret = new CollectItem();
                    break;
                case ItemType.ColoredBalloon:
                    ret = new ColoredBallonItem();
                    break;
                case ItemType.ClockBird:
                    ret = new ClockBird();
                    break;
                // CollectClockBird reuses the same CollectItem class as Collect, not the ClockBird
                // class used just above.
                case ItemType.CollectClockBird:
                    ret = new CollectItem();      
                    break;
                case ItemType.ColoredCrate:
                    ret = new ColorCrateItem();
                    break;
                case ItemType.Pinata:
                    ret = new PinataItem();
                    break;
                case ItemType.CanToss:
                    ret = new MilkCanTossItem();
                    break;
                case ItemType.FakeCanToss:
                    ret = new MilkCanTossSubItem();
                    break;
                case ItemType.Jelly:
                    ret = new JellyItem();
                    break;
                case ItemType.SwimQuan:
                    ret = new QuanItem();
                    break;

                // GiantPinata and FakePinata map to StoneItem and StoneSubItem, while Pinata uses
                // PinataItem and Stone uses StoneWallItem, so the class names do not follow the
                // type names here.
                case ItemType.GiantPinata:
                    ret = new StoneItem();
                    break;
                case ItemType.FakePinata:
                    ret = new StoneSubItem();
                    break;

                // Oyster maps to FishItem, while the Fish type below maps to BubbleFishItem.
                case ItemType.Oyster:
                    ret = new FishItem();
                    break;
                // Doll maps to SodaItem, and SingleColorDoll further down maps to ColoredSodaItem;
                // their fake types map to the matching sub classes.
                case ItemType.Doll:
                    ret = new SodaItem();
                    break;
                case ItemType.FakeSoda:
                    ret = new SodaSubItem();
                    break;
                case ItemType.FakeSingleColorDoll:
                    ret = new ColoredSodaSubItem();
                    break;
                // WaterMelon maps to EggItem.
                case ItemType.WaterMelon:
                    ret = new EggItem();
                    break;
                case ItemType.MetalCrate:
                    ret = new MetaCrateItem();
                    break;
                case ItemType.Fish:
                    ret = new BubbleFishItem();
                    break;
                case ItemType.BalloonGenerator:
                    ret = new BalloonGeneratorItem();
                    break;
                case ItemType.Monster:
                    ret = new MonsterItem();
                    break;
                case ItemType.SunGlassFish:
                    ret = new SunglassesFishItem();
                    break;
                case ItemType.RandomSolid:
                    ret = new RandomSolidItem();
                    break;
                // MouseHole maps to RatHoleItem.
                case ItemType.MouseHole:
                    ret = new RatHoleItem();
                    break;
                case ItemType.ColorMonster:
                    ret = new ColorMonsterItem();
                    break;
                case ItemType.SingleColorDoll:
                    ret = new ColoredSodaItem();
                    break;
                case ItemType.Honey:
                    ret = new HoneyItem();
                    break;
                case ItemType.Diamond:
                    ret = new DiamondBoxItem();
                    break;
                case ItemType.Penguin:
                    ret = new PenguinItem();
                    break;
                case ItemType.Soap:
                    ret = new SoapItem();
                    break;
                case ItemType.Flower:
                    ret = new FlowerItem();
                    break;
                case ItemType.Blaster:
                    ret = new BlasterItem();
                    break;
                case ItemType.FakeBlaster:
                    ret = new BlasterFakeItem();
                    break;
                case ItemType.MoleHouse:
                    ret = new MoleHouseItem();
                    break;
                case ItemType.Wall:
                    ret = new WallItem();
                    break;
                case ItemType.Barrel:
                    ret = new BarrelItem();
                    break;
                case ItemType.Stone:
                    ret = new StoneWallItem();
                    break;
                case ItemType.PathCat:
                    ret = new PathCatItem();
                    break;
                case ItemType.Ufo:
                    ret = new UfoItem();
                    break;
                // Any type without a case leaves ret null, so after this error is logged the
                // caller gets null back.
                default:
                    Debug.LogError("get unknow item " + type);
                    break;
            }
            // Ids are taken only for items that were created, so unknown types do not use up a
            // number. The id is set before SetData, so SetData already sees it.
            if (ret != null)
            {
                ret.id = s_ItemId++;
                ret.SetData(itemData);
            }
            
            return ret;
        }
        public static void RecyleItem(Item item)
        {
        }
    }
}
