/*
 * Declares a GameUIComponent subclass that has no members of its own.
 */
using PDef;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class RegressionGiftComponent : GameUIComponent
    {
    }
}
