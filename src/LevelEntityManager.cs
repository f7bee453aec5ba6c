/*
 * Builds, tracks and recycles the visual entities of a level behind a lazily created singleton.
 * Cell entities sit in an array indexed by Cell.Index, item entities sit in a dictionary keyed by
 * item id, and path entities sit in a list plus an index map. All of them come from
 * LevelResourceManager's cache and are returned to it on clear. CreateAllEntitys builds cells and
 * their items first, then runs the cell builder, then notifies items, and then builds paths.
 * Entities registered for updates are ticked by Update, and their removal is deferred until the
 * start of the next tick. Most helpers look up an entity for an Item and return quietly when none
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
	public class LevelEntityManager {

		static LevelEntityManager _leManager;
		/// <summary>
		/// Sized width × height and indexed by Cell.Index, not by loop order; null until
		/// CreateAllEntitys and again after ClearAll.
		/// </summary>
		CellEntity[] allCellEntitys;
		public Color32 colorNone = new Color32(0, 0, 0, 5);

		/// <summary>
		/// Removals are queued in shouldRemoveList and applied at the start of Update, so an entity
		/// can unregister while the list is being iterated.
		/// </summary>
		List<GameEntity> updateList = new List<GameEntity> ();
		List<GameEntity> shouldRemoveList = new List<GameEntity> ();

		/// <summary>
		/// Scratch list used by ClearAll to hold items outside the dictionary while they are
		/// destroyed.
		/// </summary>
		public List<Item> tmpList = new List<Item>();
		Dictionary<int, ItemEntity> allItemEntitys = new Dictionary<int, ItemEntity>();
		List<PathEntity> allPathEntities = new List<PathEntity> ();
		Dictionary<int, PathEntity> pathEnityDictionary = new Dictionary<int, PathEntity> ();

		public LevelEntityManager() {
		}
		public static LevelEntityManager Instance
		{
			get
			{
				if (_leManager == null)
				{
					_leManager = new LevelEntityManager();
				}
				return _leManager;
			}
		}

		public void Init() {
		}

		public void CreateAllEntitys() {
			// Only the item map is cleared here; the cell array is reallocated below.
			allItemEntitys.Clear ();
			LevelManager levelManager = LevelManager.Instance;
			Cell[][] cells = levelManager.RealCells;
			int width = levelManager.GetWdith ();
			int height = levelManager.GetHeight ();
			allCellEntitys = new CellEntity[width * height];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					// The cell grid is indexed [x][y].
					Cell cell = cells [x] [y];
					GameEntity cellEntity = LevelResourceManager.Instance.GetCachedEntity (ItemType.Cell);
					CellEntity entity = cellEntity as CellEntity;
					cell.cellEntity = entity;
					entity.SetCell (cell);
					entity.Init ();
					entity.InitPos ();
					allCellEntitys [cell.Index] = entity;


					CreateItemEntityInCell (cell,true);

					EffectManager.Instance.BindCellEffect (cell, entity);
				}
			}

			// Runs after every cell and item entity exists, and the OnAllEntityLoadFinish calls
			// come after it, so each item's callback sees a fully built board.
			CellEntityBuilder.Build ();
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Cell cell = cells [x] [y];
					if(cell.curItem != null) {
						cell.curItem.OnAllEntityLoadFinish ();
					}
				}
			}

			CreateAllPath ();
		}
		/// <summary>
		/// When the item has an entity and LevelManager creates an inner item, the outer item
		/// leaves the cell and the inner item takes its place. From then on, item refers to the
		/// inner item, so the first-time setup and the shadow check apply to it.
		/// </summary>
		public void CreateItemEntityInCell(Cell cell,bool firstTime = true) {
			Item item = cell.curItem;
			if (item != null) {
				if (item.hasEntity ()) {
					CreateItemEntity (item, cell);
					Item inner = LevelManager.Instance.CreateInnerItem (item, cell);
					if (inner != null) {
						item.LevelCell ();
						inner.SetCell (cell);
						cell.SetItem (inner);
						
						item = inner;
					}
					if (firstTime) {
						ItemEntity itemEntity = GetItemEntity (item);
						itemEntity.HidenContainer ();
						itemEntity.SetBasePos ();
					}
				}
			}
			if (item != null) {
				CheckShadow (item);
			}
		}

		public void AddUpdateEntity(GameEntity gameEntity) {
			updateList.Add (gameEntity);
		}
		public void RemoveUpdateEntity(GameEntity gameEntity) {
			shouldRemoveList.Add (gameEntity);
		}

		/// <summary>
		/// Queued removals run first. The count is captured before the loop, so entities added
		/// during this tick are first updated on the next call.
		/// </summary>
		public void Update() {
			var srL = shouldRemoveList.Count;
			if(srL > 0) {
				for(var i = 0; i < srL; i++) {
					updateList.Remove (shouldRemoveList [i]);
					
				}
				shouldRemoveList.Clear();
			}
			var updateCount = updateList.Count;
			for(var i = 0; i < updateCount; i++) {
				updateList[i].Update();
			}
		}


		/// <summary>
		/// Returns early if no board was built. Items are copied into tmpList before Destory runs
		/// so that item teardown does not happen while allItemEntitys is being enumerated; the map
		/// is emptied at the end.
		/// </summary>
		public void ClearAll() {
			if(allCellEntitys == null) {
				return;
			}
			shouldRemoveList.Clear ();
			updateList.Clear ();
			foreach (var cellEntity in allCellEntitys) {
				cellEntity.OnRecycle ();
				LevelResourceManager.Instance.RecycleObj (ItemType.Cell,cellEntity);
			}
			allCellEntitys = null;
			ClearAllPath ();
			tmpList.Clear ();
			foreach(var kv in allItemEntitys) {
				tmpList.Add (kv.Value.item);
			}
			foreach(var item in tmpList) {
				if(item != null) {
					item.Destory (false);
				}
			}
			tmpList.Clear ();
			allItemEntitys.Clear ();
		}

		/// <summary>
		/// Both entities must exist. The inner entity is parented under the outer entity's
		/// transform and centred on it.
		/// </summary>
		public void SetInnerItem(Item parent,Item inner) {
			var parentEntity = GetItemEntity (parent);
			var innerEntity = GetItemEntity (inner);
			innerEntity.transform.parent = parentEntity.transform;
			innerEntity.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Any earlier entry for the same item id is overwritten. onThrow skips the item's
		/// OnEntityCreated callback.
		/// </summary>
		public void CreateItemEntity(Item item,Cell cell = null,bool onThrow = false) {
			if (item != null) {
				ItemType itemType = item.GetRealItemType ();
				GameEntity itemEntity = LevelResourceManager.Instance.GetCachedEntity (itemType);
				ItemEntity entity = itemEntity as ItemEntity;
				allItemEntitys [item.id] = entity;
				entity.BindItem (item);
				if (cell != null) {
					CellEntity cellEntity = GetCellEntity (cell);
					if (cellEntity != null) {
						InitItemInCell (entity, cellEntity);
						// The item is moved last among its siblings, so it is ordered after the
						// other children of its parent.
						entity.transform.SetAsLastSibling ();
					}
				}
				if (!onThrow) {
					item.OnEntityCreated ();
				}
			}
		}

		public void InitItemInCell(ItemEntity item,CellEntity cell) {
			item.transform.position = cell.transform.position;
		}

		public void FixItemLocalPos(Item item,Vector3 pos) {
			ItemEntity itemEntity = GetItemEntity (item);
			itemEntity.transform.localPosition = pos; 
		}

		public void FixItemPos(Item item,Cell cell) {
			ItemEntity itemEntity = GetItemEntity (item);
			CellEntity cellEntiy = GetCellEntity(cell);
			InitItemInCell(itemEntity,cellEntiy);
		}

		public void StartItemAnims(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.StartAnimations ();
			}
		}

		public void OnItemMoveToSpecial(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.OnMoveToSpecial ();
			}
		}

		public void ApplayItemHint(Item item,ItemType itemType) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.ApplyHint (itemType);
			}
		}

		/// <summary>
		/// If the item in the nearest existing cell below is still dropping with an active fall
		/// animation, and its position passes IsPosSuit, the new item starts at a position derived
		/// from that item so it follows it down. Otherwise it starts at FallHelper's default
		/// position for its own cell. In both cases the fall animation is appended once.
		/// </summary>
		public void SetFallItem(Item item) {
			Cell curCell = item.curCell;
			Vector3 pos = GetCellEntity (curCell).transform.localPosition;
			Cell bottomCell = curCell.FirstExistingBottomCell;
			bool setDefault = true;
			if (bottomCell != null) {
				if (bottomCell.HasItem) {
					Item bottomItem = bottomCell.curItem;
					if (bottomItem.Dropping && bottomItem.Created) {
						var fallAnim = AnimationManager.Instance.GetAnim (bottomItem, AnimType.Fall);
						if (fallAnim != null) {
							ItemEntity bottomItemEntity = GetItemEntity (bottomItem);
							Vector3 bottomPos = bottomItemEntity.transform.localPosition;
							if (FallHelper.Instance.IsPosSuit (bottomPos.x, bottomPos.y)) {
								setDefault = false;
								pos = FallHelper.Instance.GetSuitPos (bottomPos);
								SetItemPos (item, pos);
								item.AppendFallAnimation ();
							}
						}
					}
				}
			}
			if (setDefault) {
				pos = FallHelper.Instance.GetDefaultPos (pos);
				SetItemPos (item, pos);
				item.AppendFallAnimation ();
			}
			// Balloons are shown at once instead of waiting for a reveal.
			if (item.GetItemType () == ItemType.Balloon) {
				var itemEntity = GetItemEntity (item);
				itemEntity.ShowQuick ();
			}
		}

		/// <summary>
		/// Works like SetFallItem but falls back to GetDefaultFillingPos. It also applies a clip
		/// value taken from the cell's position before any adjustment.
		/// </summary>
		public void SetEXFallItem (Item item) {
			Cell curCell = item.curCell;
			Vector3 pos = GetCellEntity (curCell).transform.localPosition;
			float clip = FallHelper.Instance.GetClipValue (pos);
			Cell bottomCell = curCell.FirstExistingBottomCell;
			bool setDefault = true;
			if (bottomCell != null) {
				if (bottomCell.HasItem) {
					Item bottomItem = bottomCell.curItem;
					if (bottomItem.Dropping && bottomItem.Created) {
						var fallAnim = AnimationManager.Instance.GetAnim (bottomItem, AnimType.Fall);
						if (fallAnim != null) {
							ItemEntity bottomItemEntity = GetItemEntity (bottomItem);
							Vector3 bottomPos = bottomItemEntity.transform.localPosition;
							if (FallHelper.Instance.IsPosSuit (bottomPos.x, bottomPos.y)) {
								setDefault = false;
								pos = FallHelper.Instance.GetSuitPos (bottomPos);
								SetItemPos (item, pos);
								item.AppendFallAnimation ();
							}
						}
					}
				}
			}
			if (setDefault) {
				pos = FallHelper.Instance.GetDefaultFillingPos (pos);
				SetItemPos (item, pos);
				item.AppendFallAnimation ();
			}

			ItemEntity itemEntity = GetItemEntity (item);
			if (item.GetItemType () == ItemType.Balloon) {
				itemEntity.ShowQuick ();
			}
			if (itemEntity != null) {
				itemEntity.SetClip (FallHelper.Instance.GetClipType (), clip);
			}
		}


		public void SetItemPos(Item item,Vector3 pos) {
            ItemEntity itemEntity = GetItemEntity(item);
            if (itemEntity != null) {
                itemEntity.transform.localPosition = pos;
            }
		}

		public Sprite GetItemSprite(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				return itemEntity.GetSprite ();
			}
			return null;
		}

		/// <summary>
		/// Returns the sibling index of the item's transform, or 0 when the item has no entity.
		/// </summary>
		public int GetItemIndex(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				return itemEntity.transform.GetSiblingIndex ();
			}
			return 0;
		}

		public void SetItemIndex(Item item,int index) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.transform.SetSiblingIndex (index);
			}
		}

		/// <summary>
		/// Returns null for a null item or for an id with no registered entity.
		/// </summary>
		public ItemEntity GetItemEntity(Item item) {
			if (item == null) {
				return null;
			}
			return GetItemEntityById (item.id);
		}
		public ItemEntity GetItemEntityById(int id) {
			if (!allItemEntitys.ContainsKey (id)) {
				return null;
			}
			return allItemEntitys [id];
		}

		public void HidenItem(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.HidenRender ();
			}
		}

		/// <summary>
		/// The entity is recycled under the type the caller passes in, which decides which cache it
		/// goes back to.
		/// </summary>
		public void RemoveItemEntity(int id,ItemType itemType) {
			ItemEntity itemEntity = GetItemEntityById (id);
			if (itemEntity != null) {
				itemEntity.OnRemove ();
				allItemEntitys.Remove (id);
				LevelResourceManager.Instance.RecycleObj (itemType, itemEntity);
			}
		}

		/// <summary>
		/// No null checks: the board must be built and the cell's Index must be in range.
		/// </summary>
		public CellEntity GetCellEntity(Cell cell) {
			return allCellEntitys[cell.Index];
		}
		public CellEntity GetCellEntityByIndex(int index) {
			return allCellEntitys[index];
		}

		public void FixBasPos(Cell cell) {
			CellEntity cellEntity = GetCellEntity (cell);
			if (cellEntity != null) {
				cellEntity.SetBasePos();
			}
			Item item = cell.curItem;
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.SetBasePos ();
			}
		}

		/// <summary>
		/// Besides activating the item entity, this also shows its container, which first-time
		/// setup in CreateItemEntityInCell had hidden.
		/// </summary>
		public void ActiveCell(Cell cell) {
			CellEntity cellEntity = GetCellEntity (cell);
			if (cellEntity != null) {
				cellEntity.Active ();
			}
			Item item = cell.curItem;
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.Active ();
				itemEntity.ShowContainer ();
			}
		}
		public void DeActiveCell(Cell cell) {
			CellEntity cellEntity = GetCellEntity (cell);
			if (cellEntity != null) {
				cellEntity.Deactive ();
			}
			Item item = cell.curItem;
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.Deactive ();
			}
		}


		public CellEntity GetCellEntityByPos(int x,int y) {
			Cell cell = LevelManager.Instance.cells [x][y];
			return GetCellEntity (cell);
		}

		public Vector3 GetCellPos(Cell cell) {
			return allCellEntitys [cell.Index].transform.localPosition;
		}
		public Vector2 GetItemSize(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			return itemEntity.GetSize ();
		}

		/// <summary>
		/// Shows the item's shadow only when the cell directly below holds an item that accepts
		/// shadows; in every other case the shadow is hidden.
		/// </summary>
		public void CheckShadow(Item item) {
			if(!item.CanCastShadow()) {
				return;
			}
			if(item.curCell == null) {
				return;
			}
			Cell curCell = item.curCell;
			Cell bCell = curCell.BelowCell;
			if (bCell != null && bCell.HasItem && bCell.curItem.CanShadowDrop()) {
				ShowShadow (item);
			} else {
				HidenShadow (item);
			}
		}

		/// <summary>
		/// Hides the shadow cast by the item in the cell above the given one, for example after
		/// this cell's item changes.
		/// </summary>
		public void TryHidenShadow(Cell cell) {
			if (cell == null) {
				return;
			}
			Cell utCell = cell.UpCell;
			if (utCell == null) {
				return;
			}
			if (!utCell.HasItem) {
				return;
			}
			Item utItem = utCell.curItem;
			if (utItem.CanCastShadow ()) {
				HidenShadow (utItem);
			}
		}

		void ShowShadow(Item item) {
			// For sub-items, only the main sub-item drives the main item's ex shadow, so other
			// sub-items do nothing here.
			ISubItem ex = item as ISubItem;
			if (ex != null) {
				if (ex.isMainSubItem) {
					ItemEntity itemEntity = GetItemEntity (ex.mainItem);
					itemEntity.ShowExShadow ();
				}
			} else {
				ItemEntity itemEntity = GetItemEntity (item);
				if (itemEntity != null) {
					itemEntity.ShowShadow();
				}
			}

		}

		public void HidenShadow(Item item) {
				ISubItem ex = item as ISubItem;
				if (ex != null) {
					if (ex.isMainSubItem) {
						ItemEntity itemEntity = GetItemEntity (ex.mainItem);
						itemEntity.HidenExShadow ();
					}
				} else {
					ItemEntity itemEntity = GetItemEntity (item);
					if (itemEntity != null) {
						itemEntity.HidenShadow();
					}
				}

		}

		public void ShowRectShadow(Item item) {
		}

		public void HidenRectShadow(Item item) {
			ItemEntity itemEntity = GetItemEntity (item);
			if (itemEntity != null) {
				itemEntity.HidenRectShadow();
			}
		}

		public CellEntity[] GetAllCellEntitys() {
			return allCellEntitys;
		}

		/// <summary>
		/// Shifts the base position of every cell entity and every item entity not marked IsInner;
		/// fixPos also commits the new base position.
		/// </summary>
		public void MoveAllEntitys(Vector3 dis,bool fixPos = false) {
			int len = allCellEntitys.Length;
			for (int i = 0; i < len; i++) {
				CellEntity cellEntity = allCellEntitys [i];
				cellEntity.AddPosForBase (dis);
				cellEntity.FixedBubblePos ();
				if (fixPos) {
					cellEntity.SetBasePos ();
				}
			}
			var enumor = allItemEntitys.GetEnumerator ();
			while (enumor.MoveNext()) {
				ItemEntity itemEntity = enumor.Current.Value;
				if (itemEntity.IsInner) {
					continue;
				}
				itemEntity.AddPosForBase (dis);
				if (fixPos) {
					itemEntity.SetBasePos();
				}
			}
		}

		public void ClearAllPath() {
			foreach (PathEntity pathEntity in allPathEntities) {
				pathEntity.OnRecycle ();
				LevelResourceManager.Instance.RecycleObj (ItemType.Path,pathEntity);
			}
			allPathEntities.Clear ();
			pathEnityDictionary.Clear ();
		}
		/// <summary>
		/// Each row of path data is a list of flat cell indexes. A path entity is placed on each
		/// listed cell, and its eight neighbour flags are set by looking up indexes in that same
		/// list. The path builder runs after all flags are set.
		/// </summary>
		public void CreateAllPath() {
			allPathEntities.Clear ();
			pathEnityDictionary.Clear ();
			if (XDataTools.IsEmpty (SceneData.Instance.paths)) {
				return;
			}

			XData pathdata = SceneData.Instance.paths;
			int height = pathdata.DataCount;
			int width = SceneData.Instance.width;
			int sceneHeight = SceneData.Instance.height;
			for (int y = 0; y < height; y++) {
				List<int> pathIndexes = pathdata.GetIntList (y);
				for (int k = 0; k < pathIndexes.Count; k++) {
					int index = pathIndexes [k];
					CellEntity cellEntiy = allCellEntitys [index];
					GameEntity pathEntity = LevelResourceManager.Instance.GetCachedEntity (ItemType.Path);
					PathEntity entity = pathEntity as PathEntity;

					GameTools.Init (entity.transform);
					entity.transform.localPosition = cellEntiy.transform.localPosition;
					entity.Init ();
					entity.InitPos ();
					allPathEntities.Add (entity);
					pathEnityDictionary [index] = entity;

					// With width 9, index 10 gives x = 1; its top is 19, down 1, left 9 and right
					// 11.
					int x = index % width;
					bool isFirst = (x == 0);//左边
					bool isEnd = (x == width - 1);//右边
					bool isCeil = (index >= (width * (sceneHeight - 1)));
					bool isFloor = (index < width);


					int len = width * sceneHeight;
					int tIndex = index + width;
					// The top and down bounds use the full grid size width × height of the scene.
					entity.HasTop = (tIndex < len && pathIndexes.Contains (tIndex));
					int dIndex = index - width;
					entity.HasDown = (dIndex >= 0 && pathIndexes.Contains (dIndex));
					// A cell in the left column has no left neighbours, because index − 1 would
					// wrap to the last column of the row below; for example, with width 9, index 9
					// would otherwise link to index 8.
					if (isFirst) {
						entity.HasLeft = false;
					} else {
						int lIndex = index - 1;
						entity.HasLeft = (lIndex >= 0 && pathIndexes.Contains (lIndex));
					}
					// The right column is treated the same way, since index + 1 would wrap to the
					// first cell of the next row.
					if (isEnd) {
						entity.HasRight = false;
					} else {
						int rIndex = index + 1;
						entity.HasRight = (rIndex < len && pathIndexes.Contains (rIndex));
					}
					if (isFirst) {
						entity.HasLeftDown = false;
					} else {
						// The lower-left neighbour is index − width − 1.
						int ldIndex = dIndex - 1;
						entity.HasLeftDown = (ldIndex >= 0&&pathIndexes.Contains (ldIndex));
					}

					if (isEnd) {
						entity.HasRightDown = false;
					} else {
						int rdIndex = dIndex + 1;
						entity.HasRightDown = (rdIndex >= 0&&pathIndexes.Contains (rdIndex));
					}

					if (isFirst) {
						entity.HasLeftTop = false;
					} else {
						int ltIndex = tIndex - 1;
						entity.HasLeftTop = (ltIndex < len&&pathIndexes.Contains (ltIndex));
					}

					if (isEnd) {
						entity.HasRightTop = false;
					} else {
						int rtIndex = tIndex + 1;
						entity.HasRightTop = (rtIndex < len&&pathIndexes.Contains (rtIndex));
					}
				}
			}

			PathEntityBuilder.Build (allPathEntities);
		}

		public void ShowAllPath() {
			if (XDataTools.IsEmpty(SceneData.Instance.paths))  {
				return;
			}
			foreach (PathEntity pathEntity in allPathEntities) {
				pathEntity.ShowInCell ();
			}
		}
	}
}
