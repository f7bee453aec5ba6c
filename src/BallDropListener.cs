/*
 * Plays the bounce a falling item makes on landing as three Shake steps read from a table chosen
 * by the sign of the drop speed: negative speeds use data and all others use data1.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    //两个球下落结束时的动画
    public class BallDropListener : SSFallTrigger
    {
        /// <summary>
        /// Four floats per step: three values passed to Shake and an Ease stored as a float. Step 1
        /// here reads 1.05, 0.08, 0 and OutQuad.
        /// </summary>
        private readonly float[] data = {0.97f, 0.04f, 0, (float)Ease.OutQuad,
            1.05f, 0.08f, 0, (float)Ease.OutQuad,
            1f, 0.08f, 0, (float)Ease.InQuad};

        private readonly float[] data1 = { 0.97f, 0.06f, 0, (float)Ease.OutQuad,
            1.02f, 0.06f,0, (float)Ease.OutQuad,
            1f, 0.03f, 0, (float)Ease.InQuad };

        protected override void OnDropEnd(Transform owner, float speed)
        {
            var seq = speed < 0 ? data : data1;
            ShakeWithArray(owner, seq);
        }

        private void ShakeWithArray(Transform owner, float[] data)
        {
            for (int i = 0; i < 3; i++)
            {
                Shake(owner, data[i * 4], data[i * 4 + 1], data[i * 4 + 2], (Ease)data[i * 4 + 3]);
            }
        }
    }
}
