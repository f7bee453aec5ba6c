/*
 * Lets a movable item be bound and have its destination cell chosen.
 */
using UnityEngine;

namespace IxroLia
{
    public interface IMoveController
    {
        void Bind(IMoveItem moveItem);

        Cell MoveTo(Item item);

        bool NeedAni();
    }
}
