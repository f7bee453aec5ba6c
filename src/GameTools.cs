using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public static partial class GameTools
    {
        /// <summary>Row-major from the bottom row: index = y * width + x.</summary>
        public static int GetCellIndex(int x, int y, int width, int height)
        {
            return y * width + x;
        }

        /// <summary>
        /// Picks an index from running-total weights (3, 8, 10 for ratios 3, 5, 2): the first whose
        /// total exceeds a random value below the last total. -1 when empty or the total is 0.
        /// </summary>
        public static int GetRandomWeightedIndex(IList<int> weights)
        {
            if (weights == null || weights.Count == 0 || weights[weights.Count - 1] <= 0)
            {
                return -1;
            }
            int r = Random.Range(0, weights[weights.Count - 1]);
            for (int i = 0; i < weights.Count; i++)
            {
                if (r < weights[i])
                {
                    return i;
                }
            }
            return weights.Count - 1;
        }

        /// <summary>Resets a transform's local position, rotation and scale under its parent.</summary>
        public static void Init(this Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }

        /// <summary>
        /// Moves a transform (local space, like the callers' points) along a quadratic curve from
        /// where it is through the control point to the target in the given time.
        /// </summary>
        public static System.Collections.IEnumerator CurveToGlobal(Transform trans, Vector3 middle, Vector3 target, float duration, AutoEaseType ease = AutoEaseType.Linear)
        {
            Vector3 start = trans.localPosition;
            float time = 0f;
            while (time < duration)
            {
                float t = Ease(time / duration, ease);
                float u = 1f - t;
                trans.localPosition = start * (u * u) + middle * (2f * u * t) + target * (t * t);
                yield return null;
                time += Time.deltaTime;
            }
            trans.localPosition = target;
        }

        static float Ease(float t, AutoEaseType ease)
        {
            switch (ease)
            {
                case AutoEaseType.InQuad: return t * t;
                case AutoEaseType.OutQuad: return t * (2f - t);
                case AutoEaseType.InOutQuad:
                case AutoEaseType.CUR_Quad_InOut: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case AutoEaseType.EaseInCubic: return t * t * t;
                default: return t;
            }
        }

        /// <summary>Restarts every particle system on and under an effect object.</summary>
        public static void PlayEffect(GameObject effect)
        {
            foreach (ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.Clear();
                ps.Play();
            }
        }
    }
}
