/*
 * Fires PROP_TIP at most once until Reset, only while the level has not ended, moves left are at
 * or below the level's tip limit, and the bag's Level item count is above 20. _hasTiped blocks
 * repeats. Reset clears the flag and fires PROP_TIP_END; EndTip fires only the end event.
 */
namespace IxroLia
{
    public class PropTipManager
    {
        private static PropTipManager _ptipManager;

        private bool _hasTiped;

        public PropTipManager()
        {
        }

        public static PropTipManager Instance
        {
            get
            {
                if (_ptipManager == null)
                {
                    _ptipManager = new PropTipManager();
                }
                return _ptipManager;
            }
        }

        public void TryShowTip()
        {
            if (_hasTiped)
            {
                return;
            }
            if (LevelManager.Instance.gameEnd)
            {
                return;
            }
            if (CanShowTip())
            {
                DoShowTip();
            }
        }

        private bool CanShowTip()
        {
            // For example, with a limit of 5, having 5 moves left and 21 Level items qualifies,
            // but 20 items does not.
            return LevelManager.Instance.moveLeft <= LevelDataManager.Instance.moveTipLimit && Bag.Inst.GetItemCount(EItemType.Level) > 20;
        }
        
        private void DoShowTip()
        {
            _hasTiped = true;
            GameEventManager.Instance.Fire(GameEvent.PROP_TIP, 0);
        }
        
        public void EndTip()
        {
            GameEventManager.Instance.Fire(GameEvent.PROP_TIP_END, 0);
        }

        public void Reset()
        {
            _hasTiped = false;
            GameEventManager.Instance.Fire(GameEvent.PROP_TIP_END, 0);
        }
    }
}
