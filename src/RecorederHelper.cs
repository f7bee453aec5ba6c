/*
 * Provides a lazily created singleton whose record and send methods have no body, plus a per-game
 * board snapshot type. GamePlayInfoData sizes a table with one row per cell and four integer
 * fields. initData fills it by reading LevelManager's cells row by row, storing item type, colour
 * match type, a zero, and either the rocket's orientation or the cell's bubble flag.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class RecorederHelper
    {
        static RecorederHelper _Instance = null;
        private List<GamePlayInfoData> levelGamePlayInfoList = null;

        public static RecorederHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new RecorederHelper();
                }
                return _Instance;
            }
        }
        /// <summary>
        /// 清除所有的玩法数据
        /// </summary>
        public void ClearAllPlayInfo()
        {

        }

        /// <summary>
        /// 发送游戏过程中玩法提示
        /// </summary>
        public void SendGamePlayInfo()
        {

        }

        /// <summary>
        /// 记录当前游戏的
        /// </summary>
        public void RecordCurGamePlayInfo(string info = null)
        {

        }
    }

    /// <summary>
    /// 单场游戏的完整复盘信息
    /// </summary>
    public class GamePlayInfoData
    {
        int cols;
        int rows;
        public int[,] itemsData;


        public GamePlayInfoData(int cols, int rows)
        {
            this.cols = cols;
            this.rows = rows;
            // One row per cell, indexed cols * y + x. Example: with 9 columns, cell (2, 3) is row
            // 29.
            itemsData = new int[cols * rows, 4];

        }

        /// <summary>
        /// 置状态
        /// </summary>
        public void initData()
        {
            LevelManager instance = LevelManager.Instance;
            LevelDataManager DataInstance = LevelDataManager.Instance;
            for (int y = 0; y < rows; y++)
            {
                for (int x = 0; x < cols; x++)
                {
                    // LevelManager's cells are indexed [x][y], so x selects the column array.
                    Cell cell = instance.cells[x][y];

                    // Cells without an item keep the zeros the new array starts with.
                    if (cell.HasItem)
                    {
                        Item item = cell.curItem;
                        itemsData[cols * y + x, 0] = (int)item.GetItemType();
                        itemsData[cols * y + x, 1] = (int)item.GetColorMatchType();
                        itemsData[cols * y + x, 2] = 0;

                        // Field 3 depends on type: for rockets 0 means horizontal and 1 vertical,
                        // and for other items it is 1 when the cell has a bubble.
                        if (item.GetItemType() == ItemType.Rocket)
                        {
                            if ((item as RocketItem).isHRocket)
                            {
                                itemsData[cols * y + x, 3] = 0; //横火箭
                            }
                            else
                            {
                                itemsData[cols * y + x, 3] = 1;// 竖火箭
                            }
                        }
                        else
                        {
                            itemsData[cols * y + x, 3] = cell.hasBubble ? 1 : 0;
                        }
                    }
                }
            }
        }
    }

}
