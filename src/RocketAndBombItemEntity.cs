/*
 * Special item entity exposing a single public GameObject field, InUseObjects.
 */
using UnityEngine;

namespace IxroLia
{
    public class RocketAndBombItemEntity : SpecialItemEntity
    {
        public GameObject InUseObjects;
    }
}
