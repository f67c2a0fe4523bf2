/*
 * Declares an empty UnitGraphBody class with no members.
 */
using FairyGUI;
using Spine.Unity;
using UnityEngine;
using Graphic = UnityEngine.UI.Graphic;

public class UnitGraphBody
{

}
