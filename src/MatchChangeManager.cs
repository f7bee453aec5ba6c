/*
 * Holds at most one pending board-change notice and its reason, and calls ReportInfo once the
 * board settles. OnMatchChange stores the reason. Update, called repeatedly, waits until no falls
 * or item moves are active, then calls ReportInfo and clears the flag.
 */
namespace IxroLia
{
    public class MatchChangeManager
    {
        private bool m_matchChanged = false;

        private MatchChangeReason m_reason;

        private static MatchChangeManager _Instance;

        public static MatchChangeManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new MatchChangeManager();
                }

                return _Instance;
            }
        }

        public void OnMatchChange(MatchChangeReason reason)
        {
            // If a second change arrives before the board settles, ReportInfo runs for the earlier
            // one before its reason is overwritten.
            if (m_matchChanged)
            {
                ReportInfo();
            }

            m_matchChanged = true;
            m_reason = reason;
        }

        public void Update()
        {
            if (m_matchChanged == false)
            {
                return;
            }

            if (FallManager.Instance.AreThereActiveAnimations() ||
                MoveItemManager.Instance.IsMoving()
                )
            {
                return;
            }

            ReportInfo();
            m_matchChanged = false;
        }

        public void Init()
        {
            m_matchChanged = false;
        }

        private void ReportInfo()
        {
        }
    }
}
