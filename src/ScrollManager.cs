/*
 * Drives board scrolling as a two-state machine updated each frame. While idle it waits until no
 * fall or stat animation runs and the last ScrollLineCount visible rows hold no goal item, then
 * enters Move. Entering Move raises block counters in FallManager, LevelManager and PropManager,
 * works out how many rows to move and starts a real-time timer. Move interpolates every entity
 * over 0.5 seconds per row, and on finishing it commits the new height, reports the scroll end and
 * releases the blocks.
 */
using UnityEngine;

namespace IxroLia
{
    public class ScrollManager
    {
        private static ScrollManager _ScrollManager;

        private ScrollManager()
        {

        }

        public static ScrollManager Instance
        {
            get
            {
                if (_ScrollManager == null)
                {
                    _ScrollManager = new ScrollManager();
                }
                return _ScrollManager;
            }
        }

        private const float MoveTime = 0.5f;

        private int targetHeight = 0;
        private int moveCount = 0;

        private float curTime = 0;
        private float maxTime = 0;

        private int _state = 0;

        private const int State_Idle = 0;
        private const int State_Move = 1;

        public void Reset()
        {
            // Sets the state field directly, so none of the enter or leave hooks in SetState run.
            _state = 0;
        }

        public void Update()
        {
            LevelManager manager = LevelManager.Instance;
            if (!manager.CanScroll())
            {
                return;
            }
            if (manager.CurHeight == 0)
            {
                return;
            }
            UpdateState();
        }

        private void UpdateState()
        {
            if (_state == State_Idle)
            {
                UpdateIdle();
            }
            else if (_state == State_Move)
            {
                UpdateMove();
            }
        }

        private void UpdateIdle()
        {
            if (FallManager.Instance.IsStatAnimationRun() ||
                FallManager.Instance.AreThereFallingItems())
            {
                return;
            }
            LevelManager lManager = LevelManager.Instance;
            Cell[][] curCells = lManager.cells;
            int width = lManager.GetWdith();
            // Checks rows ShowHeight-1 downward for ScrollLineCount rows in every column; e.g.
            // ShowHeight 9 and ScrollLineCount 2 check rows 8 and 7.
            int rY = lManager.ShowHeight - 1;

            bool needAdv = false;
            int lineCount = lManager.ScrollLineCount;
            for (int i = 0; i < width; i++)
            {
                Cell[] cols = curCells[i];
                for (int j = 0; j < lineCount; j++)
                {
                    Cell c = cols[rY - j];
                    if (c.HasItem)
                    {
                        Item item = c.curItem;
                        ItemType type = item.GetItemType();
                        if (lManager.IsItemInGoal(type))
                        {
                            needAdv = true;
                            break;
                        }
                    }
                }
                if (needAdv)
                {
                    break;
                }
            }
            if (!needAdv)
            {
                SetState(State_Move);
            }
        }

        private void UpdateMove()
        {
            // Uses real time since startup, so Time.timeScale does not slow the scroll.
            float pre = (Time.realtimeSinceStartup - curTime);
            if (pre >= maxTime)
            {
                // The final step passes 1 and true, so the last frame lands exactly on the target
                // even when the elapsed time overshoots.
                LevelManager.Instance.MoveAllEntityByPre(1, moveCount, true);
                SetState(State_Idle);
            }
            else
            {
                float scale = pre / maxTime;
                LevelManager.Instance.MoveAllEntityByPre(scale, moveCount, false);
            }
        }

        private void SetState(int state)
        {
            // Leaving Move, whatever the new state, commits the target height before the new
            // state's hook runs.
            if (_state == State_Move)
            {
                OnMoveEnd();
            }
            _state = state;
            if (_state == State_Move)
            {
                OnSetMove();
            }
            else if (_state == State_Idle)
            {
                OnSetIdle();
            }
        }

        private void OnMoveEnd()
        {
            LevelManager.Instance.SetCurHeight(targetHeight);
            LevelManager.Instance.OnScrollEnd(moveCount);
        }

        private void OnSetIdle()
        {
            // Releases the blocks taken in OnSetMove; the two hooks must stay paired so the
            // counters return to their earlier values.
            FallManager.Instance.DecreaseFallBlock();
            LevelManager.Instance.DecreaseBlock();
            PropManager.Instance.DecreaseBlockRequests();
        }

        private void OnSetMove()
        {
            FallManager.Instance.IncreaseFallBlock();
            LevelManager.Instance.IncreaseBlock();
            PropManager.Instance.IncreaseBlockRequests();

            CountSuitHeight();
            LevelManager.Instance.OnScrollStart(moveCount);

            // Event value is 100 per row beyond the first: moving 3 rows sends 200, and moving 1
            // row sends 0.
            GameEventManager.Instance.Fire(GameEvent.BossHurt, (moveCount - 1) * 100);
            curTime = Time.realtimeSinceStartup;
        }

        //计算合适的消去行数
        private void CountSuitHeight()
        {
            LevelManager lManager = LevelManager.Instance;
            int curHeight = lManager.CurHeight;
            Cell[][] cells = lManager.RealCells;
            int width = lManager.GetWdith();
            // The scan starts at row ShowHeight + CurHeight - ScrollLineCount - 1 of RealCells and
            // walks toward row 0; the first row with a goal item, j rows into the scan, limits the
            // move to j + 1 rows. Example: ShowHeight 9, CurHeight 5 and ScrollLineCount 2 give rY
            // 11; a goal item at row 9 gives moveCount 3, targetHeight 2 and 1.5 seconds, while
            // one at row 5 would give 7, clamped to 5.
            int rY = lManager.ShowHeight + curHeight - lManager.ScrollLineCount - 1;
            moveCount = curHeight;
            bool find = false;
            for (int j = 0; j <= rY; j++)
            {
                int rRY = rY - j;
                for (int i = 0; i < width; i++)
                {
                    Cell c = cells[i][rRY];
                    if (c.HasItem)
                    {
                        Item item = c.curItem;
                        ItemType type = item.GetItemType();
                        if (lManager.IsItemInGoal(type))
                        {
                            find = true;
                            moveCount = j + 1;
                            break;
                        }
                    }
                }
                if (find)
                {
                    break;
                }
            }
            if (moveCount > curHeight)
            {
                moveCount = curHeight;
            }
            targetHeight = curHeight - moveCount;
            maxTime = moveCount * MoveTime;
        }
    }
}
