/*
 * Declares an XData factory and a pooled-object contract with init, pop, put and destroy hooks.
 */
using UnityEngine;
namespace IxroLia
{
    public interface IXDataCreator
    {
        XData GetXData();
    }

    public interface IXPool
    {
        Transform GetTransform();

        void Init(GameObject go);

        void OnPop();

        void OnPut();

        void OnDestroy();
    }
}
