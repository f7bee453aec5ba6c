/*
 * Declares ChineseValentineAnimation as an empty class with no members.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ChineseValentineAnimation
    {
    }
}
