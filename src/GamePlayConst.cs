/*
 * Shared gameplay constants: cell size and its fractions, per-level caps, direction indices and
 * level thresholds.
 */
namespace IxroLia
{
    public class GamePlayConst
    {
        /// <summary>
        /// A cell is 80 by 80; the _2, _4 and _8 values are a half, a quarter and an eighth of 80.
        /// </summary>
        public const int CELL_W = 80;
        public const int CELL_H = 80;
        public const int CELL_W_2 = 40;
        public const int CELL_H_2 = 40;
        public const int CELL_H_4 = 20;
        public const int CELL_H_8 = 10;

        public const int MAX_GOAL = 4;
        public const int MAX_STAR = 3;
        public const int MAX_PROPS = 4;

        /// <summary>
        /// Direction indices run from 0 to 7 and MAX_DIR counts them. The indices below DIR_LIMIT
        /// are the four straight directions; the rest are diagonals.
        /// </summary>
        public const int LEFT = 0;
        public const int RIGHT = 1;
        public const int DOWN = 2;
        public const int UP = 3;
        public const int LEFT_UP = 4;
        public const int RIGHT_UP = 5;
        public const int LEFT_DOWN = 6;
        public const int RIGHT_DOWN = 7;
        public const int MAX_DIR = 8;
        public const int DIR_LIMIT = 4;

        public const int GIVE_ITEM_LEVEL = 8;
        public const int GIVE_ITEM_LEVEL2 = 16;
        public const int GIVE_ITEM_LEVEL3 = 19;
        public const int GIVE_ITEM_LEVEL4 = 20;
        public const int GIVE_ITME_MAX_COUNT = 5;

        public const int ROCKET_LIMIT_LEVEL = 2;
        public const int BOMB_LIMIT_LEVEL = 3;
        public const int DISBALL_LIMIT_LEVEL = 4;
    }
}
