/*
 * Pools particle-effect instances for a match-board level. Before play, it scans the level data,
 * any predefined cell queues and the live board for item types, balloon tiles, bound cell effects
 * and bubbles. It turns these into a deduplicated set of effect types and loads each missing
 * prefab asynchronously; every load callback fills that type's idle queue, and the last one runs
 * the caller's completion action. During play, the Show and Bind methods take an entity from a
 * queue (or build one), place or attach it and track it in runningEffects until Update returns it
 * to its queue. Effect types are keyed by their int value in cachedPrefabs and cachedEffects, and
 * GetPrefebName and GetPrefabType translate between types and asset names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Plain C# singleton rather than a MonoBehaviour, so nothing here runs by itself each frame;
    /// all state lives in the one instance returned by Instance, apart from the shared pool root.
    /// </summary>
    public class EffectManager
    {
        /// <summary>
        /// Sole instance, created on the first read of Instance; the private constructor keeps
        /// other code from making more.
        /// </summary>
        private static EffectManager _lrManager;
        /// <summary>
        /// Root object that SaveAllCachedEffects parents idle entities to and that
        /// PreLoadCommonItem parents its ready objects to; created together with the singleton and
        /// kept across scene loads.
        /// </summary>
        private static GameObject effectPoolBase;

        /// <summary>
        /// Item types found by the current LoadAndCacheEffect scan, with no duplicates and none of
        /// the None, Empty and Group markers; isSuitItemType enforces both rules and
        /// GetAllEffectType expands the finished list into effect types.
        /// </summary>
        private List<ItemType> needCahceItem = new List<ItemType>();
        /// <summary>
        /// Effect types to load for the current level, deduplicated and excluding any type whose
        /// prefab is already in cachedPrefabs; filled only through TryCollectEffectType.
        /// </summary>
        private List<GameEffectType> needCahceEffect = new List<GameEffectType>();
        /// <summary>
        /// Countdown of prefab loads still outstanding: set to the request count in
        /// LoadAndCacheEffect and lowered by one in every OnPrefabLoaded call, which fires
        /// OnLoadOver when it reaches zero.
        /// </summary>
        private int needCachedItemCount;
        /// <summary>
        /// Completion callback handed to LoadAndCacheEffect; runs when the countdown reaches zero,
        /// or at once if nothing had to be loaded.
        /// </summary>
        private System.Action OnLoadOver;

        /// <summary>
        /// Idle entities per effect type, keyed by the enum's int value; GetEffect dequeues from
        /// here and RecycleEffect enqueues back.
        /// </summary>
        private Dictionary<int, Queue<EffectEntity>> cachedEffects = new Dictionary<int, Queue<EffectEntity>>();
        /// <summary>
        /// Loaded prefab per effect type, keyed by the enum's int value; a key here means the type
        /// counts as loaded, and TryCollectEffectType skips it on every later scan.
        /// </summary>
        private Dictionary<int, GameObject> cachedPrefabs = new Dictionary<int, GameObject>();
        /// <summary>
        /// Entities handed out by the Show and Bind methods and not yet recycled; Update asks each
        /// one whether it is finished.
        /// </summary>
        private List<EffectEntity> runningEffects = new List<EffectEntity>();
        /// <summary>
        /// Scratch list for Update, kept as a field and cleared at the end of each call, so the
        /// removal pass can run after the iteration over runningEffects is complete.
        /// </summary>
        private List<EffectEntity> shouldRemoveEffectEntities = new List<EffectEntity>();

        /// <summary>
        /// Inactive objects instantiated ahead of time by PreLoadCommonItem, per effect type;
        /// InstanceGameObject hands them out from the front and drops the key once a list is empty.
        /// </summary>
        private Dictionary<int, List<GameObject>> preInstanceDict = new Dictionary<int, List<GameObject>>();
       
        /// <summary>
        /// Creates the manager and its pool root together on first access. DontDestroyOnLoad keeps
        /// the root, and anything parented under it, alive across scene loads, while the static
        /// field keeps the manager itself.
        /// </summary>
        public static EffectManager Instance
        {
            get
            {
                if (_lrManager == null)
                {
                    _lrManager = new EffectManager();
                    effectPoolBase = new GameObject("effectPool");

                    Object.DontDestroyOnLoad(effectPoolBase);
                }
                return _lrManager;
            }

        }

        /// <summary>
        /// Private so that Instance is the only way to obtain the manager.
        /// </summary>
        private EffectManager()
        {
        }


        /// <summary>
        /// Expands every item type gathered in needCahceItem into the effect types it may play,
        /// going through TryCollectEffectType so a shared effect is collected once; a level with
        /// both Crate and Cage requests CAGE a single time. Item types without a case here, such as
        /// DoubleRocket, DiscoBallAndBomb and DiscoBallAndRocket, add nothing. It reads the
        /// finished list, so it must run after all TryCollectType calls of a scan.
        /// </summary>
        void GetAllEffectType()
        {
            foreach (ItemType itemType in needCahceItem)
            {
                switch (itemType)
                {
                    // All six solid colours share the one SOLID_EX explosion.
                    case ItemType.SolidColor1:
                    case ItemType.SolidColor2:
                    case ItemType.SolidColor3:
                    case ItemType.SolidColor4:
                    case ItemType.SolidColor5:
                    case ItemType.SolidColor6:
                        TryCollectEffectType(GameEffectType.SOLID_EX);
                        break;
                    case ItemType.Rocket:
                        TryCollectEffectType(GameEffectType.ROCKET_TRAIL);
                        break;
                    case ItemType.Bomb:
                        TryCollectEffectType(GameEffectType.BOMB);
                        break;
                    case ItemType.RocketAndBomb:
                        TryCollectEffectType(GameEffectType.BOMBROCKET);
                        break;
                    case ItemType.DoubleBomb:
                        TryCollectEffectType(GameEffectType.TWOBOMB);
                        break;
                    // MagicBall needs three effects together: the glow background, the line and
                    // the explosion.
                    case ItemType.MagicBall:
                        TryCollectEffectType(GameEffectType.GLOWBG);
                        TryCollectEffectType(GameEffectType.DISLINE);
                        TryCollectEffectType(GameEffectType.DISEX);
                        break;
                    case ItemType.Balloon:
                    case ItemType.BalloonGenerator:
                        TryCollectEffectType(GameEffectType.BALLON);
                        break;
                    case ItemType.DoubleDiscoBall:
                        TryCollectEffectType(GameEffectType.DOUBLEDIS_EX);
                        TryCollectEffectType(GameEffectType.DOUBLEDIS_POWER);
                        break;
                    case ItemType.MagicHat:
                    case ItemType.MouseHole:
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.SmallBird:
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.BigBird:
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    // Crate requests all four crate stages and the cage effect as well.
                    case ItemType.Crate:
                        TryCollectEffectType(GameEffectType.CRATE);
                        TryCollectEffectType(GameEffectType.CRATE_2);
                        TryCollectEffectType(GameEffectType.CRATE_3);
                        TryCollectEffectType(GameEffectType.CRATE_4);
                        TryCollectEffectType(GameEffectType.CAGE);
                        break;
                    case ItemType.ClockBird:
                        TryCollectEffectType(GameEffectType.CLOCKBIRD_DESTORY);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.ColoredCrate:
                        TryCollectEffectType(GameEffectType.CRATE_COLOR);
                        TryCollectEffectType(GameEffectType.CRATE_COLOR_2);
                        TryCollectEffectType(GameEffectType.CRATE_COLOR_3);
                        TryCollectEffectType(GameEffectType.CRATE_COLOR_4);
                        break;
                    case ItemType.Pinata:
                        TryCollectEffectType(GameEffectType.ROADBLOCK);
                        break;
                    case ItemType.CanToss:
                        TryCollectEffectType(GameEffectType.CANTOSSCLEAR);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.Jelly:
                        TryCollectEffectType(GameEffectType.JELLY_EX);
                        TryCollectEffectType(GameEffectType.JELLY_LEFT);
                        TryCollectEffectType(GameEffectType.JELLY_RIGHT);
                        TryCollectEffectType(GameEffectType.JELLY_DOWN);
                        TryCollectEffectType(GameEffectType.JELLY_UP);

                        break;
                    case ItemType.SwimQuan:
                        TryCollectEffectType(GameEffectType.CARD);
                        TryCollectEffectType(GameEffectType.QUANCOLORCHANGE);
                        break;
                    case ItemType.Cage:
                        TryCollectEffectType(GameEffectType.CAGE);
                        break;
                    case ItemType.GiantPinata:
                        TryCollectEffectType(GameEffectType.STONE_R);
                        TryCollectEffectType(GameEffectType.STONE_P);
                        TryCollectEffectType(GameEffectType.STONE_B);
                        TryCollectEffectType(GameEffectType.STONE_DESTORY);
                        break;
                    case ItemType.Oyster:
                        TryCollectEffectType(GameEffectType.FISH);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    // Doll and SingleColorDoll request the same seven effects.
                    case ItemType.Doll:
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_R);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_G);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_B);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_Y);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_P);
                        TryCollectEffectType(GameEffectType.SODA_GLASSWOOD_DESTORY);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.WaterMelon:
                        TryCollectEffectType(GameEffectType.EGG_DESTORY);
                        TryCollectEffectType(GameEffectType.EGG_PAO);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.MetalCrate:
                        TryCollectEffectType(GameEffectType.MetaCrate);
                        break;
                    case ItemType.Monster:
                    case ItemType.ColorMonster:
                        TryCollectEffectType(GameEffectType.JELLY_EX);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.Fish:
                    case ItemType.SunGlassFish:
                        TryCollectEffectType(GameEffectType.BUBBLE);
                        break;
                    case ItemType.Honey:
                        TryCollectEffectType(GameEffectType.HoneyBreak);
                        TryCollectEffectType(GameEffectType.HoneyDestory);
                        break;
                    case ItemType.Flower:
                        TryCollectEffectType(GameEffectType.FlowerFall);
                        TryCollectEffectType(GameEffectType.FlowerDestory);
                        break;
                    
                    case ItemType.SingleColorDoll:
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_R);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_G);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_B);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_Y);
                        TryCollectEffectType(GameEffectType.SODA_GLASSDESTORY_P);
                        TryCollectEffectType(GameEffectType.SODA_GLASSWOOD_DESTORY);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.MoleHouse:
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.Diamond:
                        TryCollectEffectType(GameEffectType.DiamondBox);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.Soap:
                        TryCollectEffectType(GameEffectType.SoapDestroy);
                        TryCollectEffectType(GameEffectType.BUBBLE);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.Penguin:
                        TryCollectEffectType(GameEffectType.QieDestroy);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    // Blaster and FakeBlaster request the same five coloured effects plus CARD.
                    case ItemType.Blaster:
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Blue);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Green);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Purple);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Red);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Yellow);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.FakeBlaster:
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Blue);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Green);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Purple);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Red);
                        TryCollectEffectType(GameEffectType.SuperMagicDestroy_Yellow);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    case ItemType.Barrel:
                        TryCollectEffectType(GameEffectType.BarrelDestroy);
                        TryCollectEffectType(GameEffectType.CARD);
                        break;
                    // Stone reuses the two flower effects.
                    case ItemType.Stone:
                        TryCollectEffectType(GameEffectType.FlowerFall);
                        TryCollectEffectType(GameEffectType.FlowerDestory);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds an effect type to the load list unless its prefab is already cached, from an
        /// earlier scan or from PreLoadCommonItem, or it is already listed. A type loaded for one
        /// level is therefore not requested again by later scans.
        /// </summary>
        void TryCollectEffectType(GameEffectType effectType)
        {
            if (cachedPrefabs.ContainsKey((int)effectType))
            {
                return;
            }
            if (!needCahceEffect.Contains(effectType))
            {
                needCahceEffect.Add(effectType);
            }
        }

        /// <summary>
        /// Starts an asynchronous load of the type's prefab with no callback, so nothing is cached
        /// or pooled here. The length check skips names shorter than two characters, which includes
        /// the empty name GetPrefebName returns for types it has no entry for.
        /// </summary>
        void JustPreLoadEffect(GameEffectType gameEffectType)
        {
            string pName = GetPrefebName(gameEffectType);
            if(pName.Length > 1)
                AssetBundleManager.GetInstance().LoadAssetAsyncByName(pName,null);
        }



        /// <summary>
        /// Converts a cell's bind id into an effect type by a fixed offset: bind id 1 gives the
        /// enum value 79, and bind id 5 gives 83. BindCellEffect only calls it for ids above zero,
        /// while the board scan skips only zero.
        /// </summary>
        GameEffectType GetCellEffectType(int bindID)
        {
            return (GameEffectType)(78 + bindID);
        }
        /// <summary>
        /// Builds the load list for the level about to be played and starts loading it. It resets
        /// the per-scan state, gathers item types from the cell groups, the predefined queues and
        /// the live board, then adds fixed and level-gated extras. GetAllEffectType expands the
        /// result, and every missing prefab is requested. The action runs once all requests have
        /// called back, or before this method returns when everything needed was already cached.
        /// </summary>
        public void LoadAndCacheEffect(System.Action action)
        {
            // Clearing both lists and the counter first keeps a previous level's requests out of
            // this scan; cachedPrefabs is not cleared, so already loaded types stay skipped.
            needCahceItem.Clear();
            needCahceEffect.Clear();
            needCachedItemCount = 0;
            LevelDataManager levelData = LevelDataManager.Instance;
            CellGroup[] groups = levelData.cellGroups;
            // Each item in each group adds its type, its tile id for coloured balloons, and its
            // detail, where a frame adds Cage.
            foreach (CellGroup g in groups)
            {
                ItemData[] cells = g.items;
                foreach (ItemData c in cells)
                {
                    //需要的效果
                    TryCollectType(c.type);
                    //需要的球
                    CheckBallon(c.tileId);
                    TryCollectDetail(c.detail);
                }
            }
            // Predefined cells are scanned the same way, but only when the level data flags that
            // it has them.
            if (levelData.hasPreDef)
            {
                var queues = levelData.preDefCells;
                foreach (var queue in queues)
                {
                    foreach (var data in queue)
                    {
                        //需要的效果
                        TryCollectType(data.type);
                        TryCollectDetail(data.detail);
                        //需要的球
                        CheckBallon(data.tileId);
                    }
                }
            }
            // The live board is scanned as well, adding each present item's type, tile, detail and
            // inner type.
            LevelManager lManager = LevelManager.Instance;
            Cell[][] cells2 = lManager.cells;
            int width = lManager.GetWdith();
            int height = lManager.GetHeight();
            // Walks the board column by column: i runs over the width and j over the height, so
            // cells is indexed [column][row]. Every cell within those bounds must be non-null,
            // because c2 is read without a check.
            for (int i = 0; i < width; i++)
                for (int j = 0; j < height; j++)
                {
                    Cell c2 = cells2[i][j];
                    Item item = c2.curItem;
                    // An empty cell still has its bound effect and bubble checked below; only the
                    // item-based collection needs an item.
                    if (item != null)
                    {
                        //需要的效果
                        TryCollectType(item.GetItemType());
                        //需要的球
                        CheckBallon(item.GetTileId());
                        ItemDetail detail = item.GetDetail();
                        TryCollectDetail(detail);
                        //内部的
                        TryCollectType(item.GetInnerType());
                    }
                    //绑定的特效
                    int bindid = c2.BindEffectId;
                    // Zero means no bound effect; any other id, negative ones included, goes
                    // through GetCellEffectType.
                    if (bindid != 0)
                    {
                        TryCollectEffectType(GetCellEffectType(bindid));
                    }
                    //下面的效果
                    if (c2.hasBubble)
                    {
                        TryCollectEffectType(GameEffectType.BUBBLE);

                    }

                }
            // Boss levels add the boss's own item type and the boss hurt effect.
            if (lManager.IsBossLevel())
            {
                TryCollectType(lManager.GetBossItemType());
                TryCollectEffectType(GameEffectType.BossHurt);
            }

            // Requested on every level whatever the board holds: the rocket item's effects, plus
            // the collect, collect bar and move count effects.
            TryCollectType(ItemType.Rocket);
            TryCollectEffectType(GameEffectType.COLLECT);
            TryCollectEffectType(GameEffectType.Collect_Bar);
            TryCollectEffectType(GameEffectType.MOVECOUNT);

            // From level 2 on, the special item types listed here and the combo hint are prepared
            // too; DoubleBomb is passed twice, but isSuitItemType drops the second call. The tool
            // effects then unlock by CurLevel: at CurLevel 13, hammer and anvil effects are
            // requested, while shoes wait for 18.
            if (SceneData.Instance.level > 1)
            {
                TryCollectType(ItemType.Bomb);
                TryCollectType(ItemType.MagicBall);
                TryCollectType(ItemType.RocketAndBomb);
                TryCollectType(ItemType.DiscoBallAndBomb);
                TryCollectType(ItemType.DiscoBallAndRocket);
                TryCollectType(ItemType.DoubleBomb);
                TryCollectType(ItemType.DoubleDiscoBall);
                TryCollectType(ItemType.DoubleRocket);
                TryCollectType(ItemType.DoubleBomb);
                TryCollectEffectType(GameEffectType.COMBOHINT);

                if (lManager.CurLevel >= 9)
                {
                    TryCollectEffectType(GameEffectType.HAMMER);
                    TryCollectEffectType(GameEffectType.HAMMER_HIT);
                }
                if (lManager.CurLevel >= 13)
                {
                    TryCollectEffectType(GameEffectType.ANVIL);
                    TryCollectEffectType(GameEffectType.ANVIL_EXPLODE);
                }
                if (lManager.CurLevel >= 18)
                    TryCollectEffectType(GameEffectType.SHOES);
            }
            // Runs last so it sees every item type gathered above.
            GetAllEffectType();



            // The countdown equals the number of requests about to be made. OnLoadOver is stored
            // before any load starts, so a callback that arrives during the loop below finds it
            // set.
            needCachedItemCount = needCahceEffect.Count;
            OnLoadOver = action;
            // With nothing to load, the action runs right here, and the loop below does nothing
            // because the list is empty.
            if (needCachedItemCount == 0)
            {

                OnLoadOver();
            }
            // Each load reports back to OnPrefabLoaded, which caches and pools the prefab and
            // counts down.
            foreach (GameEffectType type in needCahceEffect)
            {
                AssetBundleManager.GetInstance().LoadAssetAsyncByName(GetPrefebName(type), OnPrefabLoaded);
            }
        }

        /// <summary>
        /// A detail with a frame means the cage effect may be needed, so Cage joins the item types;
        /// a null detail adds nothing.
        /// </summary>
        void TryCollectDetail(ItemDetail detail)
        {
            if(detail != null && detail.HasFrame())
            {
                TryCollectType(ItemType.Cage);
            }
        }

        /// <summary>
        /// Adds the item type to the scan list at most once; isSuitItemType refuses duplicates and
        /// the placeholder types.
        /// </summary>
        public void TryCollectType(ItemType itemType)
        {
            if (isSuitItemType(itemType))
            {
                needCahceItem.Add(itemType);
            }
        }

        /// <summary>
        /// Maps the six coloured balloon tiles to their matching balloon effects; any other tile id
        /// adds nothing.
        /// </summary>
        public void CheckBallon(TileId tileId)
        {
            switch (tileId)
            {
                case TileId.ColoredBallon1:
                    TryCollectEffectType(GameEffectType.BALLON_YELLOW);
                    break;
                case TileId.ColoredBallon2:
                    TryCollectEffectType(GameEffectType.BALLON_RED);
                    break;
                case TileId.ColoredBallon3:
                    TryCollectEffectType(GameEffectType.BALLON_BLUE);
                    break;
                case TileId.ColoredBallon4:
                    TryCollectEffectType(GameEffectType.BALLON_GREEN);
                    break;
                case TileId.ColoredBallon5:
                    TryCollectEffectType(GameEffectType.BALLON_PURPLE);
                    break;
                case TileId.ColoredBallon6:
                    TryCollectEffectType(GameEffectType.BALLON_ORANGE);
                    break;
            }
        }



        /// <summary>
        /// Returns true only for a real item type not yet in needCahceItem. None, Empty and Group
        /// are never collected, and a second call with the same type returns false. needCahceItem
        /// is cleared at the start of each scan, so the duplicate check only covers one scan.
        /// </summary>
        public bool isSuitItemType(ItemType itemType)
        {
            if (itemType == ItemType.None || itemType == ItemType.Empty || itemType == ItemType.Group)
            {
                return false;
            }
            else if (needCahceItem.Contains(itemType))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Takes an entity for the type and, when the cell has an entity with a transform, copies
        /// that world position onto it. It then initialises the effect and tracks it in
        /// runningEffects so Update can recycle it. With a null cell, or a cell without an entity,
        /// the effect keeps the position it already had.
        /// </summary>
        public EffectEntity ShowEffect(GameEffectType effectType, Cell cell)
        {
            EffectEntity entity = GetEffect(effectType);
            if (cell != null)
            {
                CellEntity ce = LevelEntityManager.Instance.GetCellEntity(cell);
                if (ce != null && ce.transform != null)
                {
                    
                    entity.transform.position = ce.transform.position;
                }
            }
            entity.Init();
            runningEffects.Add(entity);
            return entity;

        }
        /// <summary>
        /// Attaches the cell's bound effect as a child of the cell entity, so it moves with that
        /// entity, and GameTools.Init is applied to it after reparenting. Bind ids of zero or less
        /// return null; so does a type with no pool, and such a null is not tracked.
        /// </summary>
        public EffectEntity BindCellEffect(Cell cell, CellEntity cellEntity)
        {
            int bindId = cell.BindEffectId;
            if (bindId <= 0)
            {
                return null;
            }
            GameEffectType effectType = GetCellEffectType(bindId);
            EffectEntity entity = GetEffect(effectType);
            if (entity != null)
            {
                entity.Init();
                entity.transform.parent = cellEntity.transform;
                GameTools.Init(entity.transform);
            }
            if (entity != null) runningEffects.Add(entity);

            return entity;
        }
        /// <summary>
        /// Takes an entity, initialises it and binds it to the item through the entity's own Bind;
        /// a null entity from a type with no pool is returned as null and not tracked.
        /// </summary>
        public EffectEntity BindEffect(GameEffectType effectType, Item item)
        {
            EffectEntity entity = GetEffect(effectType);
            if (entity != null)
            {
                entity.Init();

                entity.Bind(item);
            }
            if (entity != null) runningEffects.Add(entity);
            return entity;

        }
        /// <summary>
        /// Same flow as BindEffect, but binds to any transform through BindTranfrom.
        /// </summary>
        public EffectEntity BindEffectTo(GameEffectType effectType, Transform transform)
        {
            EffectEntity entity = GetEffect(effectType);
            if (entity != null)
            {
                entity.Init();

                entity.BindTranfrom(transform);
            }
            if (entity != null) runningEffects.Add(entity);

            return entity;

        }
        /// <summary>
        /// Copies the transform's world position onto a new entity once, without parenting or
        /// binding it; a null entity is returned as null and not tracked.
        /// </summary>
        public EffectEntity ShowEffectTo(GameEffectType effectType, Transform transform)
        {
            EffectEntity entity = GetEffect(effectType);
            if (entity != null)
            {
                entity.Init();
                entity.transform.position = transform.position;
            }
            if (entity != null) runningEffects.Add(entity);

            return entity;

        }
        /// <summary>
        /// Reuses an idle entity of the type when one is queued, otherwise builds a new one from
        /// the cached prefab. The pool only grows: entities are never destroyed here. A type that
        /// was never loaded gives null.
        /// </summary>
        public EffectEntity GetEffect(GameEffectType effectType)
        {
            // In this class, cachedEffects gains a key only when a pool is created, by
            // CreatItemPool through GetCacheQueue or by PreLoadCommonItem. This check is therefore
            // what decides whether a type counts as loaded.
            if (!cachedEffects.ContainsKey((int)effectType))
            {
                Debug.LogError("no eff for item: " + effectType);
                return null;
            }
            Queue<EffectEntity> queue = cachedEffects[(int)effectType];
            // An empty queue is not an error, because a new entity is built from the prefab. With
            // SOLID_EX pooled at 30, the 31st explosion running at the same time creates a new
            // entity, and all 31 go back to the queue when recycled.
            if (queue != null && queue.Count > 0)
            {
                return queue.Dequeue();
            }
            else
            {
                return CreateEffect(effectType);
            }
        }

        /// <summary>
        /// Returns an entity to its type's queue, guarded by the recyled flag so an entity already
        /// marked recycled is not passed to OnRecycle or queued again. The entity stays in
        /// runningEffects; Update and Clear take it out of that list themselves.
        /// </summary>
        public void RemoveEffect(EffectEntity effectEntity)
        {
            if (!effectEntity.recyled)
            {
                // OnRecycle runs before the entity is queued, so its reset work is done before
                // GetEffect can hand the entity out again.
                effectEntity.OnRecycle();
                RecycleEffect(effectEntity.effectType, effectEntity);
            }
        }

        /// <summary>
        /// The indexer assumes a prefab is stored for the type. GetEffect only gets here after
        /// finding the type in cachedEffects, and in this class both dictionaries gain the key in
        /// the same load callback. A stored null prefab gives a null entity.
        /// </summary>
        private EffectEntity CreateEffect(GameEffectType effectType)
        {
            GameObject prebab = cachedPrefabs[(int)effectType];
            if (prebab != null)
                return CreateItemByPrefeb(effectType, prebab);

            else
                return null;
        }

        /// <summary>
        /// Moves the entity's transform to the end of its sibling list and queues it as idle; the
        /// type's queue must already exist, because the dictionary indexer throws otherwise.
        /// </summary>
        private void RecycleEffect(GameEffectType effectType, EffectEntity effectEntity)
        {
            effectEntity.transform.SetAsLastSibling();
            cachedEffects[(int)effectType].Enqueue(effectEntity);
        }

        /// <summary>
        /// Asset file name for each effect type. It must stay in step with GetPrefabType, which
        /// maps a loaded asset's name back to its type using the same name in lowercase without the
        /// .prefab extension and spelled the same way, as BalloonBroken_Greeen.prefab pairs with
        /// balloonbroken_greeen. Types without an entry give an empty name.
        /// </summary>
        public string GetPrefebName(GameEffectType effectType)
        {
            switch (effectType)
            {
                case GameEffectType.SOLID_EX:
                    return "Normal_Bom.prefab";
                case GameEffectType.COLLECT:
                    return "Polysynthesis_FX.prefab";
                case GameEffectType.COMBOHINT:
                    return "Daoju_BG_FX.prefab";
                case GameEffectType.ROCKET_TRAIL:
                    return "RocketTrail.prefab";
                case GameEffectType.BOMB:
                    return "Bomb_fx.prefab";
                case GameEffectType.BOMBROCKET:
                    return "HuojianZhadanHecheng.prefab";
                case GameEffectType.TWOBOMB:
                    return "BigBom.prefab";
                case GameEffectType.DISEX:
                    return "TangQiu_FX_02.prefab";
                case GameEffectType.DISLINE:
                    return "TangQiu_FX_01.prefab";
                case GameEffectType.GLOWBG:
                    return "BG_Glow.prefab";
                case GameEffectType.BALLON:
                    return "BalloonBroken_Pink.prefab";
                case GameEffectType.DOUBLEDIS_POWER:
                    return "DoubleDisco_FX.prefab";
                case GameEffectType.DOUBLEDIS_EX:
                    return "DoubleDisco_FX01.prefab";
                case GameEffectType.CARD:
                    return "Card_Trail.prefab";
                case GameEffectType.BALLON_YELLOW:
                    return "BalloonBroken_Yellow.prefab";
                case GameEffectType.BALLON_RED:
                    return "BalloonBroken_Red.prefab";
                case GameEffectType.BALLON_BLUE:
                    return "BalloonBroken_Blue.prefab";
                case GameEffectType.BALLON_GREEN:
                    return "BalloonBroken_Greeen.prefab";
                case GameEffectType.BALLON_ORANGE:
                    return "BalloonBroken_Orange.prefab";
                case GameEffectType.BALLON_PURPLE:
                    return "BalloonBroken_Purple.prefab";
                case GameEffectType.MOVECOUNT:
                    return "youxijieshufeidaoju.prefab";
                case GameEffectType.CHILDREN:
                    return "xiaojidiaomao.prefab";
                case GameEffectType.BIG_CHILDREN:
                    return "xiaojidiaomao_big.prefab";
                case GameEffectType.BUBBLE:
                    return "qipaobaolie.prefab";
                case GameEffectType.CRATE:
                    return "Wood_Destory.prefab";
                case GameEffectType.CRATE_2:
                    return "WoodBox_02_Normal.prefab";
                case GameEffectType.CRATE_3:
                    return "WoodBox_Normal.prefab";
                case GameEffectType.CRATE_4:
                    return "Wood_04_Normal.prefab";
                case GameEffectType.CLOCKBIRD_DESTORY:
                    return "ClockBird_Destory.prefab";
                case GameEffectType.CRATE_COLOR:
                    return "Wood_Color_Destory.prefab";
                case GameEffectType.CRATE_COLOR_2:
                    return "Wood_Color_02_Normal.prefab";
                case GameEffectType.CRATE_COLOR_3:
                    return "Wood_Color_Normal.prefab";
                case GameEffectType.CRATE_COLOR_4:
                    return "Wood_Color_04_Normal.prefab";
                case GameEffectType.ROADBLOCK:
                    return "RoadBlock_FX.prefab";
                case GameEffectType.CANTOSSCLEAR:
                    return "Wood_Milk.prefab";
                case GameEffectType.HAMMER:
                    return "Hanmmer_FX.prefab";
                case GameEffectType.HAMMER_HIT:
                    return "Hammer_Hit_FX.prefab";
                case GameEffectType.ANVIL:
                    return "Tie.prefab";
                case GameEffectType.ANVIL_EXPLODE:
                    return "Tie_FX.prefab";
                case GameEffectType.SHOES:
                    return "Shoes.prefab";
                case GameEffectType.QUANCOLORCHANGE:
                    return "Quan_Destroy.prefab";
                case GameEffectType.CAGE:
                    return "tiewang_01.prefab";
                case GameEffectType.STONE_R:
                    return "Stone_Boom_FX_r.prefab";
                case GameEffectType.STONE_B:
                    return "Stone_Boom_FX_b.prefab";
                case GameEffectType.STONE_P:
                    return "Stone_Boom_FX_p.prefab";
                case GameEffectType.STONE_DESTORY:
                    return "StoneEffect.prefab";
                case GameEffectType.FISH:
                    return "xiaochou_box.prefab";
                case GameEffectType.SODA_GLASSWOOD_DESTORY:
                    return "Soda_Destory.prefab";
                case GameEffectType.SODA_GLASSDESTORY_Y:
                    return "Glass_Destroy_y.prefab";
                case GameEffectType.SODA_GLASSDESTORY_B:
                    return "Glass_Destroy_b.prefab";
                case GameEffectType.SODA_GLASSDESTORY_G:
                    return "Glass_Destroy_g.prefab";
                case GameEffectType.SODA_GLASSDESTORY_R:
                    return "Glass_Destroy_r.prefab";
                case GameEffectType.SODA_GLASSDESTORY_P:
                    return "Glass_Destroy_p.prefab";
                case GameEffectType.EGG_DESTORY:
                    return "Egg_FX_03.prefab";
                case GameEffectType.EGG_TRAIL:
                    return "Egg_Trail.prefab";
                case GameEffectType.EGG_PAO:
                    return "qipaobaolie01.prefab";
                case GameEffectType.JELLY_EX:
                    return "GuoDong_Destroy.prefab";
                case GameEffectType.JELLY_UP:
                    return "GuoDong_FX_Up.prefab";
                case GameEffectType.JELLY_DOWN:
                    return "GuoDong_FX_Down.prefab";
                case GameEffectType.JELLY_LEFT:
                    return "GuoDong_FX_Left.prefab";
                case GameEffectType.JELLY_RIGHT:
                    return "GuoDong_FX_Right.prefab";
                case GameEffectType.DAOJU_COLLECT_FX:
                    return "Daoju_Collect_FX.prefab";
                case GameEffectType.MetaCrate:
                    return "TieXiangzi.prefab";
                case GameEffectType.CELL_Link_Down:
                    return "CellDown.prefab";
                case GameEffectType.CELL_Link_Down_Red:
                    return "CellDown01.prefab";
                case GameEffectType.CELL_Link_Down_Yellow:
                    return "CellDown02.prefab";
                case GameEffectType.CELL_Link_Up:
                    return "CellUp.prefab";
                case GameEffectType.CELL_Link_Up_Red:
                    return "CellUp01.prefab";
                case GameEffectType.CELL_Link_Up_Yellow:
                    return "CellUp02.prefab";
                case GameEffectType.CELL_LingDang_Down:
                    return "LingDangDown.prefab";
                case GameEffectType.CELL_LingDang_UP:
                    return "LingDangUp.prefab";
                case GameEffectType.Collect_Bar:
                    return "PointGlow.prefab";
                case GameEffectType.BossHurt:
                    return "shouji.prefab";
                case GameEffectType.HoneyBreak:
                    return "Fengmi_Glass_Destroy.prefab";
                case GameEffectType.FlowerFall:
                    return "HuaPu_Destroy.prefab";
                case GameEffectType.FlowerDestory:
                    return "HuaPu_Destroy01.prefab";
                case GameEffectType.HoneyDestory:
                    return "FengMi_Destroy.prefab";
                case GameEffectType.DiamondBox:
                    return "Bang_Destroy.prefab";
                case GameEffectType.SoapDestroy:
                    return "Feizao_Destroy.prefab";
                case GameEffectType.QieDestroy:
                    return "Qie_Destroy.prefab";
                case GameEffectType.SuperMagicDestroy_Blue:
                    return "BigRocket_Destroy_Blue.prefab";
                case GameEffectType.SuperMagicDestroy_Green:
                    return "BigRocket_Destroy_Green.prefab";
                case GameEffectType.SuperMagicDestroy_Purple:
                    return "BigRocket_Destroy_Purple.prefab";
                case GameEffectType.SuperMagicDestroy_Red:
                    return "BigRocket_Destroy_Red.prefab";
                case GameEffectType.SuperMagicDestroy_Yellow:
                    return "BigRocket_Destroy_Yellow.prefab";
                case GameEffectType.BarrelDestroy:
                    return "Mutong_Destroy.prefab";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reverse of GetPrefebName, used by the load callbacks to recover the effect type from
        /// AssetBundleData.Name, so it expects that name in lowercase without the extension. Any
        /// name it does not know gives SOLID_EX, and the callback then treats the asset as that
        /// type.
        /// </summary>
        public GameEffectType GetPrefabType(string pName)
        {
            switch (pName)
            {
                case "normal_bom":
                    return GameEffectType.SOLID_EX;
                case "polysynthesis_fx":
                    return GameEffectType.COLLECT;
                case "daoju_bg_fx":
                    return GameEffectType.COMBOHINT;
                case "rockettrail":
                    return GameEffectType.ROCKET_TRAIL;
                case "bomb_fx":
                    return GameEffectType.BOMB;
                case "huojianzhadanhecheng":
                    return GameEffectType.BOMBROCKET;
                case "bigbom":
                    return GameEffectType.TWOBOMB;
                case "tangqiu_fx_02":
                    return GameEffectType.DISEX;
                case "tangqiu_fx_01":
                    return GameEffectType.DISLINE;
                case "bg_glow":
                    return GameEffectType.GLOWBG;
                case "balloonbroken_pink":
                    return GameEffectType.BALLON;
                case "doubledisco_fx01":
                    return GameEffectType.DOUBLEDIS_EX;
                case "doubledisco_fx":
                    return GameEffectType.DOUBLEDIS_POWER;
                case "card_trail":
                    return GameEffectType.CARD;
                case "balloonbroken_yellow":
                    return GameEffectType.BALLON_YELLOW;
                case "balloonbroken_red":
                    return GameEffectType.BALLON_RED;
                case "balloonbroken_blue":
                    return GameEffectType.BALLON_BLUE;
                case "balloonbroken_orange":
                    return GameEffectType.BALLON_ORANGE;
                case "balloonbroken_greeen":
                    return GameEffectType.BALLON_GREEN;
                case "balloonbroken_purple":
                    return GameEffectType.BALLON_PURPLE;
                case "youxijieshufeidaoju":
                    return GameEffectType.MOVECOUNT;
                case "xiaojidiaomao":
                    return GameEffectType.CHILDREN;
                case "xiaojidiaomao_big":
                    return GameEffectType.BIG_CHILDREN;
                case "qipaobaolie":
                    return GameEffectType.BUBBLE;
                case "wood_destory":
                    return GameEffectType.CRATE;
                case "woodbox_02_normal":
                    return GameEffectType.CRATE_2;
                case "woodbox_normal":
                    return GameEffectType.CRATE_3;
                case "wood_04_normal":
                    return GameEffectType.CRATE_4;
                case "clockbird_destory":
                    return GameEffectType.CLOCKBIRD_DESTORY;
                case "wood_color_destory":
                    return GameEffectType.CRATE_COLOR;
                case "wood_color_02_normal":
                    return GameEffectType.CRATE_COLOR_2;
                case "wood_color_normal":
                    return GameEffectType.CRATE_COLOR_3;
                case "wood_color_04_normal":
                    return GameEffectType.CRATE_COLOR_4;
                case "roadblock_fx":
                    return GameEffectType.ROADBLOCK;
                case "wood_milk":
                    return GameEffectType.CANTOSSCLEAR;
                case "hanmmer_fx":
                    return GameEffectType.HAMMER;
                case "hammer_hit_fx":
                    return GameEffectType.HAMMER_HIT;
                case "tie":
                    return GameEffectType.ANVIL;
                case "tie_fx":
                    return GameEffectType.ANVIL_EXPLODE;
                case "shoes":
                    return GameEffectType.SHOES;
                case "quan_destroy":
                    return GameEffectType.QUANCOLORCHANGE;
                case "tiewang_01":
                    return GameEffectType.CAGE;
                case "stone_boom_fx_p":
                    return GameEffectType.STONE_P;
                case "stone_boom_fx_r":
                    return GameEffectType.STONE_R;
                case "stone_boom_fx_b":
                    return GameEffectType.STONE_B;
                case "stoneeffect":
                    return GameEffectType.STONE_DESTORY;
                case "xiaochou_box":
                    return GameEffectType.FISH;
                case "soda_destory":
                    return GameEffectType.SODA_GLASSWOOD_DESTORY;
                case "glass_destroy_r":
                    return GameEffectType.SODA_GLASSDESTORY_R;
                case "glass_destroy_g":
                    return GameEffectType.SODA_GLASSDESTORY_G;
                case "glass_destroy_b":
                    return GameEffectType.SODA_GLASSDESTORY_B;
                case "glass_destroy_y":
                    return GameEffectType.SODA_GLASSDESTORY_Y;
                case "glass_destroy_p":
                    return GameEffectType.SODA_GLASSDESTORY_P;
                case "egg_fx_03":
                    return GameEffectType.EGG_DESTORY;
                case "qipaobaolie01":
                    return GameEffectType.EGG_PAO;
                case "egg_trail":
                    return GameEffectType.EGG_TRAIL;
                case "guodong_destroy":
                    return GameEffectType.JELLY_EX;
                case "guodong_fx_up":
                    return GameEffectType.JELLY_UP;
                case "guodong_fx_down":
                    return GameEffectType.JELLY_DOWN;
                case "guodong_fx_left":
                    return GameEffectType.JELLY_LEFT;
                case "guodong_fx_right":
                    return GameEffectType.JELLY_RIGHT;
                case "daoju_collect_fx":
                    return GameEffectType.DAOJU_COLLECT_FX;
                case "tiexiangzi":
                    return GameEffectType.MetaCrate;
                case "celldown":
                    return GameEffectType.CELL_Link_Down;
                case "celldown01":
                    return GameEffectType.CELL_Link_Down_Red;
                case "celldown02":
                    return GameEffectType.CELL_Link_Down_Yellow;
                case "cellup":
                    return GameEffectType.CELL_Link_Up;
                case "cellup01":
                    return GameEffectType.CELL_Link_Up_Red;
                case "cellup02":
                    return GameEffectType.CELL_Link_Up_Yellow;
                case "lingdangdown":
                    return GameEffectType.CELL_LingDang_Down;
                case "lingdangup":
                    return GameEffectType.CELL_LingDang_UP;
                case "shouji":
                    return GameEffectType.BossHurt;
                case "pointglow":
                    return GameEffectType.Collect_Bar;
                case "fengmi_glass_destroy":
                    return GameEffectType.HoneyBreak;
                case "fengmi_destroy":
                    return GameEffectType.HoneyDestory;
                case "huapu_destroy":
                    return GameEffectType.FlowerFall;
                case "huapu_destroy01":
                    return GameEffectType.FlowerDestory;
                case "bang_destroy":
                    return GameEffectType.DiamondBox;
                case "feizao_destroy":
                    return GameEffectType.SoapDestroy;
                case "qie_destroy":
                    return GameEffectType.QieDestroy;
                case "bigrocket_destroy_blue":
                    return GameEffectType.SuperMagicDestroy_Blue;
                case "bigrocket_destroy_green":
                    return GameEffectType.SuperMagicDestroy_Green;
                case "bigrocket_destroy_purple":
                    return GameEffectType.SuperMagicDestroy_Purple;
                case "bigrocket_destroy_red":
                    return GameEffectType.SuperMagicDestroy_Red;
                case "bigrocket_destroy_yellow":
                    return GameEffectType.SuperMagicDestroy_Yellow;
                case "mutong_destroy":
                    return GameEffectType.BarrelDestroy;


                default:
                    return GameEffectType.SOLID_EX;
            }
        }
        /// <summary>
        /// Load callback for LoadAndCacheEffect. The first asset for a type becomes its prefab and
        /// gets its pool of inactive entities at once; a later asset resolving to a type already
        /// cached is ignored but still counts. With three requests, the count goes 3, 2, 1, 0, and
        /// the action runs on the third callback.
        /// </summary>
        public void OnPrefabLoaded(AssetBundleData data)
        {
            string pName = data.Name;
            GameEffectType effectType = GetPrefabType(pName);
            if (!cachedPrefabs.ContainsKey((int)effectType))
            {

                cachedPrefabs[(int)effectType] = data.GetAsset<GameObject>();
                CreatItemPool(effectType, cachedPrefabs[(int)effectType]);
            }
            needCachedItemCount--;
            if (needCachedItemCount == 0)
            {
                OnLoadOver();
            }

        }

        /// <summary>
        /// Pre-fills a type's idle queue with GetPoolItemCount entities, creating the queue if
        /// needed. Entities that come back null are left out, so the queue can hold fewer; CRATE
        /// gets 20, and a type with no listed count gets 1.
        /// </summary>
        public void CreatItemPool(GameEffectType effectType, GameObject prefeb)
        {
            int poolItemCount = GetPoolItemCount(effectType);
            Queue<EffectEntity> queue = GetCacheQueue(effectType);
            for (int i = 0; i < poolItemCount; i++)
            {
                EffectEntity entity = CreateItemByPrefeb(effectType, prefeb);
                if (entity != null)
                {
                    queue.Enqueue(entity);

                }
            }
        }

        /// <summary>
        /// Returns the type's idle queue, creating and storing an empty one on first use so callers
        /// can enqueue without checking.
        /// </summary>
        public Queue<EffectEntity> GetCacheQueue(GameEffectType effectType)
        {
            if (cachedEffects.ContainsKey((int)effectType))
            {
                return cachedEffects[(int)effectType];
            }
            else
            {
                Queue<EffectEntity> newQueue = new Queue<EffectEntity>();
                cachedEffects[(int)effectType] = newQueue;
                return newQueue;
            }
        }

        /// <summary>
        /// Builds one pooled entity. It takes a GameObject from InstanceGameObject, a ready one
        /// left by PreLoadCommonItem or else a fresh instance, and lets CellTools.BindEffectByType
        /// supply its EffectEntity. It then resets local position and scale and deactivates the
        /// object. When the entity is null, the GameObject is still created and deactivated, but
        /// nothing here keeps a reference to it.
        /// </summary>
        public EffectEntity CreateItemByPrefeb(GameEffectType effectType, GameObject prefeb)
        {
            if (prefeb == null)
            {
                Debug.LogError("no effectType: " + effectType);
                return null;
            }
            GameObject item = InstanceGameObject((int)effectType, prefeb);
            EffectEntity entity = CellTools.BindEffectByType(item, effectType);
            if (entity != null)
            {
                // The stored type is what RemoveEffect uses to route the entity back to the right
                // queue.
                entity.effectType = effectType;
                entity.Init();
            }
            
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SetActive(false);
            return entity;

        }

        /// <summary>
        /// Number of entities built ahead of time for a type when its prefab loads. This is only
        /// the starting size, since GetEffect builds more on demand; types not listed get 1.
        /// </summary>
        public int GetPoolItemCount(GameEffectType effectType)
        {
            switch (effectType)
            {

                case GameEffectType.SOLID_EX:
                    return 30;

                case GameEffectType.COLLECT:
                    return 15;
                case GameEffectType.COMBOHINT:
                    return 5;
                case GameEffectType.BOMB:
                    return 1;
                case GameEffectType.DISLINE:
                    return 30;

                case GameEffectType.BALLON:
                    return 20;

                case GameEffectType.CARD:
                    return 3;
                case GameEffectType.MOVECOUNT:
                    return 5;
                case GameEffectType.CHILDREN:
                    return 3;

                case GameEffectType.BIG_CHILDREN:
                    return 1;
                case GameEffectType.BUBBLE:
                    return 30;

                case GameEffectType.CRATE:
                    return 20;
                case GameEffectType.CRATE_2:
                    return 20;
                case GameEffectType.CRATE_3:
                    return 20;
                case GameEffectType.CRATE_4:
                    return 20;
                case GameEffectType.CLOCKBIRD_DESTORY:
                    return 20;
                case GameEffectType.CRATE_COLOR:
                    return 10;
                case GameEffectType.CRATE_COLOR_2:
                    return 10;
                case GameEffectType.CRATE_COLOR_3:
                    return 10;
                case GameEffectType.CRATE_COLOR_4:
                    return 10;
                case GameEffectType.ROADBLOCK:
                    return 20;
                case GameEffectType.CANTOSSCLEAR:
                    return 2;
                case GameEffectType.QUANCOLORCHANGE:
                    return 15;
                case GameEffectType.CAGE:
                    return 20;
                case GameEffectType.STONE_DESTORY:
                    return 2;
                case GameEffectType.FISH:
                    return 20;
                case GameEffectType.SODA_GLASSWOOD_DESTORY:
                    return 2;
                case GameEffectType.EGG_DESTORY:
                    return 15;
                case GameEffectType.EGG_TRAIL:
                    return 10;
                case GameEffectType.HoneyDestory:
                    return 10;
                default:
                    return 1;

            }
        }

        /// <summary>
        /// Recycles finished entities. EffectManager is not a MonoBehaviour, so this runs only when
        /// a caller invokes it. Entities reporting ShouldRemove are gathered first and handled in a
        /// second loop, because removing from runningEffects inside its own foreach would throw
        /// InvalidOperationException.
        /// </summary>
        public void Update()
        {
            foreach (EffectEntity entity in runningEffects)
            {
                if (entity.ShouldRemove())
                {
                    shouldRemoveEffectEntities.Add(entity);
                }
            }
            foreach (EffectEntity entity in shouldRemoveEffectEntities)
            {
                // The entity leaves the tracked list before it is recycled, so a queued entity is
                // not also checked by later Update calls.
                runningEffects.Remove(entity);
                RemoveEffect(entity);
            }
            shouldRemoveEffectEntities.Clear();

        }

        /// <summary>
        /// Recycles every running entity, then empties the list. RemoveEffect does not touch
        /// runningEffects, so iterating the list here does not conflict with the recycling.
        /// </summary>
        public void Clear()
        {
            foreach (EffectEntity entity in runningEffects)
            {
                RemoveEffect(entity);
            }
            runningEffects.Clear();
        }

        /// <summary>
        /// Moves every idle queued entity under the pool root, which survives scene loads, and
        /// calls ClearLayer on each. Running entities are not moved. Idle entities otherwise stay
        /// where they were created or last attached, such as a scene root or a cell entity, so
        /// until this runs they belong to the current scene.
        /// </summary>
        public void SaveAllCachedEffects()
        {
            foreach (KeyValuePair<int, Queue<EffectEntity>> keyValue in cachedEffects)
            {
                if (keyValue.Value != null && keyValue.Value.Count > 0)
                {
                    foreach (EffectEntity entity in keyValue.Value)
                    {
                        entity.transform.SetParent(effectPoolBase.transform);
                        entity.ClearLayer();
                    }
                }
            }
        }

        /// <summary>
        /// Starts loads for the four effects LoadAndCacheEffect requests on every level. As each
        /// arrives, it stores the prefab, gives the type an empty queue and creates
        /// GetPoolItemCount inactive objects under the pool root in preInstanceDict. If this has
        /// finished before a scan, LoadAndCacheEffect skips these types, and GetEffect builds their
        /// entities through CreateItemByPrefeb, using the ready objects first: 15 for COLLECT and 5
        /// for MOVECOUNT.
        /// </summary>
        public void PreLoadCommonItem()
        {
            GameEffectType[] effectTypes = {GameEffectType.COLLECT, GameEffectType.Collect_Bar,
                GameEffectType.ROCKET_TRAIL, GameEffectType.MOVECOUNT};

            for (int i = 0; i < effectTypes.Length; i++)
            {
                // The callback recovers the type from the asset's name through GetPrefabType
                // rather than from effectTypes[i].
                AssetBundleManager.GetInstance().LoadAssetAsyncByName(GetPrefebName(effectTypes[i]), (AssetBundleData data) =>
                {
                    string pName = data.Name;
                    GameEffectType effectType = GetPrefabType(pName);
                    int effType = (int) effectType;
                    GameObject prefeb = data.GetAsset<GameObject>();
                    cachedPrefabs[effType] = prefeb;
                    // A fresh empty queue replaces any existing one for the type; the ready
                    // objects wait in preInstanceDict rather than in the queue.
                    cachedEffects[effType] = new Queue<EffectEntity>();
                    int createCount = GetPoolItemCount(effectType);
                    List<GameObject> effects = new List<GameObject>();
                    for (int j = 0; j < createCount; j++)
                    {
                        // Only raw instances are made here, with no EffectEntity attached;
                        // CreateItemByPrefeb attaches one when it takes the object.
                        GameObject temp = Object.Instantiate(prefeb);
                        temp.SetActive(false);
                        temp.transform.SetParent(effectPoolBase.transform);
                        effects.Add(temp);
                    }

                    // Dictionary.Add throws if a list for the type is still present, so this
                    // relies on no earlier pre-instanced list remaining for these types.
                    preInstanceDict.Add(effType,effects);
                });
            }
        }
        
        /// <summary>
        /// Returns the first ready object for the type, and once the list runs out, later calls
        /// instantiate the prefab. With MOVECOUNT's 5 ready objects, the first five entity
        /// creations reuse them and the sixth instantiates. When no list exists, the prefab must be
        /// non-null; CreateItemByPrefeb checks that before calling.
        /// </summary>
        GameObject InstanceGameObject(int effType, GameObject prefab = null)
        {
            GameObject g;
            if (preInstanceDict.ContainsKey(effType))
            {
                List<GameObject> list = preInstanceDict[effType];
                g = list[0];
                list.RemoveAt(0);
                // Dropping the key when its list empties keeps every list in preInstanceDict
                // non-empty, which the list[0] read above depends on.
                if (list.Count == 0)
                {
                    preInstanceDict.Remove(effType);
                }
            }
            else
            {
                g = Object.Instantiate(prefab);
            }

            return g;
        }
    }



}
