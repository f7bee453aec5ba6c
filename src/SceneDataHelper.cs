/*
 * Maps a level number to its asset strings through LevelBuildTools, using the B variants whenever
 * ABModeManager.CurMode is not A.
 */
using UnityEngine;

namespace IxroLia
{
    public class SceneDataHelper
    {
        public SceneDataHelper()
        {

        }

        public static string GetLevelStr(int level)
        {
            return ABModeManager.CurMode == ABMode.A ? LevelBuildTools.ToLevelStr(level) : LevelBuildTools.ToLevelBStr(level);
        }

        public static string GetLevelNameStr(int level)
        {
            return ABModeManager.CurMode == ABMode.A ? LevelBuildTools.ToLevelNameStr(level) : LevelBuildTools.ToLevelBNameStr(level);
        }
    }
}
