/*
 * Numbers every tile kind a level file can hold, so each value must equal the number stored in the
 * level data. Casting a number that has no name here gives an unnamed TileId value rather than an
 * error.
 */
namespace IxroLia
{
    /// <summary>
    /// Tile ids in level files. Pinned by the code: 0 no cell, SolidColor1..6 and Group1..10 contiguous,
    /// Duck1..5 = 41..45, DiscoBallColor1..6 = 84..89 (MatchType order), ColoredBallon1..6 = 104..109.
    /// Colour variants run Yellow, Red, Blue, Green, Purple, Orange like MatchType.
    /// </summary>
    public enum TileId
    {
        /// <summary>
        /// None is also default(TileId), so a value that was never set reads as no cell.
        /// </summary>
        None = 0, SolidColor1 = 1, SolidColor2 = 2, SolidColor3 = 3, SolidColor4 = 4, SolidColor5 = 5,
        SolidColor6 = 6, Empty = 7, Seperator = 8, FruitBasket_Tile = 9, RandomSolid = 10, Group1 = 11,
        Group2 = 12, Group3 = 13, Group4 = 14, Group5 = 15, Group6 = 16, Group7 = 17, Group8 = 18,
        Group9 = 19, Group10 = 20, RocketHorizantal = 21, RocketVertical = 22, Bomb = 23,
        /// <summary>
        /// Numbers 25 to 30 have no name; Crate and its three layer ids run on from 31.
        /// </summary>
        MagicRocket = 24, Crate = 31, CrateLayer1 = 32, CrateLayer2 = 33, CrateLayer3 = 34,
        Balloon = 35, Pinata = 36, GiantPinata = 37, LightBulb = 38, CanToss = 39, EasterEgg = 40,
        Duck1 = 41, Duck2 = 42, Duck3 = 43, Duck4 = 44, Duck5 = 45, GiantDuck = 46, Frame = 47,
        MagicHat = 48, Jelly = 49, Honey = 50, Oyster = 51, WaterMelon = 52, MetalCrate = 53,
        Fish1 = 54, Fish2 = 55, SunGlassCup1 = 56, BalloonGenerator1 = 57, BalloonGenerator2 = 58,
        DiamondOpen = 59, DiamondClose = 60, Monster = 61, ColorMonster = 62, RatHole = 63, Flower = 64,
        Blaster = 65, Soap = 66, MoleItem = 67, PenguinItem = 68, MoleHouse = 69, BarrelItem = 70,
        Stone = 71, PathCat = 72, UfoItem = 73, HanoiItem = 74, GiftItem = 75, CoconutItem = 76,
        /// <summary>
        /// Numbers 79 to 83 have no name, and neither do 102 and 103 between the walls and
        /// ColoredBallon1.
        /// </summary>
        Soda4 = 77, Soda5 = 78, DiscoBallColor1 = 84, DiscoBallColor2 = 85, DiscoBallColor3 = 86,
        /// <summary>
        /// Potions 90-95 and walls 96-101 follow the colour order, so the colour index is the id
        /// minus the first id of its run: PotionGreen is 93 - 90 = 3, the fourth colour, Green.
        /// </summary>
        DiscoBallColor4 = 87, DiscoBallColor5 = 88, DiscoBallColor6 = 89, PotionYellow = 90,
        PotionRed = 91, PotionBlue = 92, PotionGreen = 93, PotionPurple = 94, PotionOrange = 95,
        WallYellow = 96, WallRed = 97, WallBlue = 98, WallGreen = 99, WallPurple = 100,
        WallOrange = 101, ColoredBallon1 = 104, ColoredBallon2 = 105, ColoredBallon3 = 106,
        /// <summary>
        /// Dolls stop at Purple 114 with no Orange, which leaves 115 to 119 without a name.
        /// </summary>
        ColoredBallon4 = 107, ColoredBallon5 = 108, ColoredBallon6 = 109, ColoredDollYellow = 110,
        ColoredDollRed = 111, ColoredDollBlue = 112, ColoredDollGreen = 113, ColoredDollPurple = 114,
        /// <summary>
        /// Colour crates come as four layers of six colours each: id = 120 + 6 × layer + colour
        /// index, so ColorCrateBlue2 = 120 + 12 + 2 = 134.
        /// </summary>
        ColorCrateYellow0 = 120, ColorCrateRed0 = 121, ColorCrateBlue0 = 122, ColorCrateGreen0 = 123,
        ColorCratePurple0 = 124, ColorCrateOrange0 = 125, ColorCrateYellow1 = 126, ColorCrateRed1 = 127,
        ColorCrateBlue1 = 128, ColorCrateGreen1 = 129, ColorCratePurple1 = 130, ColorCrateOrange1 = 131,
        ColorCrateYellow2 = 132, ColorCrateRed2 = 133, ColorCrateBlue2 = 134, ColorCrateGreen2 = 135,
        ColorCratePurple2 = 136, ColorCrateOrange2 = 137, ColorCrateYellow3 = 138, ColorCrateRed3 = 139,
        ColorCrateBlue3 = 140, ColorCrateGreen3 = 141, ColorCratePurple3 = 142, ColorCrateOrange3 = 143,
    }
}
