/*
 * Adds a component extension method that tests whether the component is of type T.
 */
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Type-check helper for Unity components
    /// </summary>
    public static class DOTweenAnimationExtensions
    {
        #region Transform
        public static bool IsSameOrSubclassOf<T>(this Component t) {
            // A derived type or implemented interface also matches; null never does.
            return t is T;
        }
        #endregion
    }
}
