// The menu cell's content view (EducationUI.xml, menu region); the status page picks the labels shown (gears in the view).
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public enum MenuCellNodeType
    {
        ChangeScene,
        FishSpeed,
        FishOutput,
        Buoy,
        RemoveAd,
        Switch,
    }

    // status pages: lock, unlocking, unlock, notenough, maxLevel, adUpgrade, removeAd, switch.
    public class MenuNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsmnu0node";
        public Controller status;
        public ImageLoader iconNode;
        public GTextField nameLabel;
        public GTextField descLabel;
        public GTextField levelLabel;
        public GTextField priceLabel;
        public GTextField lockLabel;
        public GTextField unlockLabel;
        public GTextField removeAdPriceLabel;
        public GTextField switchLabel;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            status = GetControllerAt(0);
            iconNode = (ImageLoader)GetChildAt(1);
            nameLabel = (GTextField)GetChildAt(2);
            descLabel = (GTextField)GetChildAt(3);
            levelLabel = (GTextField)GetChildAt(4);
            priceLabel = (GTextField)GetChildAt(5);
            lockLabel = (GTextField)GetChildAt(6);
            unlockLabel = (GTextField)GetChildAt(7);
            removeAdPriceLabel = (GTextField)GetChildAt(8);
            switchLabel = (GTextField)GetChildAt(9);
        }
    }
}
