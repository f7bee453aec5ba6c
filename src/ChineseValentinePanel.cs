/*
 * Declares a BaseUIPanel subclass with no members or overrides.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using DG.Tweening;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class ChineseValentinePanel:BaseUIPanel
    {
    }
}
