/*
 * Exposes a moving item's move and eat type, direction, loop mode, step limit, availability, and
 * tween between two positions.
 */
using UnityEngine;

namespace IxroLia
{
    public interface IMoveItem
    {
        MoveType MoveType { get; }

        EatType EatType { get; }

        Direction Direction { get; }

        MoveLoopType LoopType { get; }

        int MaxStep { get; }

        bool Available { get; }

        void ShowTween(Vector3 origalVec, Vector3 targetVec);
    }
}
