/*
 * Builds and runs the main field screen. start binds the top bar, the data events and the swipe
 * input, spawns one fish at each child of worldNode whose name starts with "sheep", fills the menu
 * list, and registers update with FairyGUI's Timers. From then on, update advances mainData and
 * unitMgr every frame and copies their state into the top bar. A swipe tests a box around the
 * finger against the fish and drags a trail particle through world space. Other code reaches the
 * ad and pool helpers through the static Instance, which is held from start to Dispose. The small
 * view classes below bind their children by index when FairyGUI builds them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    /// <summary>
    /// The scene's node on GRoot: the field (worldNode) with its units, the top bar and the menu.
    /// </summary>
    public class EducationNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1ed0001";
        // Half the side of the box a swiping finger shears in.
        static readonly Vector2 TouchHalf = Vector2.one * 60f;

        /// <summary>
        /// Set in start rather than on construction, and cleared in Dispose. Only one node is
        /// tracked, so a later start replaces whatever was stored.
        /// </summary>
        public static EducationNode Instance { get; private set; }

        public GComponent worldNode;
        public TopNode topNode;
        public GComponent menuList;

        public EducationData mainData { get; private set; }
        public UnitManager unitMgr { get; private set; }
        public GameObject touchObject { get; private set; }
        public GameObject trailParticleObject { get; private set; }
        public ParticleSystem trailParticleRenderer { get; private set; }

        /// <summary>
        /// Node pools: pop hands back the most recently pushed node and only creates a new one when
        /// the stack is empty.
        /// </summary>
        readonly Stack<FishNode> _fishNodes = new Stack<FishNode>();
        readonly Stack<GoldDropNode> _goldDropNodes = new Stack<GoldDropNode>();
        SwipeGesture _swipe;
        /// <summary>
        /// Both start false, so a boost that is already running is shown on the first updateView
        /// call, and after that only on changes.
        /// </summary>
        bool _outputOn;
        bool _speedOn;
        /// <summary>
        /// Starts at -1 so the first updateView call refreshes the game-play view for any other
        /// count.
        /// </summary>
        int _gameInsCount = -1;

        public static EducationNode CreateInstance()
        {
            // The cast succeeds only if the package item "EducationNode" is bound to this class.
            return (EducationNode)UIPackage.CreateObject("EducationUI", "EducationNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children are taken by position, so the layout must keep the order field, top bar,
            // menu. The TopNode cast throws if child 1 has another type, while asCom gives null
            // for a child that is not a component.
            worldNode = GetChildAt(0).asCom;
            topNode = (TopNode)GetChildAt(1);
            menuList = GetChildAt(2).asCom;
        }

        public void start()
        {
            // Set before anything else, so code reached from the calls below can already use
            // Instance.
            Instance = this;
            mainData = new EducationData();
            mainData.mainNode = this;

            // Both objects are plain scene GameObjects that follow the finger in world space. The
            // trail stays inactive until a swipe begins.
            touchObject = new GameObject("touchObject");
            trailParticleObject = new GameObject("trailParticleObject");
            trailParticleRenderer = trailParticleObject.AddComponent<ParticleSystem>();
            trailParticleObject.SetActive(false);

            topNode.start(mainData);
            // Each event added here is removed again in Dispose. Without that, mainData would keep
            // calling into a disposed node.
            topNode.levelUpBtn.onClick.Add(levelUpBtnEvent);
            mainData.speedupUIData.prepareAppearAdProp += prepareAppearAdProp;
            mainData.speedupUIData.disappearAdPropEvent += disappearAdProp;
            mainData.upgradeBuoyEvent += upgradeBuoyEvent;

            unitMgr = new UnitManager(this, mainData);
            // The layout's "sheep" children serve only as spawn markers. Each one's xy becomes the
            // position of one fish, and all of them share mainData.fishData.
            var sheepPositions = new List<Vector2>();
            foreach (GObject child in worldNode.GetChildren())
            {
                if (child.name.StartsWith("sheep"))
                {
                    sheepPositions.Add(child.xy);
                }
            }
            foreach (Vector2 pos in sheepPositions)
            {
                unitMgr.addFish(mainData.fishData, pos);
            }
            // The argument is ignored, so null works. This call gives every razor already unlocked
            // its unit before the first frame.
            upgradeBuoyEvent(null);

            _swipe = new SwipeGesture(worldNode);
            _swipe.onBegin.Add(onTouchBegin);
            _swipe.onMove.Add(onTouchMove);
            _swipe.onEnd.Add(onTouchEnd);

            // The menu is built once here. Its cells are added below any children menuList already
            // has.
            reloadMenu();
            updateView();
            // From here, update runs every frame until Dispose removes it.
            Timers.inst.AddUpdate(update);
        }

        public override void Dispose()
        {
            // Dispose assumes start has run, because mainData and unitMgr are only set there. The
            // per-frame callback is removed first, so update never runs against the cleared
            // manager or the destroyed objects.
            Timers.inst.Remove(update);
            mainData.speedupUIData.prepareAppearAdProp -= prepareAppearAdProp;
            mainData.speedupUIData.disappearAdPropEvent -= disappearAdProp;
            mainData.upgradeBuoyEvent -= upgradeBuoyEvent;
            unitMgr.clear();
            UnityEngine.Object.Destroy(touchObject);
            UnityEngine.Object.Destroy(trailParticleObject);
            Instance = null;
            base.Dispose();
        }

        /// <summary>
        /// The menu: sheep speed, sheep output, one cell a razor, next scene, remove ads (while
        /// ads are shown) and the razor switch.
        /// </summary>
        void reloadMenu()
        {
            // Rows appear in this order: speed, output, one per entry of buoyDatas, scene change,
            // remove-ads (only while ads are not removed), then the switch.
            var items = new List<MenuUIData>();
            items.Add(new MenuUIData { type = MenuCellNodeType.FishSpeed });
            items.Add(new MenuUIData { type = MenuCellNodeType.FishOutput });
            foreach (BuoyData buoyData in mainData.buoyDatas)
            {
                items.Add(new MenuUIData { type = MenuCellNodeType.Buoy, buoyData = buoyData });
            }
            items.Add(new MenuUIData { type = MenuCellNodeType.ChangeScene });
            if (!DataHandler<ShopDataHandler>.Instance.adsRemoved)
            {
                items.Add(new MenuUIData { type = MenuCellNodeType.RemoveAd });
            }
            items.Add(new MenuUIData { type = MenuCellNodeType.Switch });

            foreach (MenuUIData item in items)
            {
                MenuCellNode cell = MenuCellNode.CreateInstance();
                // numChildren is read before AddChild, so the n-th cell is named "cell" + n and
                // placed at n × its own height. For example, the third cell of 80-pixel cells sits
                // at y 160.
                cell.name = "cell" + menuList.numChildren;
                cell.y = menuList.numChildren * cell.height;
                menuList.AddChild(cell);
                if (item.type == MenuCellNodeType.FishSpeed)
                {
                    cell.reloadFishSpeedData(mainData.fishData, mainData);
                }
                else if (item.type == MenuCellNodeType.FishOutput)
                {
                    cell.reloadFishOutputData(mainData.fishData, mainData);
                }
                else if (item.type == MenuCellNodeType.Buoy)
                {
                    cell.reloadBuoyData(item.buoyData, mainData);
                }
                else if (item.type == MenuCellNodeType.ChangeScene)
                {
                    cell.reloadChangeSceneData(mainData);
                }
                else if (item.type == MenuCellNodeType.RemoveAd)
                {
                    cell.reloadRemoveAdData(DataHandler<ShopDataHandler>.Instance.removeAdConfig, mainData);
                }
                else
                {
                    // Anything that is not one of the types above is treated as the switch row.
                    cell.reloadSwitch(mainData);
                }
                // Each cell answers its own click through buttonEvent.
                cell.onClick.Add(cell.buttonEvent);
            }
        }

        /// <summary>
        /// The parameter exists only to match the Timers callback and is unused. Data is advanced
        /// first, then units, then the view, so the labels show this frame's values.
        /// </summary>
        void update(object param = null)
        {
            float dt = Time.deltaTime;
            mainData.update(dt);
            unitMgr.update(dt);
            updateView();
        }

        /// <summary>
        /// Keeps the top bar in step with the data: gold, level, exp, level-up, boosts, game plays.
        /// </summary>
        void updateView()
        {
            topNode.goldCountLabel.text = mainData.shownGold.toMPString();
            topNode.levelLabel.text = string.Format(Common.LocalizedStringForKey("Lv:{0}", true), mainData.userData.userLevel);
            // The bar runs 0–100. Any exp beyond levelExp is cut to a full bar of 100.
            topNode.expBarNode.value = Math.Min(100, mainData.exp / mainData.levelExp * 100);
            bool canLevelUp = mainData.canLevelUp;
            // Page 1 of levelUpStatus means a level-up is available and page 0 means it is not.
            // The animation plays only when that page and canLevelUp disagree, not on every frame.
            if (topNode.levelUpStatus.selectedIndex != (canLevelUp ? 1 : 0))
            {
                topNode.playLevelUpAni(canLevelUp);
            }

            // A boost counts as on while its data has not expired. The view is told only when this
            // on/off state flips.
            bool outputOn = !mainData.multipleOutputData.isExpired;
            if (outputOn != _outputOn)
            {
                _outputOn = outputOn;
                topNode.outputShowView(outputOn);
            }
            bool speedOn = !mainData.multipleSpeedupData.isExpired;
            if (speedOn != _speedOn)
            {
                _speedOn = speedOn;
                topNode.speedupingShowView(speedOn);
            }
            if (mainData.gameInsCount != _gameInsCount)
            {
                _gameInsCount = mainData.gameInsCount;
                topNode.updateGameInsView();
            }
        }

        void levelUpBtnEvent()
        {
            // A click while canLevelUp is false changes nothing, but the view is still refreshed.
            if (mainData.canLevelUp)
            {
                mainData.levelUp();
            }
            updateView();
        }

        void prepareAppearAdProp(AdPropConfig config)
        {
            // Every id other than SpeedupId is handled as the gold prop, here and in
            // disappearAdProp.
            if (config.id == AdPropConfig.SpeedupId)
            {
                topNode.speedupShowView(true);
            }
            else
            {
                topNode.AddGoldAdPropShow(true);
            }
        }

        void disappearAdProp(AdPropConfig config)
        {
            if (config.id == AdPropConfig.SpeedupId)
            {
                topNode.speedupShowView(false);
            }
            else
            {
                topNode.AddGoldAdPropShow(false);
            }
        }

        // Each unlocked razor without a unit gets one.
        void upgradeBuoyEvent(BuoyData buoyData)
        {
            // hasBuoy makes repeated calls add no duplicates, so every upgrade event can safely
            // rescan all unlocked razors.
            foreach (BuoyData data in mainData.unlockBuoyDatas)
            {
                if (!unitMgr.hasBuoy(data))
                {
                    unitMgr.addBuoy(data);
                }
            }
        }

        public void updateBuoyShow(bool show)
        {
            foreach (Unit buoy in unitMgr.buoys)
            {
                // Only the nodes are hidden or shown. The units themselves stay in unitMgr.
                buoy.node.visible = show;
            }
        }

        void onTouchBegin(EventContext context)
        {
            trailParticleObject.SetActive(true);
            // Running the move handler here lets the point where the finger lands already hit
            // fish.
            onTouchMove(context);
        }

        void onTouchMove(EventContext context)
        {
            var touch = new Vector2(context.inputEvent.x, context.inputEvent.y);
            Vector2 local = worldNode.GlobalToLocal(touch);
            // The box is centred on the finger in worldNode's local space. For example, local
            // (300, 200) gives a rect at (240, 140) with size (120, 120).
            unitMgr.checkCollisonFish(new Rect() { position = local - TouchHalf, size = TouchHalf * 2f });
            // The same screen point is converted separately into world space for the GameObjects.
            // The Vector2 becomes a Vector3 with z 0 when passed to setPosition.
            Vector2 world = FairyGUIConvert.convertScreenToWorldSpace(worldNode, touch);
            touchObject.setPosition(world);
            trailParticleObject.setPosition(world);
        }

        void onTouchEnd(EventContext context)
        {
            trailParticleObject.SetActive(false);
        }

        public void playRewardedVideoAd(Action<bool> callback)
        {
            // With ads removed the reward comes without a video.
            // Otherwise the network answers the callback once, on the play's result or the timeout.
            if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
            {
                callback(true);
            }
            else
            {
                SingletonData<AdsManager>.Instance.ShowRewardedVideoAd(callback);
            }
        }

        public void playInterstitialAd()
        {
            // The network keeps one result callback, so an interstitial waits until no rewarded
            // video is playing or waiting to play.
            AdPlacement rewarded = SingletonData<AdsManager>.Instance.currentNetwork.rewardedVideoAd;
            if (!DataHandler<ShopDataHandler>.Instance.adsRemoved && rewarded.playStatus != AdsPlayStatus.Show && !rewarded.waitingForPlay)
            {
                SingletonData<AdsManager>.Instance.ShowInterstitialAd();
            }
        }

        public FishNode popFishNode(FishUIData uiData)
        {
            // uiData is used only when a new node is created; a reused node keeps what it had.
            // Pushing does not hide a node, so popping sets it visible again.
            FishNode node = _fishNodes.Count > 0 ? _fishNodes.Pop() : FishNode.CreateInstance(uiData);
            node.visible = true;
            return node;
        }

        public void pushFishNode(FishNode node)
        {
            _fishNodes.Push(node);
        }

        public GoldDropNode popGoldDropNode()
        {
            // Gold nodes come back exactly as they were pushed, with no visibility change.
            return _goldDropNodes.Count > 0 ? _goldDropNodes.Pop() : GoldDropNode.CreateInstance();
        }

        public void pushGoldDropNode(GoldDropNode node)
        {
            _goldDropNodes.Push(node);
        }
    }

    public class AdPropNode : GButton
    {
        public const string URL = "ui://i5c3g3lsm1ap0001";
        public Controller status;
        public GObject iconNode;
        public GTextField titleLabel1;
        public GTextField titleLabel2;
        public GTextField timeLabel;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is not bound. The fields take children 1–4, and each cast throws if the
            // layout puts another type there.
            status = GetControllerAt(0);
            iconNode = GetChildAt(1);
            titleLabel1 = (GTextField)GetChildAt(2);
            titleLabel2 = (GTextField)GetChildAt(3);
            timeLabel = (GTextField)GetChildAt(4);
        }
    }

    public class AdPropNode1 : GButton
    {
        public const string URL = "ui://i5c3g3lsm1ap0002";
        public Controller status;
        public BarNode barNode;
        public GTextField timeLabel;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            status = GetControllerAt(0);
            // Binding follows the same rule as AdPropNode: controller 0 and children 1–2, matched
            // by position.
            barNode = (BarNode)GetChildAt(1);
            timeLabel = (GTextField)GetChildAt(2);
        }
    }

    public class AdPropNode2 : GButton
    {
        public const string URL = "ui://i5c3g3lsm1ap0003";
        public Controller status;
        public GTextField timeLabel2;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            status = GetControllerAt(0);
            timeLabel2 = (GTextField)GetChildAt(1);
        }
    }

    public class AdGoldBtn : GButton
    {
        public const string URL = "ui://i5c3g3lsm1ag0001";
    }

    public class LevelUpBtn : GButton
    {
        public const string URL = "ui://i5c3g3lsm1lu0001";
    }

    public class LevelExpBarNode : GProgressBar
    {
        public const string URL = "ui://i5c3g3lsm1lb0001";
    }

    public class BarNode : GProgressBar
    {
        public const string URL = "ui://i5c3g3lsm1br0001";
    }

    public class BuoyAni : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1ba0001";
        public bool invalidateBatchingEveryFrame;
    }

    public class ImageLoader : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1il0001";
        public string url
        {
            // Both accessors go straight to the GLoader at child 0, so setting url makes that
            // loader load the new item.
            get { return ((GLoader)GetChildAt(0)).url; }
            set { ((GLoader)GetChildAt(0)).url = value; }
        }
    }

    public class BuoyNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1bn0001";
        public BuoyAni ani;
        public ImageLoader imageNode;

        public static BuoyNode CreateInstance()
        {
            return (BuoyNode)UIPackage.CreateObject("EducationUI", "BuoyNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 must be a BuoyAni and child 1 an ImageLoader, or the casts throw.
            ani = (BuoyAni)GetChildAt(0);
            imageNode = (ImageLoader)GetChildAt(1);
        }
    }

    public class GoldDropNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1gd0001";
        public GTextField countLabel;

        public static GoldDropNode CreateInstance()
        {
            return (GoldDropNode)UIPackage.CreateObject("EducationUI", "GoldDropNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The one text child shows the dropped gold count.
            countLabel = (GTextField)GetChildAt(0);
        }
    }

    // The sheep of each scene (FishNode's children).
    public class SheepNode0 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0000";
    }

    public class SheepNode1 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0001";
    }

    public class SheepNode2 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0002";
    }

    public class SheepNode3 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0003";
    }

    public class SheepNode4 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0004";
    }

    public class SheepNode5 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0005";
    }

    public class SheepNode6 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0006";
    }

    public class SheepNode7 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0007";
    }

    public class SheepNode8 : GComponent
    {
        public const string URL = "ui://i5c3g3lsm1sn0008";
    }
}
