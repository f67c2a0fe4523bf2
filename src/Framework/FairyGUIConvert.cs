using UnityEngine;
namespace FairyGUI
{
// ==== FairyGUIConvert
public static class FairyGUIConvert
{
    public static Vector2 convertScreenToWorldSpace(GObject node, Vector2 screenPos) { throw new System.NotImplementedException(); }
}
}
