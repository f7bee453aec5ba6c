/*
 * UI panel type deriving from BaseUIPanel that adds no members.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxroLia;

namespace IxroLia
{
    public class ActivityPopPanel : BaseUIPanel
    {

    }
}
