using IxroLia.UIComponent;
using System;
using IxroLia;

namespace IxroLia
{
    public static class ActivityRegister
    {
        /// <summary>
        /// Only the task and ad-hub activities are registered. Buttons with any other ActId will
        /// fail in the manager lookups.
        /// </summary>
        public static void RegisteAll(Action<int, IActivityNetData> onRegist)
        {
            onRegist((int)ActivityConst.ZJB_TASK, new ZJB_TaskData());
            onRegist((int)ActivityConst.AdHub, new ADHubActData());
        }
    }
}
