/*
 * Declares a plain class that has no members of its own.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class RegressionTipAnimation
    {
    }
}
