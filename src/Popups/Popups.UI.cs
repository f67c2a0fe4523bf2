// The menu cell's content view (EducationUI.xml, menu region); the status page picks the labels shown.
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public enum MenuCellNodeType { ChangeScene, FishSpeed, FishOutput, Buoy, RemoveAd, Switch }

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
        GObject adLabel;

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
            adLabel = GetChildAt(10);
            status.onChanged.Add(statusChanged);
            statusChanged();
        }

        void statusChanged()
        {
            var page = status.selectedPage;
            levelLabel.visible = page != "unlocking" && page != "removeAd" && page != "switch";
            priceLabel.visible = page == "unlock" || page == "notenough";
            lockLabel.visible = page == "lock";
            unlockLabel.visible = page == "unlocking";
            removeAdPriceLabel.visible = page == "removeAd";
            switchLabel.visible = page == "switch";
            adLabel.visible = page == "adUpgrade";
        }
    }
}
