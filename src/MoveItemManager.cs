/*
 * Keeps a single registry of moving items, and gives each one a move controller chosen by its
 * MoveType and an eat controller chosen by its EatType. OnCellTouched sets needUpdate and records
 * whether any controller needs an animation. Update waits until FallManager reports no active
 * animations, then starts MoveAll once through TaskManager. MoveAll moves every available item,
 * starts eat tasks on the cells it reaches, and holds a boss block across two timed waits. It then
 * clears isMoving and forces a match update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class MoveItemManager
    {
        /// <summary>
        /// These three lists run in parallel: moveControlers[i] and eatControlers[i] belong to
        /// items[i]. Every add and every remove must touch all three lists at the same index.
        /// </summary>
        private List<IMoveItem> items = new List<IMoveItem>();
        private List<IMoveController> moveControlers = new List<IMoveController>();
        private List<IEatController> eatControlers = new List<IEatController>();

        private static MoveItemManager _rocketManager;

        /// <summary>
        /// 管理器需要进行更新
        /// </summary>
        private bool needUpdate = false;

        /// <summary>
        /// 移动物品中
        /// </summary>

        private bool isMoving = false;

        private MoveItemManager() { }

        public static MoveItemManager Instance
        {
            get
            {
                if (_rocketManager == null)
                {
                    _rocketManager = new MoveItemManager();
                }
                return _rocketManager;
            }
        }

        /// <summary>
        /// Empties all three lists together, so they stay aligned, and clears both flags so Update
        /// does nothing until the next touch.
        /// </summary>
        public void Reset()
        {
            items.Clear();
            moveControlers.Clear();
            eatControlers.Clear();
            needUpdate = false;
            isMoving = false;
        }

        public void Add(IMoveItem moveItem)
        {
            items.Add(moveItem);
            BindMoveControler(moveItem);
            BindEatControler(moveItem);
        }

        /// <summary>
        /// The item must already be registered, because IndexOf returns -1 otherwise and RemoveAt
        /// then throws. While a move is under way, isMoving is recomputed and drops to false once
        /// no remaining controller needs an animation.
        /// </summary>
        public void Remove(IMoveItem moveItem)
        {
            int index = items.IndexOf(moveItem);
            items.RemoveAt(index);
            moveControlers.RemoveAt(index);
            eatControlers.RemoveAt(index);
            if (isMoving)
            {
                isMoving = NeedDelayTouch();
            }
        }

        private void BindMoveControler(IMoveItem moveItem)
        {
            MoveType moveType = moveItem.MoveType;
            IMoveController moveController = null;
            switch (moveType)
            {
                case MoveType.Horizontal:
                    moveController = new HMoveController();
                    break;
                case MoveType.Vertical:
                    moveController = new VMoveController();
                    break;
                case MoveType.Rect:
                    moveController = new RectMoveController();
                    break;
                case MoveType.Random:
                    moveController = new RandomMoveController();
                    break;
                case MoveType.Idle:
                    moveController = new IdleController();
                    break;
                default:
                    break;
            }
            // A move type outside the five listed cases leaves moveController null, so the item
            // must carry one of those types.
            moveController.Bind(moveItem);
            moveControlers.Add(moveController);
        }

        private void BindEatControler(IMoveItem moveItem)
        {
            EatType eatType = moveItem.EatType;
            IEatController eatController = null;
            switch (eatType)
            {
                case EatType.Cover:
                    eatController = new CoverEatController();
                    break;
                case EatType.ExChange:
                    eatController = new CoverEatController();
                    break;
                case EatType.Destory:
                    eatController = new CoverEatController();
                    break;
                default:
                    break;
            }
            // Each of the three listed eat types gets a CoverEatController. Any other type appends
            // null, which still keeps this list aligned with items.
            eatControlers.Add(eatController);
        }

        /// <summary>
        /// Moves only when a touch set needUpdate and some controller needed an animation. While
        /// falls are animating it returns without clearing needUpdate, so the move is retried on a
        /// later call. Clearing the flag before creating the task starts MoveAll only once per
        /// touch.
        /// </summary>
        public void Update()
        {
            if (!needUpdate)
                return;
            if (!isMoving)
                return;

            if (FallManager.Instance.AreThereActiveAnimations())
                return;
            needUpdate = false;
            TaskManager.Instance.CreateTask(MoveAll());
        }

        public void OnCellTouched()
        {
            needUpdate = true;
            isMoving = NeedDelayTouch();
        }

        public bool IsMoving()
        {
            return isMoving;
        }

        private IEnumerator MoveAll()
        {
            int count = items.Count;
            // count is read once, and the loop contains no yield, so every move and eat task is
            // issued before the first wait.
            for (int i = 0; i < count; i++)
            {
                IMoveItem moveItem = items[i];
                Item item = moveItem as Item;
                if (CellTools.Available(item) && moveItem.Available)
                {
                    if (!moveControlers[i].NeedAni())
                        continue;
                    Cell targetCell = moveControlers[i].MoveTo(item);

                    if (targetCell != null)
                        TaskManager.Instance.CreateTask(eatControlers[i].Eat(item, targetCell));
                }
            }
            // The boss block stays raised through the 0.42 s and 0.1 s waits. ForceReSort is
            // requested between the two waits, and isMoving is cleared only after the block drops.
            LevelManager.Instance.IncreaseBossBlock();
            yield return TaskManager.Instance.GetWaitForSecond(0.42f);
            ReSortCellManager.Instance.ForceReSort = true;
            yield return TaskManager.Instance.GetWaitForSecond(0.1f);
            LevelManager.Instance.DecreaseBossBlock();
            isMoving = false;
            LevelMatchManager.Instance.ForceUpdate();
        }

        /// <summary>
        /// Returns true when at least one controller reports NeedAni; an empty list gives false.
        /// </summary>
        private bool NeedDelayTouch()
        {
            IMoveController find = null;
            find = moveControlers.Find(it => it.NeedAni());

            return find != null;
        }
    }
}
