using System;
using Assets.Game.Behaviours;
using UnityEngine;

namespace Assets.Game.Tools
{
    public static class ScaleHelper
    {
        /// <summary>
        /// Multiplies the object's scale by the factor DockingBehaviour uses for centred panels,
        /// the larger of the screen's width and height ratios to the reference layout. Each call
        /// scales again, so callers scale an object once.
        /// </summary>
        public static void Scale(GameObject obj)
        {
            var begin = DockingBehaviour.BeginResolution;
            float scale = Math.Max(Screen.width / begin.x, Screen.height / begin.y);
            var local = obj.transform.localScale;
            obj.transform.localScale = new Vector3(local.x * scale, local.y * scale, local.z);
        }
    }
}
