/*
 * Declares a BaseUIPanel subclass that adds and overrides nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using DG.Tweening;

namespace IxroLia
{
    public class ChineseValentineGetRewardPanel:BaseUIPanel
    {
    }
}
