// Views of the GuideUI package (Resources/UI/GuideUI.xml): the swipe hint hand and its tap effect.
using FairyGUI;
using FairyGUI.Utils;

namespace GuideUI
{
    /// <summary>
    /// ConstructFromXML binds fields by position, so the package item must keep controller 0, a
    /// GestureEffectNode as child 1 and transition 0 in those slots.
    /// </summary>
    public class GesturesMainNode : GComponent
    {
        /// <summary>
        /// Must equal this item's URL in the GuideUI package, or FairyGUI will not build the item
        /// as this class.
        /// </summary>
        public const string URL = "ui://8zd6mgzzg1";
        public Controller aniStatus;
        public GestureEffectNode effectNode;
        public Transition ani;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            aniStatus = GetControllerAt(0);
            effectNode = (GestureEffectNode)GetChildAt(1);
            ani = GetTransitionAt(0);
        }
    }

    public class GestureEffectNode : GComponent
    {
        public const string URL = "ui://8zd6mgzzg2";
        public Controller aniStatus;
        public Transition ani;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            aniStatus = GetControllerAt(0);
            ani = GetTransitionAt(0);
        }
    }

    public class GuideNodeLayer : GComponent
    {
        public const string URL = "ui://8zd6mgzzg3";
        public GestureEffectNode gestureEffectNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 of the layer must be the effect node.
            gestureEffectNode = (GestureEffectNode)GetChildAt(0);
        }
    }

    public static class GuideUIBinder
    {
        public static void BindAll()
        {
            // Must run before any of these items is created; one built earlier is a plain
            // GComponent, and a parent's cast of it in ConstructFromXML throws.
            UIObjectFactory.SetPackageItemExtension(GuideGesturesNode.URL, typeof(GuideGesturesNode));
            UIObjectFactory.SetPackageItemExtension(GesturesMainNode.URL, typeof(GesturesMainNode));
            UIObjectFactory.SetPackageItemExtension(GestureEffectNode.URL, typeof(GestureEffectNode));
            UIObjectFactory.SetPackageItemExtension(GuideNodeLayer.URL, typeof(GuideNodeLayer));
        }
    }
}
