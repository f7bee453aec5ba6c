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
        public static void Init(Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }
    }
}
