/*
 * Extension methods that translate between enum sets: TileId to ItemType, ItemType to MatchType
 * colours and goal types, EItemType boosters to ItemType, and ItemType to goal icon file names.
 * The range checks depend on enum members having consecutive values.
 */
namespace IxroLia
{
    public static class EnumTools
    {
        /// <summary>
        /// Only the six SolidColor types have a match colour. Every other item, boosters and
        /// blockers included, gives MatchType.None, so a None result marks an item with no colour.
        /// </summary>
        public static MatchType ToMatchType(this ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.SolidColor1:
                    return MatchType.Yellow;
                case ItemType.SolidColor2:
                    return MatchType.Red;
                case ItemType.SolidColor3:
                    return MatchType.Blue;
                case ItemType.SolidColor4:
                    return MatchType.Green;
                case ItemType.SolidColor5:
                    return MatchType.Purple;
                case ItemType.SolidColor6:
                    return MatchType.Orange;
                default:
                    {
                        return MatchType.None;
                    }
            }
        }

        /// <summary>
        /// Collapses tile variants into one item kind: colour, layer, direction or numbered
        /// variants of one object share an ItemType. For example, CrateLayer2 and Crate both give
        /// Crate, and RocketVertical gives Rocket. A TileId not listed, such as Seperator, falls to
        /// default and gives None.
        /// </summary>
        public static ItemType ToItemType(this TileId id)
        {
            switch (id)
            {
                // Solid colour tiles map one to one by index, so SolidColor3 gives
                // ItemType.SolidColor3.
                case TileId.SolidColor1:
                    return ItemType.SolidColor1;
                case TileId.SolidColor2:
                    return ItemType.SolidColor2;
                case TileId.SolidColor3:
                    return ItemType.SolidColor3;
                case TileId.SolidColor4:
                    return ItemType.SolidColor4;
                case TileId.SolidColor5:
                    return ItemType.SolidColor5;
                case TileId.SolidColor6:
                    return ItemType.SolidColor6;
                // All five Duck tiles count as one SmallBird type, while GiantDuck further down
                // maps to BigBird.
                case TileId.Duck1:
                case TileId.Duck2:
                case TileId.Duck3:
                case TileId.Duck4:
                case TileId.Duck5:
                    return ItemType.SmallBird;
                case TileId.Frame:
                    return ItemType.Cage;
                case TileId.GiftItem:
                    return ItemType.Gift;
                case TileId.HanoiItem:
                    return ItemType.Hanoi;
                case TileId.UfoItem:
                    return ItemType.Ufo;
                case TileId.MoleHouse:
                    return ItemType.MoleHouse;
                // Every potion colour becomes the single Potion type, so the colour is lost in
                // this mapping.
                case TileId.PotionYellow:
                case TileId.PotionRed:
                case TileId.PotionBlue:
                case TileId.PotionGreen:
                case TileId.PotionPurple:
                case TileId.PotionOrange:
                    return ItemType.Potion;
                case TileId.Crate:
                case TileId.CrateLayer1:
                case TileId.CrateLayer2:
                case TileId.CrateLayer3:
                    return ItemType.Crate;
                case TileId.Pinata:
                    return ItemType.Pinata;
                case TileId.Balloon:
                    return ItemType.Balloon;
                // Some tile names differ from their item names: LightBulb gives ClockBird,
                // EasterEgg gives SwimQuan, Soda4 and Soda5 give Doll, and GiantDuck gives
                // BigBird. Keep these pairs as written when adding cases.
                case TileId.LightBulb:
                    return ItemType.ClockBird;
                case TileId.CanToss:
                    return ItemType.CanToss;
                case TileId.EasterEgg:
                    return ItemType.SwimQuan;
                case TileId.GiantPinata:
                    return ItemType.GiantPinata;
                // Both generator tiles give the one BalloonGenerator type.
                case TileId.BalloonGenerator1:
                case TileId.BalloonGenerator2:
                    return ItemType.BalloonGenerator;
                case TileId.Soap:
                    return ItemType.Soap;
                case TileId.MoleItem:
                    return ItemType.Mole;
                case TileId.PenguinItem:
                    return ItemType.Penguin;
                case TileId.BarrelItem:
                    return ItemType.Barrel;
                case TileId.CoconutItem:
                    return ItemType.Coconut;
                // Direction is dropped here: horizontal and vertical rockets are both Rocket.
                case TileId.RocketHorizantal:
                case TileId.RocketVertical:
                    return ItemType.Rocket;
                case TileId.Bomb:
                    return ItemType.Bomb;
                // The six coloured disco balls all map to MagicBall, the same type that
                // ToItemType(EItemType.DiscoBall) returns.
                case TileId.DiscoBallColor1:
                case TileId.DiscoBallColor2:
                case TileId.DiscoBallColor3:
                case TileId.DiscoBallColor4:
                case TileId.DiscoBallColor5:
                case TileId.DiscoBallColor6:
                    return ItemType.MagicBall;
                case TileId.Oyster:
                    return ItemType.Oyster;
                case TileId.WaterMelon:
                    return ItemType.WaterMelon;
                case TileId.MetalCrate:
                    return ItemType.MetalCrate;
                case TileId.Fish1:
                case TileId.Fish2:
                    return ItemType.Fish;
                case TileId.Honey:
                    return ItemType.Honey;
                // Open and closed diamond states share ItemType.Diamond.
                case TileId.DiamondOpen:
                case TileId.DiamondClose:
                    return ItemType.Diamond;
                case TileId.Flower:
                    return ItemType.Flower;
                case TileId.Stone:
                    return ItemType.Stone;
                case TileId.MagicHat:
                    return ItemType.MagicHat;
                case TileId.ColoredBallon1:
                case TileId.ColoredBallon2:
                case TileId.ColoredBallon3:
                case TileId.ColoredBallon4:
                case TileId.ColoredBallon5:
                case TileId.ColoredBallon6:
                    return ItemType.ColoredBalloon;
                // All 24 coloured crate tiles, six colours at levels 0 to 3, collapse to
                // ColoredCrate. The level-3 ids are listed after the others but map the same way.
                case TileId.ColorCrateYellow0:
                case TileId.ColorCrateYellow1:
                case TileId.ColorCrateYellow2:
                case TileId.ColorCrateRed0:
                case TileId.ColorCrateRed1:
                case TileId.ColorCrateRed2:
                case TileId.ColorCrateBlue0:
                case TileId.ColorCrateBlue1:
                case TileId.ColorCrateBlue2:
                case TileId.ColorCrateGreen0:
                case TileId.ColorCrateGreen1:
                case TileId.ColorCrateGreen2:
                case TileId.ColorCratePurple0:
                case TileId.ColorCratePurple1:
                case TileId.ColorCratePurple2:
                case TileId.ColorCrateOrange0:
                case TileId.ColorCrateOrange1:
                case TileId.ColorCrateOrange2:
                case TileId.ColorCrateYellow3:
                case TileId.ColorCrateRed3:
                case TileId.ColorCrateBlue3:
                case TileId.ColorCrateGreen3:
                case TileId.ColorCratePurple3:
                case TileId.ColorCrateOrange3:
                    return ItemType.ColoredCrate;
                case TileId.GiantDuck:
                    return ItemType.BigBird;
                case TileId.RatHole:
                    return ItemType.MouseHole;
                case TileId.Monster:
                    return ItemType.Monster;
                case TileId.ColorMonster:
                    return ItemType.ColorMonster;
                case TileId.SunGlassCup1:
                    return ItemType.SunGlassFish;
                case TileId.RandomSolid:
                    return ItemType.RandomSolid;
                case TileId.Jelly:
                    return ItemType.Jelly;
                case TileId.Soda4:
                case TileId.Soda5:
                    return ItemType.Doll;
                case TileId.Blaster:
                    return ItemType.Blaster;
                // These five coloured doll tiles become SingleColorDoll, while the plain Doll type
                // comes from Soda4 and Soda5 above.
                case TileId.ColoredDollYellow:
                case TileId.ColoredDollRed:
                case TileId.ColoredDollBlue:
                case TileId.ColoredDollGreen:
                case TileId.ColoredDollPurple:
                    return ItemType.SingleColorDoll;
                case TileId.WallYellow:
                case TileId.WallRed:
                case TileId.WallBlue:
                case TileId.WallGreen:
                case TileId.WallPurple:
                case TileId.WallOrange:
                    return ItemType.Wall;
                // Group1 through Group10 become Group; isGroupId below tests the same span on raw
                // ints.
                case TileId.Group1:
                case TileId.Group2:
                case TileId.Group3:
                case TileId.Group4:
                case TileId.Group5:
                case TileId.Group6:
                case TileId.Group7:
                case TileId.Group8:
                case TileId.Group9:
                case TileId.Group10:
                    return ItemType.Group;
                case TileId.PathCat:
                    return ItemType.PathCat;

                // None and Empty give None explicitly, and default does the same for everything
                // else.
                case TileId.None:
                case TileId.Empty:
                    return ItemType.None;
                default:
                    return ItemType.None;
            }
        }

