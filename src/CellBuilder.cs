/*
 * Builds the level's grid of Cell objects from a list of XData records. Build first scans column 0
 * for a separator tile. If one is found, the rows past it go into per-column ItemData queues and
 * the live grid height shrinks to the separator's row. BuildCells then runs a fixed sequence. Init
 * fetches the singletons and a fresh RealCells array. Every slot is filled, then coordinates and
 * per-cell data are set. Neighbours and link cells can only be wired after that, because they read
 * other slots. Finally fill groups are registered for the filling cells.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	public class CellBuilder
	{
		private int _width;
		private int _height;

		/// <summary>
		/// Height of the source data, including any rows past the separator; data lookups keep
		/// using it even though the grid uses realHeight.
		/// </summary>
		private int _srcHeight;
		private LevelDataManager _dM;

		private LevelManager _lM;
		private Cell[][] _cells;
		private bool hasSeperator = false;
		public CellBuilder()
		{
			
		}
		/// <summary>
		/// Must run before the other build steps, since they all read _width, _height and _cells
		/// set here.
		/// </summary>
		void Init(int srcHeight)
		{
			_srcHeight = srcHeight;
			_dM = LevelDataManager.Instance;
			_width = _dM.width;
			_height = _dM.realHeight;
			_lM = LevelManager.Instance;
			_lM.ReNewCells();
			_cells = _lM.RealCells;
		}
		public void BuildCells(List<XData> data, int srcHeight)
		{
			Init(srcHeight);
			NewAllCells();
			BuildAllCells(data);
			SetCellNeigbours(_cells);
			_lM.FillCells(false);
			SetFillings();
			SetPreCells(data);
		}

		void SetPreCells(List<XData> data)
		{
		}

		/// <summary>
		/// Registers every drop group on the filling cells. For each column key (Y when IsXFaller,
		/// else X), a group with a positive dropInterval goes into intervelFillGroups. Any other
		/// group goes into fillGroups together with a running total in fillWeights. Example: groups
		/// with ratio 3 then 5 on the same column give fillWeights [3, 8] and fillGroups [idA,
		/// idB].
		/// </summary>
		void SetFillings()
		{
			Cell[] cells = _lM.fillingCells;
			int length = cells.Length;
			FallHelper.Instance.SetFillings();
			_lM.hasIntervalGroups = false;
			CellGroup[] cellGroups = LevelDataManager.Instance.cellGroups;
			int cellDefineCount = cellGroups.Length;
			List<int>[] intervelFillGroups = _lM.intervelFillGroups;
			List<int>[] fillGroups = _lM.fillGroups;
			List<int>[] fillWeights = _lM.fillWeights;
			for (int i = 0; i < cellDefineCount; i++)
			{
				CellGroup group = cellGroups[i];
				int groupId = group.groupId;
				if (group.isDropGroup)
				{
					if(group.dropInterval > 0){
						// Set for any drop group with an interval, even if no filling cell matches
						// its drop positions.
						_lM.hasIntervalGroups = true;
					}
					int[] dropPositions = group.dropPositions;
					bool hasDrop = dropPositions != null && dropPositions.Length > 0;
					for (int j = 0; j < length; j++)
					{
						Cell filling = cells[j];
						if (filling == null)
						{
							continue;
						}
						// Marked before the drop-position filter, so a cell skipped below is still
						// flagged as filling.
						filling.isFilling = true;
						int xy = FallHelper.Instance.IsXFaller() ? filling.Y : filling.X;

						// With no drop positions the group applies to every filling cell;
						// otherwise only to cells whose column key is listed.
						if (hasDrop)
						{
							bool found = false;
							int dcount = dropPositions.Length;
							for (int k = 0; k < dropPositions.Length; k++)
							{
								int dropPos = dropPositions[k];
								if (dropPos == xy)
								{
									found = true;
									break;
								}
							}
							if (!found)
							{
								continue;
							}
						}
						if (group.dropInterval > 0)
						{
							List<int> dg = intervelFillGroups[xy];
							dg.Add(groupId);
						}
						else
						{
							List<int> fillGroup = fillGroups[xy];
							List<int> ratioGroup = fillWeights[xy];
							int ratio = group.ratio;
							int weight = 0;
							if (ratioGroup.Count > 0)
							{
								int lastIndex = ratioGroup.Count - 1;
								weight = ratioGroup[lastIndex];
							}
							// Each entry holds the cumulative sum of ratios so far, not the
							// group's own ratio.
							weight += ratio;
							ratioGroup.Add(weight);
							fillGroup.Add(groupId);
						}
					}
				}
			}
		}

		void BuildAllCells(List<XData> data)
		{
			// Halving and parity centre the grid: width 9 gives hWidth 4 and XOffset 1, so PosX
			// runs from -4 to 4. Width 8 gives PosX -4 to 3 with XOffset 0.
			int hWidth = _width >> 1;
			int wWidth = _width & 1;
			int hHeight = _height >> 1;
			int wHeight = _height & 1;
			for (int x = 0; x < _width; x++)
			{
				for (int y = 0; y < _height; y++)
				{
					Cell cell = _cells[x][y];
					cell.X = x;
					cell.Y = y;

					cell.PosX = x - hWidth;
					cell.PosY = y - hHeight;
					cell.XOffset = (sbyte)wWidth;
					cell.YOffset = (sbyte)wHeight;
					// Row-major index, e.g. width 9, cell (2,3) gives 29.
					cell.Index = (ushort)(y * _width + x);

					// Uses _srcHeight, so the data layout is read with the full source height even
					// when the grid is cut at a separator.
					XData cellData = LevelBuildTools.GetCellData (data, x, y, _width, _srcHeight);
					BuildCell (cell, cellData);
				}
			}
		}

		void NewAllCells()
		{
			for (int x = 0; x < _width; x++)
			{
				for (int y = 0; y < _height; y++)
				{
					_cells[x][y] = CellTools.GetNewCell ();
				}
			}
		}

		/// <summary>
		/// Neighbour slots: 0 is x-1, 1 is x+1, 2 is y-1, 3 is y+1, 4 is (x-1,y+1), 5 is (x+1,y+1),
		/// 6 is (x-1,y-1), 7 is (x+1,y-1). Slots past the grid edge are not assigned here.
		/// </summary>
		void SetCellNeigbours(Cell[][] cells)
		{
			for (int x = 0; x < _width; x++)
			{
				for (int y = 0; y < _height; y++)
				{
					Cell cell = cells [x] [y];
					Cell[] neigbours = cell.neigbours;
					if(x >= 1){
						neigbours[0] = cells[x - 1][y];
						if(y >= 1){
							neigbours[6] = cells[x - 1][y - 1];
						}
						if (y < _height - 1) {
							neigbours[4] = cells[x - 1][y + 1];
						}
					}
					if (x < _width - 1) {
						neigbours[1] = cells[x + 1] [y];
						if(y >= 1){
							neigbours[7] = cells[x + 1] [y - 1];
						}
						if (y  < _height - 1) {
							neigbours[5] = cells[x + 1][y + 1];
						}
					}
					if (y >= 1) {
						neigbours[2] = cells[x][y - 1];
					}
					if (y < _height - 1) {
						neigbours[3] = cells[x][y + 1];
					}

					// LinkCellId is one-based, with 0 meaning no link. Example at width 9: id 30
					// becomes 29, giving tx 2, ty 3, which is the cell whose Index is 29.
					int linkCellId = cell.LinkCellId;
					if(linkCellId != 0){
						linkCellId--;
						int tx = linkCellId % _width;
						int ty = linkCellId / _width;
						Cell linkCell = cells[tx][ty];
						if(linkCell != null){
							cell.LinkCell = linkCell;
							linkCell.IsLinekCell = true;
						}else{
							cell.LinkCellId = 0;
						}
					}
				}
			}
		}

		public void Build(List<XData> data)
		{
			int count = data.Count;
			LevelDataManager dataM = LevelDataManager.Instance;
			int width = dataM.width;
			int height = dataM.height;
			hasSeperator = false;
			int srcHeight = height;
			// Only column 0 is checked, so a separator tile counts only in the first column.
			for (int y = 0; y < height; y++)
			{
				XData cellData = LevelBuildTools.GetCellData(data, 0, y, width, height);
				if(cellData != null){
					XData cellItemData = LevelBuildTools.GetCellItemData(cellData);
					TileId tileId = (TileId)LevelBuildTools.GetItemId(cellItemData);
					if(tileId == TileId.Seperator){
						hasSeperator = true;
						//含义：第原始height行是分割线
						dataM.realHeight = height = y;
						break;
					}
				}
			}

			if(hasSeperator){
				dataM.ReNewDefCells(width);
				List<Queue<ItemData>> temp = dataM.preDefCells;
				//把下半部分数据搞到预生成队列
				for (int j = 0; j < width; j++)
				{
					Queue<ItemData> datas = new Queue<ItemData>();
					temp.Add(datas);
					// Starts one past the separator row, which is itself skipped. Example:
					// srcHeight 12 with the separator at row 9 queues rows 10 and 11 for each
					// column. Cells with no item type add nothing to the queue.
					for (int i = height + 1; i < srcHeight; i++)
					{
						XData tData = LevelBuildTools.GetCellData (data,j, i, width, srcHeight);
						XData tItemData = LevelBuildTools.GetCellItemData (tData);
						ItemData itemData = GetItemData (tItemData);
						if (itemData != null) {
							datas.Enqueue (itemData);
						}
					}
				}
			}else {
				dataM.ClearPreDef();
			}

			BuildCells(data, srcHeight);
		}

		Cell FindFirstExistingBottomCell (Cell[][] cells, Cell cell)
		{
			return FallHelper.Instance.FindFirstExistingBottomCell (cells, cell);
		}

		/// <summary>
		/// Returns null when the tile id maps to ItemType.None; otherwise it creates the item data,
		/// copies the cell's fields into it and adjusts it by group info.
		/// </summary>
		private ItemData GetItemData (XData cellItemData)
		{
			LevelDataManager _dataM = LevelDataManager.Instance;
			int itemId = LevelBuildTools.GetItemId(cellItemData);
			TileId tileId = (TileId)itemId;
			ItemType itemType = EnumTools.ToItemType (tileId);
			if (itemType != ItemType.None) {
				ItemData itemData = ItemDataFactory.GetItemData (itemType, tileId, 0);
				LevelBuildTools.ToItemData(cellItemData, itemData);
				ItemDataFactory.FixByGroupInfo(itemData);
				return itemData;
			}
			return null;
		}

		/// <summary>
		/// Any nonzero flag reads as true. A cell exists whenever its item id is nonzero. A fruit
		/// basket tile still exists but gets no Item created here.
		/// </summary>
		public void BuildCell (Cell cell, XData cellData, bool firstBuild = true)
		{
			XData cellItemData = LevelBuildTools.GetCellItemData(cellData);
			int bubbleCount = LevelBuildTools.GetBubbleCount(cellData);
			cell.IsDropCell = LevelBuildTools.GetCellFallFlag(cellData) == 0 ? false : true;
			cell.IsReceiveCell = LevelBuildTools.GetCellReceiveFlag (cellData) == 0 ? false : true;
			cell.FillGroupId = LevelBuildTools.GetCellGroupFlag (cellData);
			cell.LinkCellId = LevelBuildTools.GetCellLinkId (cellData);
			cell.BindEffectId = LevelBuildTools.GetCellBindEffect (cellData);
			if (bubbleCount > 0) {
				cell.AddBubble(false);
			}
			int itemId = LevelBuildTools.GetItemId(cellItemData);
			cell.Exists = itemId == 0 ? false : true;
			if (cell.Exists) {
				LevelManager lM = LevelManager.Instance;
				LevelDataManager _dataM = LevelDataManager.Instance;
				if (itemId != (int)TileId.FruitBasket_Tile) {
					ItemData itemData = GetItemData(cellItemData);
					Item item = ItemFactory.CreateItem (itemData);
					cell.SetItem (item);
					item.SetCell (cell);
					lM.OnItemCreate (cell.curItem);
				}
				// On a rebuild (firstBuild false), a cell already in ExistCells is not added
				// again, which prevents duplicates.
				if (firstBuild || !lM.ExistCells.Contains (cell)){
					if (CellSuitForShow (cell)) {
						lM.ExistCells.Add (cell);
					}
				}
			}
		}

		/// <summary>
		/// Without scrolling every cell is shown. With scrolling only cells with Y at or above
		/// GetHeight() - ShowHeight are shown. Example: height 20 and ShowHeight 9 admit Y from 11
		/// upward.
		/// </summary>
		bool CellSuitForShow (Cell cell)
		{
			if (!_lM.CanScroll ()) {
				return true;
			}
			return cell.Y >= _lM.GetHeight () - _lM.ShowHeight;
		}
	}
}
