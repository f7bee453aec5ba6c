/*
 * Builds a DOTween sequence that rocks a transform back and forth about its local z axis, then
 * returns it to zero rotation.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class AniHelper
    {
        public AniHelper()
        {

        }

        public static Sequence SimpleShake(Transform t, float scope, float time, int loop)
        {
            Sequence seq = DOTween.Sequence();
            // Step i starts at i*time and alternates between -scope and +scope. For example,
            // loop=3 and time=0.1 rotate to -s, +s and -s at 0, 0.1 and 0.2, then back to 0 at
            // 0.3, for (loop+1)*time in total.
            for (int i = 0; i < loop; i++)
            {
                seq.Insert(i * time, t.DOLocalRotate(new Vector3(0, 0, scope * (i % 2 == 0 ? -1 : 1)), time));
            }
            seq.Insert(loop * time, t.DOLocalRotate(new Vector3(0, 0, 0), time));
            return seq;
        }
    }
}
