/*
 * Picks sprites for each cell entity's border slots from whether the cell and its neighbours
 * exist. Every cell draws its centre slot 5, edge slots 2 and 4, and corner slot 1. Cells in the
 * last column also draw slots 6 and 3, and cells in the last row draw 8 and 7, so each gap between
 * cells is drawn by one entity. Neighbour indices follow CellBuilder's layout: slot 0 is x-1, 2 is
 * y-1 and 6 is (x-1,y-1). So "right" and "top" here name those neighbours regardless of on-screen
 * direction.
 */
using UnityEngine;

namespace IxroLia
{
	public class CellEntityBuilder
	{
		public CellEntityBuilder()
		{

		}
		/// <summary>
		/// Fifteen sprite names, indexed by the selectors below; index 4 is also the centre fill.
		/// </summary>
		static string [] BorderImages = new string[15]{"b1.png", "b2.png", "b3.png", "b4.png", "b5.png", "b6.png", "b7.png", "b8.png", "b9.png"
			, "b21.png", "b22.png", "b13.png", "b12.png", "b10.png", "b11.png"};
		public static void Build ()
		{
			LevelManager lM = LevelManager.Instance;
			Cell[][] realCells = lM.RealCells;
			int width = lM.GetWdith ();
			int height = lM.GetHeight ();
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Cell cell = realCells [x][y];
					CellEntity entity = LevelEntityManager.Instance.GetCellEntity (cell);
					bool exists = cell.Exists;
					Cell[] cells = cell.neigbours;
					// A neighbour counts as present when CellTools.isEmpty reports false for it.
					bool top = !CellTools.isEmpty(cells[2]);
					bool right = !CellTools.isEmpty(cells[0]);
					bool rightTop = !CellTools.isEmpty(cells[6]);
					//填充每个格子的中间格子，这个格子是三个线条拼成的一个田字形
					if (exists) {
						entity.FillBorderSpace (5, BorderImages[4]);
					}
					//填充每个格子的上下边框，表示横向的线条，如“ーーー”
					entity.FillBorderSpace (2, SelectLineGap (exists, top));
					//填充每个格子的左右边框，表示纵向的线条，如“|||”
					entity.FillBorderSpace (4, SelectColumnGap (right, exists));
					//填充每个格子的左上角边框，表示弯曲的四种线条，如“⌐ ┐ L ⌋”
					entity.FillBorderSpace (1, SelectCorner (exists, top, right, rightTop));
					//如果是最右边的格子
					if (x == width - 1) {
						if (y == height - 1) {
							if (exists)
							{
								//如果这个是最右上角的格子存在，则填充右下角边框，表示弯曲的四种线条
								entity.FillBorderSpace (9, BorderImages[8]);
							}
						}
						//最右边的格子也要填充右边边框，表示纵向的线条，如“|||”，右上角边框，表示弯曲的四种线条，如“⌐ ┐ L ⌋”
						bool rr = !CellTools.isEmpty (cells [1]);
						// Neighbour slot 1 is x+1 and slot 7 is (x+1,y-1), both outside the grid
						// on the last column unless CellBuilder assigned them.
						bool rr2 = !CellTools.isEmpty (cells [7]);
						entity.FillBorderSpace (6, SelectColumnGap (exists, rr));
						entity.FillBorderSpace (3, SelectCorner (rr, rr2, exists, top));
					}
					//最底部的格子要填充底部边框，表示横向的线条，如“ーーー”，右下角边框，表示弯曲的四种线条，如“⌐ ┐ L ⌋”
					if (y == height - 1) {
						bool trBottom = !CellTools.isEmpty (cells [3]);
						// Neighbour slot 3 is y+1 and slot 4 is (x-1,y+1).
						bool tlBottom = !CellTools.isEmpty (cells [4]);
						entity.FillBorderSpace (8, SelectLineGap (trBottom, exists));
						entity.FillBorderSpace (7, SelectCorner (trBottom, exists, tlBottom, right));
					}
				}
			}
		}

		/// <summary>
		/// 根据这个格子的上下格子是否存在，来确定空隙中这个格子所在的线条类型
		/// </summary>
		/// <returns>The line gap.</returns>
		/// <param name="top">If set to <c>true</c> top.</param>
		/// <param name="bottom">If set to <c>true</c> bottom.</param>
		private static string SelectLineGap (bool top, bool bottom)
		{
			if (top && bottom) {
				return BorderImages [4];
			} else if (bottom) {
				return BorderImages [7];
			} else if (top) {
				return BorderImages [1];
			}
			return null;
		}

		/// <summary>
		/// 根据这个格子的左右格子是否存在，来确定空隙中这个格子所在的列类型，目前主要有“|||”
		/// </summary>
		/// <returns>The column gap.</returns>
		/// <param name="left">If set to <c>true</c> left.</param>
		/// <param name="right">If set to <c>true</c> right.</param>
		private static string SelectColumnGap (bool left, bool right)
		{
			if (left && right)
			{
				return BorderImages[4];
			}
			else if (left)
			{
				return BorderImages[5];
			}
			else if (right)
			{
				return BorderImages[3];
			}
			return null;
		}

		/// <summary>
		/// 根据这个格子的左右←→上下↑↓方向的格子是否存在，确定拐角的样式
		/// </summary>
		/// <returns>The corner.</returns>
		/// <param name="rightTop">If set to <c>true</c> right top.</param>
		/// <param name="rightBottom">If set to <c>true</c> right bottom.</param>
		/// <param name="leftTop">If set to <c>true</c> left top.</param>
		/// <param name="leftBottom">If set to <c>true</c> left bottom.</param>
		private static string SelectCorner (bool rightTop, bool rightBottom, bool leftTop, bool leftBottom)
		{
			if (rightTop && rightBottom && leftTop && leftBottom) {
				return BorderImages [4];
			}
			if (rightTop && rightBottom && leftTop) {
				return BorderImages[11];
			}
			if (rightTop && rightBottom && leftBottom) {
				return BorderImages[13];
			}
			if (rightTop && rightBottom) {
				return BorderImages [3];
			}
			if (rightTop && leftTop && leftBottom) {
				return BorderImages[12];
			}
			if (rightTop && leftTop) {
				return BorderImages [1];
			}
			if (rightTop && leftBottom) {
				return BorderImages [10];
			}
			if (rightTop) {
				return BorderImages [0];
			}
			if (rightBottom && leftTop && leftBottom) {
				return BorderImages [14];
			}
			if (rightBottom && leftTop) {
				return BorderImages [9];
			}
			if (rightBottom && leftBottom) {
				return BorderImages [7];
			}
			if (rightBottom) {
				return BorderImages [6];
			}
			if (leftTop && leftBottom) {
				return BorderImages [5];
			}
			if (leftTop) {
				return BorderImages [2];
			}
			if (leftBottom) {
				return BorderImages [8];
			}
			return null;
		}
	}
}
