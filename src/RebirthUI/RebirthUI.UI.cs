// Views of the RebirthUI package (Resources/UI/RebirthUI.xml).
using FairyGUI;
using FairyGUI.Utils;

namespace RebirthUI
{
    public class RebirthMainNode : GComponent
    {
        public const string URL = "ui://r9bth001m0";
        public RebirthAdapterNode adapterNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Views nest as main, then its child 1 the adapter, then that one's child 0 the inner
            // view; each cast throws if the package puts another class in that slot.
            adapterNode = (RebirthAdapterNode)GetChildAt(1);
        }
    }

    public class RebirthAdapterNode : GComponent
    {
        public const string URL = "ui://r9bth001m1";
        public RebirthInnerNode mainNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            mainNode = (RebirthInnerNode)GetChildAt(0);
        }
    }

    public class RebirthInnerNode : GComponent
    {
        public const string URL = "ui://r9bth001m2";
        public GTextField deseLabel;
        public GButton tripleBtn;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The label is child 2 and the button child 3 of the inner view.
            deseLabel = (GTextField)GetChildAt(2);
            tripleBtn = (GButton)GetChildAt(3);
        }
    }

    public static class RebirthUIBinder
    {
        public static void BindAll()
        {
            // All three must be registered before a RebirthMainNode is created, since its
            // ConstructFromXML casts its children to the registered classes.
            UIObjectFactory.SetPackageItemExtension(RebirthMainNode.URL, typeof(RebirthMainNode));
            UIObjectFactory.SetPackageItemExtension(RebirthAdapterNode.URL, typeof(RebirthAdapterNode));
            UIObjectFactory.SetPackageItemExtension(RebirthInnerNode.URL, typeof(RebirthInnerNode));
        }
    }
}