        /// <summary>
        /// MagicHat is counted as Carrot and MouseHole as Mouse, and every other type is its own
        /// goal type. GetUIGoalImg has icons for Carrot and Mouse but not for MagicHat or
        /// MouseHole, so those two need this conversion first to get an icon.
        /// </summary>
        public static ItemType ToGoalType(this ItemType id)
        {
            if (id == ItemType.MagicHat) { return ItemType.Carrot; } else if (id == ItemType.MouseHole) { return ItemType.Mouse; }
            return id;
        }

        /// <summary>
        /// True for ints from (int)Group1 through (int)Group10 inclusive. This holds only while
        /// those ten TileId members keep consecutive values.
        /// </summary>
        public static bool isGroupId(this int i)
        {
            return i >= (int)TileId.Group1 && i <= (int)TileId.Group10;
        }

        /// <summary>
        /// Inclusive range test over SolidColor1..SolidColor6, which depends on those six ItemType
        /// members having consecutive values.
        /// </summary>
        public static bool isSolidItem(this ItemType itemType)
        {
            return itemType >= ItemType.SolidColor1 && itemType <= ItemType.SolidColor6;
        }

        public static bool IsSolidItem(this TileId tileId)
        {
            return tileId >= TileId.SolidColor1 && tileId <= TileId.SolidColor6;
        }

