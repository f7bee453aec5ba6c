/*
 * A main-panel animation step that stores the MainPanel it is given and leaves all processing and
 * the onComplete callback to BaseMainPanelAnim.
 */
using GEngine;
using UnityEngine;

namespace IxroLia
{
    public class SocialTutorialAnimation : BaseMainPanelAnim
    {
        #region "字段"

        private readonly MainPanel _currentMapManager;

        #endregion

        #region "公开方法"

        public SocialTutorialAnimation(MainPanel mapManager, System.Action<bool> onComplete) : base(onComplete)
        {
            _currentMapManager = mapManager;
        }

        public override void Process()
        {
            base.Process();
        }
        #endregion
    }
}
