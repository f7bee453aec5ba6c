/*
 * Declares an ActivityBtn subclass that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using DG.Tweening;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class ChineseValentineBtn: ActivityBtn
    {
    }
}