        /// <summary>
        /// Seperator counts as empty here, and ToItemType(TileId) also sends it to None through its
        /// default branch.
        /// </summary>
        public static bool IsEmpty(this TileId tileId) {
            return tileId == TileId.None || tileId == TileId.Seperator || tileId == TileId.Empty;
        }

        /// <summary>
        /// Only Rocket, Bomb and DiscoBall have item equivalents, and DiscoBall becomes MagicBall.
        /// Any other EItemType, such as Life or Level, gives None.
        /// </summary>
        public static ItemType ToItemType(this EItemType eItemType)
        {
            if (eItemType == EItemType.Rocket) {
                return ItemType.Rocket;
            } else if (eItemType == EItemType.Bomb) {
                return ItemType.Bomb;
            } else if (eItemType == EItemType.DiscoBall)
            {
                return ItemType.MagicBall;
            }

            return ItemType.None;
        }

        /// <summary>
        /// Returns the goal icon file name for an item type, or an empty string for types with no
        /// goal icon, such as Rocket or Bomb.
        /// </summary>
        public static string GetUIGoalImg(this ItemType itemType)
        {
            switch(itemType)
            {
                // The six solid colours use T_S_ icons named by colour, and RandomSolid uses the
                // multicolour T_S_colour.png.
                case ItemType.SolidColor1: return "T_S_yellow.png";
                case ItemType.SolidColor2: return "T_S_red.png";
                case ItemType.SolidColor3: return "T_S_blue.png";
                case ItemType.SolidColor4: return "T_S_green.png";
                case ItemType.SolidColor5: return "T_S_purple.png";
                case ItemType.SolidColor6: return "T_S_orange.png";

                case ItemType.Crate: return "T_box_1.png";
                case ItemType.ColoredCrate: return "T_box.png";
                case ItemType.MetalCrate: return "T_jianguo.png";

                case ItemType.SmallBird: return "T_bird_x.png";
                case ItemType.BigBird: return "T_bird_d.png";
                case ItemType.Balloon: return "T_balloon.png";
                case ItemType.Bubble: return "T_paopao.png";
                case ItemType.Carrot: return "T_mushroom.png";
                case ItemType.ColoredBalloon: return "T_balloon_0.png";
                case ItemType.ClockBird: return "T_birdhouse.png";
                case ItemType.Pinata: return "T_luzhang.png";
                case ItemType.CanToss: return "T_milk.png";
                case ItemType.Jelly: return "T_guodong.png";
                case ItemType.SwimQuan: return "T_quan.png";
                case ItemType.Cage: return "T_box_tie.png";
                case ItemType.GiantPinata: return "T_stone.png";
                case ItemType.Oyster: return "T_fish.png";
                // Doll and SingleColorDoll share one icon, so those two goals look alike.
                case ItemType.Doll:
                case ItemType.SingleColorDoll:
                    return "T_bottle.png";
                case ItemType.WaterMelon: return "T_egg.png";
                case ItemType.RandomSolid: return "T_S_colour.png";
                case ItemType.Mouse: return "T_shu.png";
                case ItemType.Monster: return "T_bai.png";
                case ItemType.ColorMonster: return "T_bai_colour.png";
                case ItemType.Honey: return "T_honey.png";
                case ItemType.Flower: return "T_flower.png";
                case ItemType.MoleHouse: return "T_MoleHouse.png";
                case ItemType.Diamond: return "T_bang.png";
                case ItemType.Wall: return "T_Wall.png";
                case ItemType.Soap: return "T_feizao.png";
                case ItemType.Penguin: return "T_qie.png";
                case ItemType.Stone: return "T_StoneWall.png";
                case ItemType.Ufo: return "E_ufo-ufo.png";
                default:
                    {
                        return "";
                    }
            }
        }
    }
}
