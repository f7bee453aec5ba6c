/*
 * Converts level configuration stored as XData trees into CellGroup and ItemData objects, and
 * reads single cell fields by fixed positional indices. A group entry holds name, ratio, generate
 * count, items, conditions, drop interval, drop positions and two flags at indices 0 to 8. An item
 * holds an id, a ratio and a detail list. A cell holds item, bubble, receive, fall, group, link
 * and bind-effect values. ToCellGroup drives BuildGroupItems, BuildGroupCondtions and
 * BuildGroupDropPosList, and item entries are filled through ToItemData.
 */
using System;
using System.Collections.Generic;

namespace IxroLia
{
    public static class LevelBuildTools
    {
        //配文件一级下标
        const int Group_Name_Index = 0;
        const int Group_Ratio_Index = 1;
        const int Group_Generate_Index = 2;
        const int Group_Items_Index = 3;
        const int Group_Conditions_Index = 4;
        const int Group_DropPosList_Index = 6;
        const int Group_DropInterval_Index = 5;
        const int Group_UseForDrop_Index = 7;
        const int Group_DelteWhenGoal_Index = 8;
        //配置文件2级下标
        const int Item_Id_Index = 0;
        const int Item_Ratio_Index = 1;
        const int Item_Detail_Index = 2;
        //配置文件cell下标
        const int Cell_Item_index = 0;
        const int Cell_Bubble_index = 1;
        const int Cell_Receive_index = 2;
        const int Cell_Fall_index = 3;
        const int Cell_Group_index = 4;
        const int Cell_LinkId_index = 5;
        const int Cell_BindEffect_index = 6;


        /// <summary>
        /// Looks up the cell at j,k in a flat list through GameTools.GetCellIndex with the grid
        /// width and height. An index outside the list throws from the List indexer.
        /// </summary>
        public static XData GetCellData(this List<XData> data, int j, int k, int w, int h) {
            int index = GameTools.GetCellIndex(j, k, w, h);
            return data[index];
        }
  
        public static void ToCellGroup(this XData gData, CellGroup cellGroup) {
            cellGroup.groupId = gData.GetInt(Group_Name_Index);
            int ratio = gData.GetInt(Group_Ratio_Index);
            // The ratio is clamped to 0..100 and then 0 is raised to 1, so the stored range is
            // 1..100. For example, -5 becomes 1, 0 becomes 1 and 150 becomes 100.
            ratio = Math.Max(0, Math.Min(100, ratio));
            if (ratio == 0) {
                ratio = 1;
            }
            cellGroup.ratio = ratio;
            cellGroup.maxGenPreTurn = gData.GetInt(Group_Generate_Index);
            cellGroup.dropInterval = gData.GetInt(Group_DropInterval_Index);
            cellGroup.isDropGroup = gData.GetInt(Group_UseForDrop_Index) > 0;
            cellGroup.StopWhenGoalComplete = gData.GetInt(Group_DelteWhenGoal_Index) > 0;

            // Items, conditions and drop positions are built after the scalar fields, so groupId
            // is already set when BuildGroupItems copies it into every item.
            BuildGroupItems(cellGroup, gData.GetXDataList(Group_Items_Index));
            BuildGroupCondtions(cellGroup, gData.GetIntList(Group_Conditions_Index));
            BuildGroupDropPosList(cellGroup, gData.GetIntList(Group_DropPosList_Index));

        }

        /// <summary>
        /// Fills parallel arrays with each item's ratio and a running total in _baseWeights. Ratios
        /// 3, 0, 5 become 3, 1, 5 (ToItemData raises 0 to 1), giving weights 3, 4, 9. An empty list
        /// yields zero-length arrays. FixRatio runs after every item is in place.
        /// </summary>
        public static void BuildGroupItems(CellGroup group, List<XData> cells) {
            int count = cells.Count;
            group.baseitems = new ItemData[count];
            group._baseRatios = new int[count];
            group._baseWeights = new int[count];
            int weights = 0;
            for (int i = 0; i < count; i++) {
                ItemData itemData = group.baseitems[i] = ItemDataFactory.GetItemData();
                XData cell = cells[i];
                cell.ToItemData(itemData);
                group._baseRatios[i] = itemData.ratio;
                weights += itemData.ratio;
                group._baseWeights[i] = weights;
                itemData.groupId = group.groupId;
                int tileId = (int)itemData.tileId;
                // Tile ids 41 to 45 are passed to TryAddDuck and 104 to 109 to TryAddBalloon; any
                // other id registers nothing extra.
                if (tileId >= 41 && tileId <= 45) {
                    group.TryAddDuck(itemData.tileId);
                }
                else if (tileId >= 104 && tileId <= 109) {
                    group.TryAddBalloon(itemData.tileId);
                }
            }
            group.FixRatio();
        }

