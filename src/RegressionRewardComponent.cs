/*
 * Pairs a record holding a day number, its DItem rewards and an integer state with an empty reward
 * GameUIComponent subclass.
 */
using System.Timers;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using Timer = System.Timers.Timer;
using PDef;
using Google.Protobuf.Collections;

namespace IxroLia
{
    public class RegressSignData
    {
        public int day;
        public RepeatedField<DItem> items;
        public int state;
    }
    public class RegressionRewardComponent : GameUIComponent
    {
    }
}
