/*
 * Declares a GameUIComponent subclass with no added fields or methods.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ChineseValentineLevelItem : GameUIComponent
    {
    }
}
