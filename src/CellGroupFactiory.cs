/*
 * Turns each XData entry into a new CellGroup and stores it by index in the LevelDataManager
 * singleton. It then has the manager count the scene's solid items and reset.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class GroupBuilder
    {
        public void Build(List<XData> data)
        {
            var count = data.Count;
            var mgr = LevelDataManager.Instance;
            // The group count is set before the loop, so the manager knows the size before indices
            // 0 to count-1 are filled.
            mgr.SetGroupCount(count);
            for (int i = 0; i < count; i++)
            {
                XData xData = data[i];
                CellGroup group = CellGroupFactiory.GetGroup();
                LevelBuildTools.ToCellGroup(xData, group);
                mgr.SetGroupData(i, group);
            }

            mgr.CountSceneSolidItems();
            mgr.ReSet();
        }
    }

    public static class CellGroupFactiory
    {
        public static CellGroup GetGroup()
        {
            var group = new CellGroup();
            return group;
        }
    }
}
