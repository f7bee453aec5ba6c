/*
 * Declares a GameUIComponent subclass with no members; it adds no behaviour.
 */
using System.Timers;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using Timer = System.Timers.Timer;
using PDef;
using UnityEngine.UI;


namespace IxroLia
{
    public class RegressionTaskComponent : GameUIComponent
    {
    }
}
