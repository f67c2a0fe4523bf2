// Stage (screen) pixels to world units: y flips, 1 pixel = 0.01 units, the stage's top-left at the origin.
using UnityEngine;
namespace FairyGUI
{
    public static class FairyGUIConvert
    {
        /// <summary>The world point under a stage point; node names the view it is over (all share the stage's origin).</summary>
        public static Vector2 convertScreenToWorldSpace(GObject node, Vector2 screenPos)
        {
            return new Vector2(screenPos.x / FloatConvert.PointsPerMeter, -screenPos.y / FloatConvert.PointsPerMeter);
        }
    }
}
