/*
 * Fall rules for boards where items move toward higher X instead of downward. SetFillings picks,
 * for each row y, the lowest-X existing cell with no existing left neighbour as the refill entry.
 * It also links every existing cell to the next existing cell to its right, and marks the cell as
 * floor when there is none. The position helpers move pieces along x only, and a fall ends once x
 * passes the target.
 */
using UnityEngine;

namespace IxroLia
{
	public class RightFallHelper : IFallHelper
	{
		private float _fallPointX;
		private float _fallPointX2;

		public RightFallHelper()
		{
		}

		public Cell FindFirstExistingBottomCell(Cell[][] cells, Cell cell)
		{
			// Scans right from x+1 to the last column, crossing cells that don't exist. Returns
			// null at the right edge or when nothing exists further right.
			int wMax = LevelManager.Instance.GetWdith() - 1;
			int x = cell.X;
			if (x == wMax)
			{
				return null;
			}
			int y = cell.Y;
			for (int i = x + 1; i <= wMax; ++i)
			{
				Cell tempCell = cells[i][y];
				if (tempCell.Exists)
				{
					return tempCell;
				}
			}
			return null;
		}

		public void SetFillings()
		{
			LevelManager levelManager = LevelManager.Instance;
			int w = levelManager.GetWdith();
			Cell[][] cells = levelManager.cells;
			Cell[] fillingCells = levelManager.fillingCells;
			// Cleared first so rows with no entry cell stay null.
			for (int i = 0, len = fillingCells.Length; i < len; ++i)
			{
				fillingCells[i] = null;
			}     

			foreach (Cell tempCell in levelManager.ExistCells)
			{
				int x = tempCell.X;
				int y = tempCell.Y;

				Cell cell = null;
				if (x >= 1)
				{
					cell = cells[x - 1][y];
				}
				if (cell == null || cell.Exists == false)
				{
					Cell tempFilling = fillingCells[y];
					// Keeps the smallest X per row. Example: if cells at x 0 and x 3 in one row
					// both lack a left neighbour, x 0 wins.
					if (tempFilling == null || tempFilling.X > x)
					{
						fillingCells[y] = tempCell;
					}
				}

				tempCell.FirstExistingBottomCell = FindFirstExistingBottomCell(cells, tempCell);
				tempCell.IsFloor = tempCell.FirstExistingBottomCell == null;
			}

		}

		public bool IsPosSuit(float x, float y)
		{
			// True while x is left of -481, which is the spawn x plus 16.
			return x < _fallPointX2;

		}

		public Vector3 GetSuitPos(Vector3 pos)
		{
			pos.x -= 80f;
			return pos;
		}

		public void Init()
		{
			_fallPointX = -497f;
			_fallPointX2 = _fallPointX + 16f;
		}

		public Vector3 GetDefaultPos(Vector3 pos)
		{
			pos.x = _fallPointX;
			return pos;
		}

		public Vector3 GetDefaultFillingPos(Vector3 pos)
		{
			pos.x -= 160f;
			return pos;
		}

		public bool IsXFaller()
		{
			return true;
		}

		public void FixFallEndIndex(Item curItem, Cell currentCell)
		{
			// Gives a resting item to the right a bounce with UpEffect, then queues the landing
			// cell for re-sorting.
			Cell rightCell = currentCell.RightCell;
			if (rightCell != null)
			{
				if (rightCell.HasItem)
				{
					Item itemAtRightCell = rightCell.curItem;
					if (itemAtRightCell.Dropping == false)
					{
						itemAtRightCell.UpEffect();
					}
				}					
			}
			ReSortCellManager.Instance.AddCell(currentCell);
		}

		public Vector3 GetFallPos(Vector3 pos,float speed)
		{
			pos.x += speed;
			return pos;
		}

		public bool IsFallEnd(Vector3 pos, Vector3 target)
		{
			// Strictly greater, so landing exactly on target.x does not yet end the fall.
			return pos.x > target.x;
		}

		public int GetClipType()
		{
			return 4;
		}


		public float GetClipValue(Vector3 pos)
		{
			// Works out to pos.x + 60; for example, x = -497 gives -437.
			return pos.x + 80f - 0.5f * 40f;
		}

	}
}
