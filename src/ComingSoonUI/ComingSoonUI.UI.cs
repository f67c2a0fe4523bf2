// Views of the ComingSoonUI package (Resources/UI/ComingSoonUI.xml).
using FairyGUI;
using FairyGUI.Utils;

namespace ComingSoonUI
{
    /// <summary>
    /// The root view of the package. Its fields are bound by child index, so the package's child
    /// order must stay as the casts expect, or construction throws an InvalidCastException.
    /// </summary>
    public class ComingSoonMainNode : GComponent
    {
        public const string URL = "ui://c5soon01m0";
        public ComingSoonAdapterNode adapterNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is not bound; child 1 is the adapter.
            adapterNode = (ComingSoonAdapterNode)GetChildAt(1);
        }
    }

    public class ComingSoonAdapterNode : GComponent
    {
        public const string URL = "ui://c5soon01m1";
        public ComingSoonInnerNode mainNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The inner content is the adapter's first child.
            mainNode = (ComingSoonInnerNode)GetChildAt(0);
        }
    }

    public class ComingSoonInnerNode : GComponent
    {
        public const string URL = "ui://c5soon01m2";
        public GButton doubleBtn;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Only child 3 is bound; the other children are reached through the base component.
            doubleBtn = (GButton)GetChildAt(3);
        }
    }

    public static class ComingSoonUIBinder
    {
        /// <summary>
        /// Must run before the package's objects are created. Only then does UIObjectFactory build
        /// these subclasses, so that their ConstructFromXML runs and the fields get set.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(ComingSoonMainNode.URL, typeof(ComingSoonMainNode));
            UIObjectFactory.SetPackageItemExtension(ComingSoonAdapterNode.URL, typeof(ComingSoonAdapterNode));
            UIObjectFactory.SetPackageItemExtension(ComingSoonInnerNode.URL, typeof(ComingSoonInnerNode));
        }
    }
}
