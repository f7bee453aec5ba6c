/*
 * Precomputes ten rings of relative grid offsets around a centre cell in the static constructor,
 * and turns them into lists of board cells on demand. Ring 0 holds the eight touching neighbours,
 * and each later ring lies farther out. InitPoints adds each ring's offsets to a centre point and
 * keeps only results that fall inside LevelManager's width and height and whose cell is not null.
 * It appends them to a shared per-ring list that GetRoundCells hands out. Those lists only grow,
 * so ClearCells must run before InitPoints is used for a new centre.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
	public static class LevelTools {
		/// <summary>
		/// Number of rings; it sizes both the offset table and the cell lists, and InitRanges fills
		/// exactly this many entries.
		/// </summary>
		public const int MaxLen = 10;

		/// <summary>
		/// Per ring, a flat list of offset pairs: each even index holds an x offset and the
		/// following odd index its y offset.
		/// </summary>
		private static List<int> [] _ranges;
		/// <summary>
		/// Per ring, the board cells gathered by InitPoints; entries stay null until InitPoints
		/// first runs.
		/// </summary>
		private static List<Cell> [] _cells;

		static LevelTools() {
			_ranges = new List<int> [MaxLen];
			_cells = new List<Cell> [MaxLen];
			InitRanges();
		}
		/// <summary>
		/// 获取一圈内的所有cell
		/// </summary>
		/// <returns></returns>
		public static List<Cell>[] GetRoundCells() {
			// Returns the shared array itself, so callers see later ClearCells and InitPoints
			// changes; before the first InitPoints its entries are null.
			return _cells;
		}

		public static void ClearCells() {
			// Empties the lists in place and keeps the array, skipping rings that were never
			// created.
			for (int i = 0; i < MaxLen; ++i) {
				if (_cells[i] != null) {
					_cells[i].Clear();
				}
			}
		}

		public static void InitPoints(int X, int Y) {
			LevelManager lm = LevelManager.Instance;
			int width = lm.GetWdith();
			int height = lm.GetHeight();
			// Cell
			for (int index = 0; index < MaxLen; ++index) {
				if (_cells[index] == null) {
					_cells[index] = new List<Cell>();
				}

				List<Cell> cells = _cells[index];
				List<int> ranges = _ranges[index];
				// Offsets are stored as pairs, so a ring of 16 ints yields 8 candidate cells.
				int count = ranges.Count / 2;
				for (int j = 0; j < count; ++j) {
					int i = j * 2;
					int x = ranges[i] + X;
					int y = ranges[i + 1] + Y;
					// Example for centre (0,0): of ring 0's eight offsets only (0,1), (1,0) and
					// (1,1) pass this test, given a board at least two wide and two high.
					if (x < width && y < height && x >= 0 && y >= 0) {
						// The grid is indexed column first, by x and then y.
						Cell cell = lm.cells[x][y];
						if (cell != null) {
							cells.Add(cell);
						}
					}
				}
			}
		}

		static void InitRanges() {
			for (int i = 0; i < MaxLen; ++i) {
				_ranges[i] = new List<int>();
			}

			List<int> range = _ranges[0];
			// Ring 0 is the 3x3 block minus its centre, added with i outer and j inner: (-1,-1),
			// (-1,0), (-1,1), (0,-1), (0,1), (1,-1), (1,0), (1,1).
			for (int i = -1; i <= 1; ++i) {
				for (int j = -1; j <= 1; ++j) {
					if (i == 0 && j == 0) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[1];
			// Ring 1 keeps the border of the 5x5 block, where either offset is ±2, and drops its
			// four corners: 16 border cells minus 4 gives 12 offsets.
			for (int i = -2; i <= 2; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -2; j <= 2; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 2 && aJ == 2) {
						continue;
					}

					if (aI != 2 && aJ != 2) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[2];
			// Ring 2 takes three cells at the middle of each side (|i| = 3 with |j| ≤ 1, and the
			// mirror) plus the four points (±2,±2) that ring 1 skipped: 6 + 4 + 6 = 16 offsets.
			for (int i = -3; i <= 3; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -3; j <= 3; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 3 && aJ >= 2) {
						continue;
					}

					if (aI == 2 && aJ != 2) {
						continue;
					}

					if (aI < 2 && aJ != 3) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[3];
			// The later rings follow the same pattern: each test handles one value of |i| and
			// lists which |j| values survive at that radius.
			for (int i = -4; i <= 4; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -4; j <= 4; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 4 && aJ >= 2) {
						continue;
					}

					if (aI == 3 && aJ != 2 && aJ != 3) {
						continue;
					}

					if (aI == 2 && aJ != 3) {
						continue;
					}

					if (aI < 2 && aJ != 4) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[4];
			for (int i = -5; i <= 5; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -5; j <= 5; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 5 && aJ > 2) {
						continue;
					}

					if (aI == 4 && aJ != 2 && aJ != 3) {
						continue;
					}

					if (aI == 3 && aJ != 4) {
						continue;
					}

					if (aI == 2 && aJ != 4 && aJ != 5) {
						continue;
					}

					if (aI < 2 && aJ != 5) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[5];
			for (int i = -6; i <= 6; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -6; j <= 6; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 6 && aJ > 2) {
						continue;
					}

					if (aI == 5 && aJ != 3 && aJ != 4) {
						continue;
					}

					if (aI == 4 && aJ != 4 && aJ != 5) {
						continue;
					}

					if (aI == 3 && aJ != 5) {
						continue;
					}

					if (aI <= 2 && aJ != 6) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[6];
			for (int i = -7; i <= 7; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -7; j <= 7; ++j) {
					int aJ = Mathf.Abs(j);

					if (aI == 7 && aJ > 2) {
						continue;
					}

					if (aI == 6 && aJ != 3 && aJ != 4) {
						continue;
					}

					if (aI == 5 && aJ != 5) {
						continue;
					}

					if (aI == 4 && aJ != 6) {
						continue;
					}

					if (aI == 3 && aJ != 6) {
						continue;
					}

					if (aI <= 2 && aJ != 7) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[7];
			for (int i = -8; i <= 8; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -8; j <= 8; ++j) {
					int aJ = Mathf.Abs(j);

					if (aI == 8 && aJ > 2) {
						continue;
					}

					if (aI == 7 && aJ != 3 && aJ != 4) {
						continue;
					}

					if (aI == 6 && aJ != 5) {
						continue;
					}

					if (aI == 5 && aJ != 6) {
						continue;
					}

					if ((aI == 4 || aI == 3) && aJ != 7) {
						continue;
					}

					if (aI <= 2 && aJ != 8) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[8];
			// Rings 8 and 9 loop over the same -8..8 square as ring 7, so their offsets never go
			// past ±8 on either axis.
			for (int i = -8; i <= 8; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -8; j <= 8; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 8 && aJ != 3 && aJ != 4) {
						continue;
					}

					if (aI == 7 && aJ != 5 && aJ != 6) {
						continue;
					}

					if (aI == 6 && aJ != 7 && aJ != 6) {
						continue;
					}

					if (aI == 5 && aJ != 7) {
						continue;
					}

					if ((aI == 4 || aI == 3) && aJ != 8) {
						continue;
					}

					if (aI <= 2) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}

			range = _ranges[9];
			for (int i = -8; i <= 8; ++i) {
				int aI = Mathf.Abs(i);
				for (int j = -8; j <= 8; ++j) {
					int aJ = Mathf.Abs(j);
					if (aI == 8 && aJ != 5 && aJ != 6 && aJ != 7 && aJ != 8) {
						continue;
					}

					if (aI == 7 && aJ != 7 && aJ != 8) {
						continue;
					}

					if ((aI == 6 || aI == 5) && aJ != 8) {
						continue;
					}

					if (aI <= 4) {
						continue;
					}

					range.Add(i);
					range.Add(j);
				}
			}
		}
	}
}
