/*
 * Holds the current level's layout and rules, read from SceneData by Init, behind a lazily created
 * singleton. It also keeps the registered cell groups and per-column queues of predefined items.
 * It tracks a fail-based difficulty adjustment: OnFail adds random weights to counters stored in
 * Bag, OnWin clears them, and ReSet resets every group and then applies any stored weights to the
 * first group that accepts changes. SetGroupCount must run before SetGroupData, GetGroup and
 * ReSet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
	public class LevelDataManager {

		static LevelDataManager _ldManager;

		/// <summary>
		/// Set by OnLossBack and used once by the next TryModifyDiff, which clears it.
		/// </summary>
		bool AddDifForLogin = false;

		public bool hasPreDef;
		public int width;
		public int height;
		public int realHeight;

		public int moveCount;
		public int moveTipLimit;
		public int[] stars;
		public int groupCount;
		public int[] groupIds;
		public CellGroup[] cellGroups;

		public List<Queue<ItemData>> preDefCells;


		public int[] goals;
		public int[] goalCount;

		List<TileId> solidItems = new List<TileId> ();

		public LevelDataManager() {
		}
		public static LevelDataManager Instance
		{
			get
			{
				if (_ldManager == null)
				{
					_ldManager = new LevelDataManager();
				}
				return _ldManager;
			}
		}

		public void Init() {
			var sceneData = SceneData.Instance;

			width = sceneData.width;
			realHeight = height = sceneData.height;

			moveCount = sceneData.moveCount;
			// Integer division; if ITEM_IN_TIPS returned 5, a move count of 32 would give 6.
			moveTipLimit = moveCount / PackagedParam.ITEM_IN_TIPS ();

			stars = sceneData.stars.ToArray ();

			// This local shadows the goals field, which is why the fields below are written
			// through this.
			var goals = sceneData.goalDatas;
			var len = goals.Count;
			
			this.goals = new int[len];
			this.goalCount = new int[len];
			for(var i=0; i<len; i++) {
				// Each goal entry holds the item type at position 0 and the required count at
				// position 1.
				this.goals[i] = goals[i].GetInt (0);
				this.goalCount[i] = goals[i].GetInt (1);
			}
		}

		/// <summary>
		/// Linear scan over the goal types; Init must have run first so that goals is not null.
		/// </summary>
		public bool ItemInGoal(ItemType itemType) {
			int type = (int)itemType;
			var _len = goals.Length;
			for (var i = 0; i < _len; i++) {
				if (type == goals[i]) {
					return true;
				}
			}
			return false;
		}




		



		/// <summary>
		/// Outside Normal entry the fail is ignored unless force is set. The fail count is
		/// incremented before it is read, so a first fail is counted as 1.
		/// </summary>
		public void OnFail(bool force = false) {
			if (LevelManager.Instance.LevelEnterType != LevelEnterType.Normal && !force) {
				return;
			}
			Bag.Inst.AddItemCount (EItemType.LevelFailCount, 1);
			var failCount = Bag.Inst.GetItemCount (EItemType.LevelFailCount);
			var diffmap = ConfDifficulty.dic;
			
			if (diffmap.ContainsKey(SceneData.Instance.level))
			{
				var diffStartPt = diffmap[SceneData.Instance.level].failCount;
				var diffendPt = diffmap[SceneData.Instance.level].maxFailCount;
				
				// Both ends are inclusive: with failCount 3 and maxFailCount 5, fails 3, 4 and 5
				// add weight.
				if (failCount >= diffStartPt && failCount <= diffendPt) {
					var m_weight1 = Bag.Inst.GetItemCount (EItemType.LevelLoseWeight1);
					var m_weight2 = Bag.Inst.GetItemCount (EItemType.LevelLoseWeight2);

					// The integer Random.Range excludes its maximum, so the +1 makes weight2
					// reachable: with weight1 2 and weight2 4 the result is 2, 3 or 4.
					var addw1 = UnityEngine.Random.Range (diffmap[SceneData.Instance.level].weight1, diffmap[SceneData.Instance.level].weight2 + 1);
					var addw2 = UnityEngine.Random.Range (diffmap[SceneData.Instance.level].weight3, diffmap[SceneData.Instance.level].weight4 + 1);

					// Only positive rolls are written back, so a zero or negative range leaves the
					// stored weight unchanged.
					if (addw1 > 0) {
						m_weight1 += addw1;
						Bag.Inst.SetItemData (EItemType.LevelLoseWeight1, m_weight1);
					}
					if (addw2 > 0) {
						m_weight2 += addw2;
						Bag.Inst.SetItemData (EItemType.LevelLoseWeight2, m_weight2);
					}
				}
				
				
			}
		}


		public void OnWin() {
			if (LevelManager.Instance.LevelEnterType != LevelEnterType.Normal) {
				return;
			}
			var failCount = Bag.Inst.GetItemCount(EItemType.LevelFailCount);
			if (failCount > 0) {
				Bag.Inst.SetItemData(EItemType.LevelFailCount, 0);
				Bag.Inst.SetItemData(EItemType.LevelLoseWeight1, 0);
				Bag.Inst.SetItemData(EItemType.LevelLoseWeight2, 0);
			}
		}
		/// <summary>
		/// Uses only the first group whose CanModify is true. The stored loss weights are applied
		/// first, and then the one-time loss-back weights are applied to the same group.
		/// </summary>
		void TryModifyDiff() {
			if (LevelManager.Instance.LevelEnterType != LevelEnterType.Normal) {
				return;
			}
			CellGroup modifier = null;
			for(var i = 0; i < cellGroups.Length; i++ ) {
				if(cellGroups[i].CanModify()) {
					modifier = cellGroups[i];
					break;
				}
			}
			if(modifier == null) {
				return;
			}
			var weight1 = Bag.Inst.GetItemCount (EItemType.LevelLoseWeight1);
			var weight2 = Bag.Inst.GetItemCount (EItemType.LevelLoseWeight2);
			if(weight1 > 0 || weight2 > 0) {
				ModifyDif(modifier,weight1,weight2);
			}
			if(AddDifForLogin) {
				ModifyLossBackDif(modifier);
				AddDifForLogin = false;
			}
		}

		public void ReSet() {
			// Every group is reset before the difficulty change, so the change is applied to fresh
			// group state.
			foreach(var group in  cellGroups) {
				group.Reset();
			}
			TryModifyDiff();
		}

		public void OnLossBack() {
			AddDifForLogin = true;
		}

		void ModifyDif(CellGroup cellGroup,int weight1,int weight2) {
			cellGroup.DoModify(weight1, weight2);
		}
		void ModifyLossBackDif(CellGroup cellGroup) {
			cellGroup.DoModify(PackagedParam.LOSSING_BACK_WEIGHT1(),PackagedParam.LOSSING_BACK_WEIGHT2());
		}

		/// <summary>
		/// Replaces both arrays, dropping groups registered earlier; SetGroupData then fills each
		/// slot.
		/// </summary>
		public void SetGroupCount(int count) {
			groupCount = count;
			groupIds = new int[count];
			cellGroups = new CellGroup[count];
		}

		public void SetGroupData(int index,CellGroup cell) {
			groupIds[index] = cell.groupId;
			cellGroups[index] = cell;
		}

		/// <summary>
		/// Linear search by group id; returns null when no registered group has that id.
		/// </summary>
		public CellGroup GetGroup(int gId) {
			for (var i = 0; i < groupCount; i++) {
				if (gId == groupIds [i]) {
					return cellGroups [i];
				}
			}
			return null;
		}

		/// <summary>
		/// The width only sets the capacity when the list is first created. The list is then
		/// emptied, so the caller must add one queue per column before GetPreDefineItem indexes
		/// into it.
		/// </summary>
		public void ReNewDefCells(int width) {
			hasPreDef = true;
			if (null == preDefCells) {
				preDefCells = new List<Queue<ItemData>> (width);
			}
			preDefCells.Clear ();
		}

		/// <summary>
		/// Dequeues, so each predefined item is handed out only once; returns null when
		/// predefinition is off or that column's queue is empty.
		/// </summary>
		public ItemData GetPreDefineItem(int X) {
			if (!hasPreDef) {
				return null;
			}
			var cellLst = preDefCells [X];
			if (cellLst.Count > 0) {
				return cellLst.Dequeue ();
			} else {
				return null;
			}
		}

		public void ClearPreDef() {
			hasPreDef = false;
		}

		public void StopGenerationForItemType(ItemType itemType) {
			foreach (var cellGroup in this.cellGroups) {
				cellGroup.StopItemGeneration (itemType);
			}
		}

		/// <summary>
		/// Collects each distinct solid tile id found in any group's baseitems; Contains keeps
		/// duplicates out.
		/// </summary>
		public void CountSceneSolidItems() {
			solidItems.Clear ();
			var Len = this.groupCount;
			for (var cellGroupIndex = 0; cellGroupIndex < Len; cellGroupIndex++) {
				var cellGroup = this.cellGroups [cellGroupIndex];

				var cells = cellGroup.baseitems;
				var _len = cells.Length;
				for(var j=0 ; j<_len;j++) {
					var cell = cells [j];
					var tileId = cell.tileId;
					if (EnumTools.IsSolidItem (tileId)) {
						if (!solidItems.Contains (tileId)) {
							solidItems.Add (tileId);
						}
					}
				}
			}
		}
		public TileId GetRandomSolidTile() {
			// The integer Random.Range excludes the count, so the index is always valid when the
			// list has at least one entry.
			var random = UnityEngine.Random.Range (0, solidItems.Count);
			return solidItems [random];
		}
	}
}
