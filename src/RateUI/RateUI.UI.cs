// Views of the RateUI package (Resources/UI/RateUI.xml); a star sets the status page (1 to 5 stars).
using FairyGUI;
using FairyGUI.Utils;

namespace RateUI
{
    public class RateMainNode : GComponent
    {
        public const string URL = "ui://r8rate01m0";
        public RateAdapterNode adapterNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The adapter must be child 1 of the main view, and the inner view child 0 of the
            // adapter.
            adapterNode = (RateAdapterNode)GetChildAt(1);
        }
    }

    public class RateAdapterNode : GComponent
    {
        public const string URL = "ui://r8rate01m1";
        public RateInnerNode mainNode;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            mainNode = (RateInnerNode)GetChildAt(0);
        }
    }

    public class RateInnerNode : GComponent
    {
        public const string URL = "ui://r8rate01m2";
        public Controller status;
        public GButton rateBtn;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            status = GetControllerAt(0);
            // The five stars are children 2 to 6; star i selects page i, so the fourth star, child
            // 5, selects page 3.
            for (int i = 0; i < 5; i++)
            {
                // The copy is needed because the loop variable is shared by all the lambdas;
                // without it every star would set page 5, the value left after the loop.
                int index = i;
                GetChildAt(2 + i).onClick.Add(() => status.selectedIndex = index);
            }
            // Child 7 must be a button, or the cast throws.
            rateBtn = (GButton)GetChildAt(7);
        }
    }

    public static class RateUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(RateMainNode.URL, typeof(RateMainNode));
            UIObjectFactory.SetPackageItemExtension(RateAdapterNode.URL, typeof(RateAdapterNode));
            UIObjectFactory.SetPackageItemExtension(RateInnerNode.URL, typeof(RateInnerNode));
        }
    }
}