        public static void BuildGroupCondtions(CellGroup group, List<int> cons) {
            if (!UtilTools.IsEmpty(cons)) {
                int len = cons.Count;
                // Conditions are read as triples, and integer division drops any leftover values:
                // 7 ints give 2 conditions and the seventh is ignored. When UtilTools.IsEmpty
                // reports the list empty, conditions is left as it was.
                int tcount = (len / 3);
                group.conditions = new GroupCondition[tcount];
                for (int i = 0; i < tcount; i++) {
                    GroupCondition con = group.conditions[i] = new GroupCondition();
                    con.SetData(cons[i * 3], cons[i * 3 + 1], cons[i * 3 + 2]);
                }
            }
        }

        public static void BuildGroupDropPosList(CellGroup group, List<int> posList) {
            if (!UtilTools.IsEmpty(posList)) {
                // Drop positions are copied into a new array; when the list is empty, the existing
                // dropPositions stays unchanged.
                group.dropPositions = posList.ToArray();
            }
        }

        public static int GetItemId(this XData xData) {
            return xData.GetInt(Item_Id_Index);
        }

        public static XData GetCellItemData(this XData xData) {
            return xData.GetXData(Cell_Item_index);
        }

        public static int GetCellItemId(this XData xData) {
            return xData.GetCellItemData().GetItemId();
        }

        public static int GetBubbleCount(this XData xData) {
            return xData.GetInt(Cell_Bubble_index);
        }

        public static int GetCellReceiveFlag(this XData xData) {
            return xData.GetInt(Cell_Receive_index);
        }

        public static int GetCellFallFlag(this XData xData) {
            return xData.GetInt(Cell_Fall_index);
        }

        public static int GetCellGroupFlag(this XData xData) {
            return xData.GetInt(Cell_Group_index);
        }

        public static List<int> GetItemDetail(this XData xData) {
            return xData.GetIntList(Item_Detail_Index);
        }

        public static int GetCellLinkId(this XData xData) {
            return xData.GetInt(Cell_LinkId_index);
        }

        public static int GetCellBindEffect(this XData xData) {
            return xData.GetInt(Cell_BindEffect_index);
        }

        /// <summary>
        /// Only a ratio of exactly 0 is raised to 1. The detail is attached only when its list is
        /// non-empty; otherwise itemData.detail is not assigned here.
        /// </summary>
        public static void ToItemData(this XData xData, ItemData itemData) {
            int tileId = xData.GetInt(Item_Id_Index);
            itemData.tileId = (TileId)tileId;
            itemData.type = EnumTools.ToItemType(itemData.tileId);
            itemData.ratio = xData.GetInt(Item_Ratio_Index);
            if(itemData.ratio == 0) {
                itemData.ratio = 1;
            }
            List<int> detail = xData.GetItemDetail();
            if (!UtilTools.IsEmpty(detail)) {
                ItemDetail itemDetal = ItemDataFactory.GetItemDetail();
                itemDetal.detailData = detail;
                itemData.detail = itemDetal;
            }
        }

        /// <summary>
        /// 关卡文件名
        /// </summary>
        public static string ToLevelStr(this int i) {
            // Appends .txt to the level number, for example 12 becomes "12.txt".
            return i + ".txt";
        }

        public static string ToLevelBStr(this int i) {
            return i + ".txt";
        }

        /// <summary>
        /// 关卡名字
        /// </summary>
        public static string ToLevelNameStr(this int i) {
            return StrTools.GetNumStr(i);
        }

        public static string ToLevelBNameStr(this int i) {
            return StrTools.GetNumStr(i);
        }

    }

    public class LevelBuilder
    {

        public static bool UserPlayedALevel { get; set; }
        public LevelBuilder() { }

    }
}
