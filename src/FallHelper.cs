/*
 * Returns the fall-direction helper matching the current SceneData.fallMode. Each of the four
 * helpers is created and initialised lazily on first request and kept in a static field. Instance
 * re-reads fallMode on every access, so a mode change swaps helpers and reuses earlier ones
 * without calling Init again. Any mode other than Up, Left or Right gets NormalFallHelper.
 */
using UnityEngine;

namespace IxroLia
{
    public class FallHelper
    {
        private static IFallHelper _defaultHelper;
        private static IFallHelper _upFallHelper;
        private static IFallHelper _leftFallHelper;
        private static IFallHelper _rightFallHelper;

        public static IFallHelper Instance
        {
            get
            {
                return GetFallHelper();
            }

        }

        /// <summary>
        /// Init runs once per helper type for the process lifetime, because the cached instance is
        /// returned on every later call.
        /// </summary>
        private static IFallHelper GetFallHelper()
        {

            var fallMode = SceneData.Instance.fallMode;
            if (fallMode == FallMode.Up)
            {
                if (_upFallHelper == null)
                {
                    _upFallHelper = new UpFallHelper();
                    _upFallHelper.Init();
                }

                return _upFallHelper;
            }
            else if (fallMode == FallMode.Left)
            {
                if (_leftFallHelper == null)
                {
                    _leftFallHelper = new LeftFallHelper();
                    _leftFallHelper.Init();
                }

                return _leftFallHelper;
            }
            else if (fallMode == FallMode.Right)
            {

                if (_rightFallHelper == null)
                {
                    _rightFallHelper = new RightFallHelper();
                    _rightFallHelper.Init();
                }

                return _rightFallHelper;
            }
            else
            {
                if (_defaultHelper == null)
                {
                    _defaultHelper = new NormalFallHelper();
                    _defaultHelper.Init();
                }

                return _defaultHelper;
            }
        }
    }
}
