/*
 * Loads item prefabs from asset bundles and keeps a pool of ready-made game entities for each
 * resource type. A load call gathers the types to fetch, either from a fixed full list or from the
 * current level data and board. It then starts one async load per type, and OnPrefabLoaded stores
 * each prefab, fills its pool and counts down until the stored callback runs. GetCachedEntity and
 * RecycleObj take entities from those pools and put them back, and GetResType folds variant types
 * onto a shared resource type. PreLoadCommonItem can instantiate raw objects early, and
 * InstanceGameObject hands these out before it creates new ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	public class LevelResourceManager
	{
		/// <summary>
		/// Resource types queued for the current load pass. Entries are already mapped through
		/// GetResType, and isSuitItemType keeps them unique.
		/// </summary>
		private List<ItemType> needCahceItem = new List<ItemType>();

		/// <summary>
		/// Loaded prefabs keyed by the int value of their resource type. Once a type has an entry
		/// here, isSuitItemType skips it in every later load pass.
		/// </summary>
		private Dictionary<int, GameObject> cachedPrefabs = new Dictionary<int, GameObject>();

		/// <summary>
		/// Inactive entities waiting to be handed out, one queue per resource type. CreatItemPool
		/// fills them and RecycleObj refills them.
		/// </summary>
		private Dictionary<int, Queue<GameEntity>> cachedObjects = new Dictionary<int, Queue<GameEntity>>();

		public Transform gamePoolBase;

		/// <summary>
		/// Parent for pooled and pre-instanced objects. It is created once with the singleton and
		/// kept across scene loads.
		/// </summary>
		private GameObject gamePoolBackUp;

		/// <summary>
		/// Completion callback for the current load pass. Each load call replaces it.
		/// </summary>
		private System.Action OnLoadOver;

		/// <summary>
		/// Loads still outstanding in the current pass. OnPrefabLoaded decrements it and fires
		/// OnLoadOver when it reaches zero.
		/// </summary>
		private int needCachedItemCount;

		private static LevelResourceManager _lrManager;

		/// <summary>
		/// Raw instances made by PreLoadCommonItem, keyed by type. InstanceGameObject uses them up
		/// from the front.
		/// </summary>
		private Dictionary<int, List<GameObject>> preInstanceDict = new Dictionary<int, List<GameObject>>();

		/// <summary>
		/// Lazily created singleton. The first access also builds the persistent pool root.
		/// </summary>
		public static LevelResourceManager Instance
		{
			get
			{
				if (LevelResourceManager._lrManager == null)
				{
					LevelResourceManager._lrManager = new LevelResourceManager();
					LevelResourceManager._lrManager.InitBackUp();
				}
				return LevelResourceManager._lrManager;
			}
		}

		private void InitBackUp()
		{
			this.gamePoolBackUp = new GameObject("gameplayPool");
			UnityEngine.Object.DontDestroyOnLoad(this.gamePoolBackUp);
		}

		/// <summary>
		/// Queues every known item type, skipping any already loaded or queued, and starts one
		/// async load for each. The action runs once all of them have arrived, or at once when
		/// nothing needs loading.
		/// </summary>
		public void LoadAllCacheRes(System.Action action)
		{
			this.needCahceItem.Clear();
			this.TryCollectType(ItemType.SolidColor1);
			this.TryCollectType(ItemType.Cell);
			this.TryCollectType(ItemType.Rocket);
			this.TryCollectType(ItemType.Bomb);
			this.TryCollectType(ItemType.MagicBall);
			this.TryCollectType(ItemType.Balloon);
			this.TryCollectType(ItemType.SmallBird);
			this.TryCollectType(ItemType.BigBird);
			this.TryCollectType(ItemType.Crate);
			this.TryCollectType(ItemType.MagicHat);
			this.TryCollectType(ItemType.DoubleRocket);
			this.TryCollectType(ItemType.DoubleBomb);
			this.TryCollectType(ItemType.DoubleDiscoBall);
			this.TryCollectType(ItemType.RocketAndBomb);
			this.TryCollectType(ItemType.DiscoBallAndBomb);
			this.TryCollectType(ItemType.DiscoBallAndRocket);
			this.TryCollectType(ItemType.Collect);
			this.TryCollectType(ItemType.ColoredBalloon);
			this.TryCollectType(ItemType.ClockBird);
			this.TryCollectType(ItemType.ColoredCrate);
			this.TryCollectType(ItemType.Pinata);
			this.TryCollectType(ItemType.CanToss);
			this.TryCollectType(ItemType.Jelly);
			this.TryCollectType(ItemType.SwimQuan);
			this.TryCollectType(ItemType.Cage);
			this.TryCollectType(ItemType.GiantPinata);
			this.TryCollectType(ItemType.Oyster);
			this.TryCollectType(ItemType.Doll);
			this.TryCollectType(ItemType.WaterMelon);
			this.TryCollectType(ItemType.MetalCrate);
			this.TryCollectType(ItemType.Fish);
			this.TryCollectType(ItemType.FakeDuck);
			this.TryCollectType(ItemType.BalloonGenerator);
			this.TryCollectType(ItemType.Monster);
			this.TryCollectType(ItemType.ColorMonster);
			this.TryCollectType(ItemType.RandomSolid);
			this.TryCollectType(ItemType.SunGlassFish);
			this.TryCollectType(ItemType.MouseHole);
			this.TryCollectType(ItemType.Honey);
			this.TryCollectType(ItemType.SingleColorDoll);
			this.TryCollectType(ItemType.Diamond);
			this.TryCollectType(ItemType.Penguin);
			this.TryCollectType(ItemType.Soap);
			this.TryCollectType(ItemType.Flower);
			this.TryCollectType(ItemType.MoleHouse);
			this.TryCollectType(ItemType.Blaster);
			this.TryCollectType(ItemType.Wall);
			this.TryCollectType(ItemType.Barrel);
			this.TryCollectType(ItemType.Stone);
			this.TryCollectType(ItemType.PathCat);
			this.TryCollectType(ItemType.Path);
			this.TryCollectType(ItemType.Ufo);
			// The count must be set before any load starts, because OnPrefabLoaded decrements it.
			this.needCachedItemCount = this.needCahceItem.Count;
			this.OnLoadOver = action;
			// When every type is already cached, no load is started, so the callback has to be
			// invoked here.
			if (this.needCachedItemCount == 0)
			{
				this.OnLoadOver();
			}
			foreach (ItemType current in this.needCahceItem)
			{
				AssetBundleManager.GetInstance().LoadAssetAsyncByName(this.GetPrefebName(current), new System.Action<AssetBundleData>(this.OnPrefabLoaded));
			}
		}

		/// <summary>
		/// Collects only the types the current level can show. These are items in cell groups and
		/// predefined queues, items already on the board, the boss type and a base set. It then
		/// loads them the same way LoadAllCacheRes does.
		/// </summary>
		public void LoadAndCacheRes(System.Action action)
		{
			this.needCahceItem.Clear();
			LevelDataManager instance = LevelDataManager.Instance;
			CellGroup[] cellGroups = instance.cellGroups;
			for (int i = 0; i < cellGroups.Length; i++)
			{
				CellGroup cellGroup = cellGroups[i];
				ItemData[] items = cellGroup.items;
				for (int j = 0; j < items.Length; j++)
				{
					ItemData itemData = items[j];
					this.TryCollectType(itemData.type);
					// A detail with a frame also needs the Cage prefab.
					this.TryCollectDetail(itemData.detail);
				}
			}
			if (instance.hasPreDef)
			{
				List<Queue<ItemData>> list = instance.preDefCells;
				foreach (Queue<ItemData> current in list)
				{
					foreach (ItemData current2 in current)
					{
						this.TryCollectType(current2.type);
						this.TryCollectDetail(current2.detail);
					}
				}
			}
			LevelManager instance2 = LevelManager.Instance;
			Cell[][] cells = instance2.cells;
			int wdith = instance2.GetWdith();
			int height = instance2.GetHeight();
			for (int k = 0; k < wdith; k++)
			{
				for (int l = 0; l < height; l++)
				{
					// Cells are indexed by column first, then row.
					Item curItem = cells[k][l].curItem;
					if (curItem != null)
					{
						this.TryCollectItem(curItem);
					}
				}
			}
			if (instance2.IsBossLevel())
			{
				this.TryCollectType(instance2.GetBossItemType());
			}
			// Cell is always needed, while Path is added only when the scene lists paths.
			this.TryCollectType(ItemType.Cell);
			if (!XDataTools.IsEmpty(SceneData.Instance.paths))
			{
				this.TryCollectType(ItemType.Path);
			}
			this.TryCollectType(ItemType.Rocket);
			this.TryCollectType(ItemType.Collect);
			// Above level 1 the bombs, disco balls, combos and fake items are added too. A
			// repeated request is harmless, because isSuitItemType rejects types already queued.
			if (SceneData.Instance.level > 1)
			{
				this.TryCollectType(ItemType.Bomb);
				this.TryCollectType(ItemType.MagicBall);
				this.TryCollectType(ItemType.RocketAndBomb);
				this.TryCollectType(ItemType.DiscoBallAndBomb);
				this.TryCollectType(ItemType.DiscoBallAndRocket);
				this.TryCollectType(ItemType.DoubleBomb);
				this.TryCollectType(ItemType.DoubleDiscoBall);
				this.TryCollectType(ItemType.DoubleRocket);
				this.TryCollectType(ItemType.DoubleBomb);
				this.TryCollectType(ItemType.FakeDuck);
			}
			this.needCachedItemCount = this.needCahceItem.Count;
			this.OnLoadOver = action;
			if (this.needCachedItemCount == 0)
			{
				this.OnLoadOver();
			}
			foreach (ItemType current3 in this.needCahceItem)
			{
				AssetBundleManager.GetInstance().LoadAssetAsyncByName(this.GetPrefebName(current3), new System.Action<AssetBundleData>(this.OnPrefabLoaded));
			}
		}

		/// <summary>
		/// Adds the resource type of itemType when isSuitItemType accepts it, then pulls in
		/// dependent types. BalloonGenerator also needs Balloon, and ClockBird also needs
		/// CollectClockBird. Dependents are checked even when the parent itself was already loaded.
		/// </summary>
		public void TryCollectType(ItemType itemType)
		{
			if (this.isSuitItemType(itemType))
			{
				this.needCahceItem.Add(this.GetResType(itemType));
			}
			if (itemType == ItemType.BalloonGenerator)
			{
				this.TryCollectType(ItemType.Balloon);
			}
			if (itemType == ItemType.ClockBird)
			{
				this.TryCollectType(ItemType.CollectClockBird);
			}
		}

		/// <summary>
		/// Collects the item's own type, a Cage for a framed detail, and the type held inside the
		/// item.
		/// </summary>
		public void TryCollectItem(Item item)
		{
			if (item == null)
			{
				return;
			}
			this.TryCollectType(item.GetItemType());
			this.TryCollectDetail(item.GetDetail());
			this.TryCollectType(item.GetInnerType());
		}

		private void TryCollectDetail(ItemDetail detail)
		{
			if (detail != null && detail.HasFrame())
			{
				this.TryCollectType(ItemType.Cage);
			}
		}

		/// <summary>
		/// Rejects None, Empty and Group, and any type whose resource type is already loaded or
		/// queued. For example, SolidColor3 maps to SolidColor1, so once SolidColor1 is queued,
		/// SolidColor3 is rejected.
		/// </summary>
		public bool isSuitItemType(ItemType itemType)
		{
			if (itemType == ItemType.None || itemType == ItemType.Empty || itemType == ItemType.Group)
			{
				return false;
			}
			itemType = this.GetResType(itemType);
			if (this.cachedPrefabs.ContainsKey((int)itemType))
			{
				return false;
			}
			if (this.needCahceItem.Contains(itemType))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Dequeues a pooled entity for the resource type, or builds one from the cached prefab
		/// when the pool is empty. It calls Init on item entities other than Cell and Path, then
		/// activates the object. The type's pool must exist; if it does not, the error is logged
		/// and the indexer below throws KeyNotFoundException.
		/// </summary>
		public GameEntity GetCachedEntity(ItemType itemType)
		{
			GameEntity gameEntity = null;
			itemType = this.GetResType(itemType);
			if (!this.cachedObjects.ContainsKey((int)itemType))
			{
				Debug.LogError("no res for item: " + itemType);
			}
			Queue<GameEntity> gameEntities = this.cachedObjects[(int)itemType];
			if (gameEntities != null && gameEntities.Count > 0)
			{
				gameEntity = gameEntities.Dequeue();
			}
			if (gameEntity == null)
			{
				gameEntity = this.CreateItemObject(itemType);
			}
			if (itemType != ItemType.Cell && itemType != ItemType.Path)
			{
				ItemEntity itemEntity = gameEntity as ItemEntity;
				if (itemEntity != null)
				{
					itemEntity.Init();
				}
			}
			// Pooled objects wait inactive, because CreateItemByPrefeb deactivates them.
			gameEntity.transform.gameObject.SetActive(true);
			return gameEntity;
		}

		/// <summary>
		/// Puts an entity back into the pool of its resource type, so variants share one queue. The
		/// object is neither deactivated nor reparented here, and the pool must already exist.
		/// </summary>
		public void RecycleObj(ItemType itemType, GameEntity gameEntity)
		{
			Queue<GameEntity> gameEntities = this.cachedObjects[(int)this.GetResType(itemType)];
			gameEntities.Enqueue(gameEntity);
		}

		/// <summary>
		/// Folds variants onto one resource type: SolidColor2 to SolidColor6 become SolidColor1,
		/// the two disco ball combos become MagicBall, and every fake variant becomes FakeDuck. For
		/// example, a DiscoBallAndBomb request queues MagicBall.
		/// </summary>
		public ItemType GetResType(ItemType itemType)
		{
			if (itemType == ItemType.SolidColor2 || itemType == ItemType.SolidColor3 || itemType == ItemType.SolidColor4 || itemType == ItemType.SolidColor5 || itemType == ItemType.SolidColor6)
			{
				return ItemType.SolidColor1;
			}
			if (itemType == ItemType.DiscoBallAndBomb || itemType == ItemType.DiscoBallAndRocket)
			{
				return ItemType.MagicBall;
			}
			if (itemType == ItemType.FakeDuck || itemType == ItemType.FakePinata || itemType == ItemType.FakeSoda || itemType == ItemType.FakeCanToss || itemType == ItemType.FakeSingleColorDoll || itemType == ItemType.FakeBlaster)
			{
				return ItemType.FakeDuck;
			}
			return itemType;
		}

		/// <summary>
		/// Maps the asset name back to a type, then stores the prefab and builds its pool on first
		/// arrival. Finally it counts down the outstanding loads. With three types queued, the
		/// third callback brings the count from 1 to 0 and runs OnLoadOver.
		/// </summary>
		public void OnPrefabLoaded(AssetBundleData data)
		{
			string name = data.Name;
			ItemType prefabType = this.GetPrefabType(name);
			// A prefab already stored, for example by PreLoadCommonItem, is not replaced and gets
			// no second pool. It still counts toward completion.
			if (!this.cachedPrefabs.ContainsKey((int)prefabType))
			{
				this.cachedPrefabs[(int)prefabType] = data.GetAsset<GameObject>();
				this.CreatItemPool(prefabType, this.cachedPrefabs[(int)prefabType]);
			}
			this.needCachedItemCount--;
			if (this.needCachedItemCount == 0)
			{
				this.OnLoadOver();
			}
		}

		/// <summary>
		/// Returns the asset file name for a type, and several types share one file, such as all
		/// solid colors and the disco ball combos. Unknown types log an error and return an empty
		/// string.
		/// </summary>
		public string GetPrefebName(ItemType itemType)
		{
			switch (itemType)
			{
			case ItemType.SolidColor1:
			case ItemType.SolidColor2:
			case ItemType.SolidColor3:
			case ItemType.SolidColor4:
			case ItemType.SolidColor5:
			case ItemType.SolidColor6:
				return "SolidItem.prefab";
			case ItemType.Cell:
				return "CellItem.prefab";
			case ItemType.Path:
				return "PathItem.prefab";
			case ItemType.Collect:
				return "CollectItem.prefab";
			case ItemType.Rocket:
				return "RocketItem.prefab";
			case ItemType.Bomb:
				return "BombItem.prefab";
			case ItemType.MagicBall:
			case ItemType.DiscoBallAndBomb:
			case ItemType.DiscoBallAndRocket:
				return "DisBallItem.prefab";
			case ItemType.Balloon:
				return "BallonItem.prefab";
			case ItemType.ColoredBalloon:
				return "ColoredBallonItem.prefab";
			case ItemType.SmallBird:
				return "DuckItem.prefab";
			case ItemType.BigBird:
				return "GiantDuckItem.prefab";
			case ItemType.Crate:
				return "CrateItem.prefab";
			case ItemType.MagicHat:
				return "MagicHatItem.prefab";
			case ItemType.DoubleRocket:
				return "TwoRocketItem.prefab";
			case ItemType.DoubleBomb:
				return "TwoBombItem.prefab";
			case ItemType.DoubleDiscoBall:
				return "TwoDisItem.prefab";
			case ItemType.RocketAndBomb:
				return "RocketAndBombItem.prefab";
			case ItemType.ClockBird:
				return "ClockBirdItem.prefab";
			case ItemType.ColoredCrate:
				return "ColorCrateItem.prefab";
			case ItemType.Pinata:
				return "PinataItem.prefab";
			case ItemType.CanToss:
				return "MilkCanTossItem.prefab";
			case ItemType.Jelly:
				return "JellyItem.prefab";
			case ItemType.SwimQuan:
				return "QuanItem.prefab";
			case ItemType.Cage:
				return "CageItem.prefab";
			case ItemType.GiantPinata:
				return "StoneItem.prefab";
			case ItemType.Oyster:
				return "FishItem.prefab";
			case ItemType.Doll:
				return "SodaItem.prefab";
			case ItemType.SingleColorDoll:
				return "ColoredSodaItem.prefab";
			case ItemType.WaterMelon:
				return "EggItem.prefab";
			case ItemType.MetalCrate:
				return "MetaCrateItem.prefab";
			case ItemType.Fish:
				return "BubbleFishItem.prefab";
			case ItemType.FakeDuck:
				return "FakeItem.prefab";
			case ItemType.BalloonGenerator:
				return "BalloonGenerator.prefab";
			case ItemType.Monster:
				return "MonsterItem.prefab";
			case ItemType.SunGlassFish:
				return "SunGlassFishItem.prefab";
			case ItemType.ColorMonster:
				return "ColorMonsterItem.prefab";
			case ItemType.RandomSolid:
				return "RandomSolidItem.prefab";
			case ItemType.MouseHole:
				return "RatHoleItem.prefab";
			case ItemType.CollectClockBird:
				return "CollectClockBird.prefab";
			case ItemType.Honey:
				return "HoneyItem.prefab";
			case ItemType.Diamond:
				return "DiamondBoxItem.prefab";
			case ItemType.Penguin:
				return "PenguinItem.prefab";
			case ItemType.Soap:
				return "SoapItem.prefab";
			case ItemType.Flower:
				return "FlowerItem.prefab";
			case ItemType.Blaster:
				return "BigRocketItem.prefab";
			case ItemType.MoleHouse:
				return "MoleHouseItem.prefab";
			case ItemType.Wall:
				return "WallItem.prefab";
			case ItemType.Barrel:
				return "BarrelItem.prefab";
			case ItemType.Stone:
				return "StoneWallItem.prefab";
			case ItemType.PathCat:
				return "PathCatItem.prefab";
			case ItemType.Ufo:
				return "UfoItem.prefab";
			}
			Logger.LogError("unknown prefab type :" + itemType);
			return "";
		}

		/// <summary>
		/// Inverse of GetPrefebName, matched against the lowercase name without the extension. For
		/// example, SolidItem.prefab must come back as soliditem to resolve to SolidColor1, and any
		/// unmatched name yields None.
		/// </summary>
		public ItemType GetPrefabType(string pName)
		{
			if (pName == "soliditem")
			{
				return ItemType.SolidColor1;
			}
			if (pName == "cellitem")
			{
				return ItemType.Cell;
			}
			if (pName == "pathitem")
			{
				return ItemType.Path;
			}
			if (pName == "rocketitem")
			{
				return ItemType.Rocket;
			}
			if (pName == "bombitem")
			{
				return ItemType.Bomb;
			}
			if (pName == "disballitem")
			{
				return ItemType.MagicBall;
			}
			if (pName == "ballonitem")
			{
				return ItemType.Balloon;
			}
			if (pName == "duckitem")
			{
				return ItemType.SmallBird;
			}
			if (pName == "giantduckitem")
			{
				return ItemType.BigBird;
			}
			if (pName == "crateitem")
			{
				return ItemType.Crate;
			}
			if (pName == "magichatitem")
			{
				return ItemType.MagicHat;
			}
			if (pName == "tworocketitem")
			{
				return ItemType.DoubleRocket;
			}
			if (pName == "twobombitem")
			{
				return ItemType.DoubleBomb;
			}
			if (pName == "twodisitem")
			{
				return ItemType.DoubleDiscoBall;
			}
			if (pName == "rocketandbombitem")
			{
				return ItemType.RocketAndBomb;
			}
			if (pName == "collectitem")
			{
				return ItemType.Collect;
			}
			if (pName == "coloredballonitem")
			{
				return ItemType.ColoredBalloon;
			}
			if (pName == "clockbirditem")
			{
				return ItemType.ClockBird;
			}
			if (pName == "colorcrateitem")
			{
				return ItemType.ColoredCrate;
			}
			if (pName == "pinataitem")
			{
				return ItemType.Pinata;
			}
			if (pName == "milkcantossitem")
			{
				return ItemType.CanToss;
			}
			if (pName == "jellyitem")
			{
				return ItemType.Jelly;
			}
			if (pName == "quanitem")
			{
				return ItemType.SwimQuan;
			}
			if (pName == "cageitem")
			{
				return ItemType.Cage;
			}
			if (pName == "stoneitem")
			{
				return ItemType.GiantPinata;
			}
			if (pName == "fishitem")
			{
				return ItemType.Oyster;
			}
			if (pName == "sodaitem")
			{
				return ItemType.Doll;
			}
			if (pName == "eggitem")
			{
				return ItemType.WaterMelon;
			}
			if (pName == "metacrateitem")
			{
				return ItemType.MetalCrate;
			}
			if (pName == "bubblefishitem")
			{
				return ItemType.Fish;
			}
			if (pName == "fakeitem")
			{
				return ItemType.FakeDuck;
			}
			if (pName == "coloredsodaitem")
			{
				return ItemType.SingleColorDoll;
			}
			if (pName == "balloongenerator")
			{
				return ItemType.BalloonGenerator;
			}
			if (pName == "monsteritem")
			{
				return ItemType.Monster;
			}
			if (pName == "sunglassfishitem")
			{
				return ItemType.SunGlassFish;
			}
			if (pName == "colormonsteritem")
			{
				return ItemType.ColorMonster;
			}
			if (pName == "randomsoliditem")
			{
				return ItemType.RandomSolid;
			}
			if (pName == "ratholeitem")
			{
				return ItemType.MouseHole;
			}
			if (pName == "collectclockbird")
			{
				return ItemType.CollectClockBird;
			}
			if (pName == "honeyitem")
			{
				return ItemType.Honey;
			}
			if (pName == "diamondboxitem")
			{
				return ItemType.Diamond;
			}
			if (pName == "penguinitem")
			{
				return ItemType.Penguin;
			}
			if (pName == "soapitem")
			{
				return ItemType.Soap;
			}
			if (pName == "floweritem")
			{
				return ItemType.Flower;
			}
			if (pName == "molehouseitem")
			{
				return ItemType.MoleHouse;
			}
			if (pName == "bigrocketitem")
			{
				return ItemType.Blaster;
			}
			if (pName == "wallitem")
			{
				return ItemType.Wall;
			}
			if (pName == "barrelitem")
			{
				return ItemType.Barrel;
			}
			if (pName == "stonewallitem")
			{
				return ItemType.Stone;
			}
			if (pName == "pathcatitem")
			{
				return ItemType.PathCat;
			}
			if (pName == "ufoitem")
			{
				return ItemType.Ufo;
			}
			return ItemType.None;
		}

		/// <summary>
		/// Number of entities built up front when a type's pool is created. Any type not listed
		/// gets 1.
		/// </summary>
		public int GetPoolItemCount(ItemType itemType)
		{
			switch (itemType)
			{
			case ItemType.SolidColor1:
				return 165;
			case ItemType.Cell:
				return 81;
			case ItemType.Rocket:
				return 30;
			case ItemType.Bomb:
				return 30;
			case ItemType.MagicBall:
				return 30;
			case ItemType.Balloon:
				return 30;
			case ItemType.SmallBird:
				return 10;
			case ItemType.BigBird:
				return 2;
			case ItemType.Crate:
				return 30;
			case ItemType.MagicHat:
				return 15;
			case ItemType.DoubleRocket:
				return 2;
			case ItemType.DoubleBomb:
				return 1;
			case ItemType.Collect:
				return 60;
			case ItemType.ColoredBalloon:
				return 10;
			case ItemType.ClockBird:
				return 30;
			case ItemType.ColoredCrate:
				return 30;
			case ItemType.Pinata:
				return 10;
			case ItemType.CanToss:
				return 4;
			case ItemType.Jelly:
				return 30;
			case ItemType.SwimQuan:
				return 15;
			case ItemType.Cage:
				return 20;
			case ItemType.GiantPinata:
				return 2;
			case ItemType.Oyster:
				return 20;
			case ItemType.Doll:
				return 2;
			case ItemType.WaterMelon:
				return 15;
			case ItemType.SingleColorDoll:
				return 2;
			case ItemType.Path:
				return 15;
			case ItemType.CollectClockBird:
				return 30;
			case ItemType.Honey:
				return 10;
			case ItemType.Flower:
				return 10;
			case ItemType.MoleHouse:
				return 10;
			case ItemType.Wall:
				return 20;
			case ItemType.Stone:
				return 10;
			case ItemType.Ufo:
				return 10;
			}
			return 1;
		}

		/// <summary>
		/// Builds a fresh entity from a loaded prefab. It logs and returns null when the type was
		/// never loaded, and returns null when the stored prefab is null.
		/// </summary>
		public GameEntity CreateItemObject(ItemType itemType)
		{
			if (!this.cachedPrefabs.ContainsKey((int)itemType))
			{
				Debug.LogError("No item cached: " + itemType);
				return null;
			}
			GameObject gameObject = this.cachedPrefabs[(int)itemType];
			if (gameObject != null)
			{
				return this.CreateItemByPrefeb(itemType, gameObject);
			}
			return null;
		}

		/// <summary>
		/// Reuses a pre-instanced object when one exists and otherwise instantiates the prefab.
		/// Cell and Path get their own entity classes, while other types are bound by
		/// CellTools.BindItemByType. The object is then reset and deactivated so it can wait in a
		/// pool.
		/// </summary>
		public GameEntity CreateItemByPrefeb(ItemType itemType, GameObject prefeb)
		{
			GameObject gameObject = this.InstanceGameObject((int)itemType, prefeb);
			GameEntity gameEntity;
			if (itemType == ItemType.Cell)
			{
				gameEntity = new CellEntity();
				gameEntity.SetObject(gameObject);
			}
			else if (itemType == ItemType.Path)
			{
				gameEntity = new PathEntity();
				gameEntity.SetObject(gameObject);
			}
			else
			{
				gameEntity = CellTools.BindItemByType(gameObject, itemType);
			}
			// Binding can yield null, so OnCreate runs only on a real entity.
			if (gameEntity != null)
			{
				gameEntity.OnCreate();
			}
			// Reset to the parent's origin at unit scale, whether or not binding succeeded.
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(false);
			return gameEntity;
		}

		/// <summary>
		/// Fills the type's queue with GetPoolItemCount entities, for example 81 for Cell or 1 for
		/// any unlisted type.
		/// </summary>
		public void CreatItemPool(ItemType itemType, GameObject prefeb)
		{
			int poolItemCount = this.GetPoolItemCount(itemType);
			Queue<GameEntity> cacheQueue = this.GetCacheQueue(itemType);
			for (int i = 0; i < poolItemCount; i++)
			{
				cacheQueue.Enqueue(this.CreateItemByPrefeb(itemType, prefeb));
			}
		}

		/// <summary>
		/// Returns the existing queue, or creates an empty one, registers it and returns it.
		/// </summary>
		public Queue<GameEntity> GetCacheQueue(ItemType itemType)
		{
			if (this.cachedObjects.ContainsKey((int)itemType))
			{
				return this.cachedObjects[(int)itemType];
			}
			Queue<GameEntity> queue = new Queue<GameEntity>();
			this.cachedObjects[(int)itemType] = queue;
			return queue;
		}

		/// <summary>
		/// Reparents every entity currently waiting in a pool under the persistent root so it
		/// survives a scene change. Entities that are handed out at the time are not moved.
		/// </summary>
		public void SaveAllCachedItems()
		{
			foreach (KeyValuePair<int, Queue<GameEntity>> current in this.cachedObjects)
			{
				Queue<GameEntity> value = current.Value;
				if (value != null && value.Count > 0)
				{
					foreach (GameEntity current2 in value)
					{
						if (current2 != null)
						{
							current2.transform.parent = this.gamePoolBackUp.transform;
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads four common prefabs and, for each, instantiates the pool count of inactive raw
		/// objects under the persistent root. It records the prefab and an empty queue, so later
		/// load passes skip these types and GetCachedEntity builds their entities on demand from
		/// the pre-instanced objects.
		/// </summary>
		public void PreLoadCommonItem()
		{
			ItemType[] array = new ItemType[]
			{
				ItemType.SolidColor1,
				ItemType.Cell,
				ItemType.Rocket,
				ItemType.Collect
			};
			for (int i = 0; i < array.Length; i++)
			{
				AssetBundleManager.GetInstance().LoadAssetAsyncByName(this.GetPrefebName(array[i]), delegate(AssetBundleData d)
				{
					string name = d.Name;
					ItemType prefabType = this.GetPrefabType(name);
					int key = (int)prefabType;
					GameObject asset = d.GetAsset<GameObject>();
					this.cachedPrefabs[key] = asset;
					this.cachedObjects[key] = new Queue<GameEntity>();
					int poolItemCount = this.GetPoolItemCount(prefabType);
					List<GameObject> list = new List<GameObject>();
					for (int j = 0; j < poolItemCount; j++)
					{
						GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(asset);
						gameObject.SetActive(false);
						gameObject.transform.SetParent(this.gamePoolBackUp.transform);
						list.Add(gameObject);
					}
					// Add requires the key to be absent. InstanceGameObject removes the entry only
					// after its list is used up.
					this.preInstanceDict.Add(key, list);
				});
			}
		}

		/// <summary>
		/// Takes the first pre-instanced object for the type and drops the entry once its list is
		/// empty. Otherwise it instantiates prefab, which is used only on that path.
		/// </summary>
		private GameObject InstanceGameObject(int itemType, GameObject prefab = null)
		{
			GameObject gameObject;
			if (this.preInstanceDict.ContainsKey(itemType))
			{
				List<GameObject> list = this.preInstanceDict[itemType];
				gameObject = list[0];
				list.RemoveAt(0);
				if (list.Count == 0)
				{
					this.preInstanceDict.Remove(itemType);
				}
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
			}
			return gameObject;
		}
	}
}
