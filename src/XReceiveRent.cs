/*
 * A singleton type that adds no members of its own to SingletonBase.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class XReceiveRent : SingletonBase<XReceiveRent>
    {
        
    }
}
