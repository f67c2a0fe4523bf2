// Views of the two swipe mini-games (Resources/UI/EducationUI.xml "mini-games", SheepGameInsAniUI, SheepGameIns1AniUI).
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    /// <summary>
    /// Binds one swipe mini-game's screen by position. Children 0–6 and transitions 0–2 must keep
    /// this order in the package, and each cast throws if the child at that index has another type.
    /// </summary>
    public class GameInstance3AdapterNode : GComponent
    {
        public GComponent moveNode;
        public CountNode scoreNode;
        public TimeNode timeNode;
        public StatusNode comboNode;
        public GTextField timeOutLabel1;
        public GTextField timeOutLabel2;
        public GComponent ruleNode;
        public Transition startAni;
        public Transition timeOutAni;
        public Transition comboAni;

        public const string URL = "ui://i5c3g3lsmgm3adpt01";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            moveNode = (GComponent)GetChildAt(0);
            scoreNode = (CountNode)GetChildAt(1);
            timeNode = (TimeNode)GetChildAt(2);
            comboNode = (StatusNode)GetChildAt(3);
            timeOutLabel1 = (GTextField)GetChildAt(4);
            timeOutLabel2 = (GTextField)GetChildAt(5);
            ruleNode = (GComponent)GetChildAt(6);
            // Transitions are numbered apart from children, so startAni is the component's first
            // transition, not anything tied to child 0.
            startAni = GetTransitionAt(0);
            timeOutAni = GetTransitionAt(1);
            comboAni = GetTransitionAt(2);
        }
    }

    public class CountNode : GComponent
    {
        public GTextField countLabel;

        public const string URL = "ui://i5c3g3lsmgm3cntn02";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The score text is the only child bound.
            countLabel = (GTextField)GetChildAt(0);
        }
    }

    public class TimeNode : GComponent
    {
        public GTextField timeLabel;
        public Transition upAni;
        public Transition dropAni;

        public const string URL = "ui://i5c3g3lsmgm3timn03";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            timeLabel = (GTextField)GetChildAt(0);
            // upAni and dropAni are this node's own first and second transitions.
            upAni = GetTransitionAt(0);
            dropAni = GetTransitionAt(1);
        }
    }

    public class StatusNode : GComponent
    {
        public Controller status;

        public const string URL = "ui://i5c3g3lsmgm3stan04";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Only controller 0 is bound. Its pages are chosen by whoever holds comboNode.
            status = GetControllerAt(0);
        }
    }

    /// <summary>An empty marker whose transform is the landing point of a launched item.</summary>
    public class TempNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsmgm3tmpn05";

        public static TempNode CreateInstance()
        {
            // Each call creates a fresh marker from the "EducationUI" package; nothing here pools
            // them.
            return (TempNode)UIPackage.CreateObject("EducationUI", "TempNode");
        }
    }

    /// <summary>The sheep of the event game: status pages cut, growHold, hold.</summary>
    public class SheepInstanceNode1 : GComponent
    {
        public const string URL = "ui://sgia0001mgm3shp106";
    }

    public class UpAniNode : GComponent
    {
        public Transition playAni;

        public const string URL = "ui://sgib0001mgm3upan07";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // UpAniNode and DropAniNode each expose their first transition to play.
            playAni = GetTransitionAt(0);
        }
    }

    public class DropAniNode : GComponent
    {
        public Transition playAni;

        public const string URL = "ui://sgib0001mgm3dran08";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            playAni = GetTransitionAt(0);
        }
    }

    public class GameInstance2MainNode : GComponent
    {
        public GameInstance2AdapterNode adapterNode;

        public const string URL = "ui://i5c3g3lsmgm2main09";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is left unbound, so the adapter must stay at index 1.
            adapterNode = (GameInstance2AdapterNode)GetChildAt(1);
        }
    }

    public class GameInstance2AdapterNode : GComponent
    {
        public GComponent moveNode;
        public GTextField scoreLabel;
        public GTextField timeLabel;
        public TimeBar timeBar;
        public GComponent ruleNode;

        public const string URL = "ui://i5c3g3lsmgm2adpt10";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The second game's screen binds five children by position: move layer, score, time
            // text, time bar and rule panel.
            moveNode = (GComponent)GetChildAt(0);
            scoreLabel = (GTextField)GetChildAt(1);
            timeLabel = (GTextField)GetChildAt(2);
            timeBar = (TimeBar)GetChildAt(3);
            ruleNode = (GComponent)GetChildAt(4);
        }
    }

    /// <summary>A bar whose value (a percentage) sets the width of its bar child.</summary>
    public class TimeBar : GComponent
    {
        public GObject bar;
        public GTextField titleLabel;

        public const string URL = "ui://i5c3g3lsmgm2tbar11";

        public float value
        {
            // Write-only. The bar's width is the frame's current width times value / 100. For
            // example, width 400 with value 25 gives a bar 100 wide. Nothing clamps the value.
            set { bar.width = width * value / 100f; }
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            bar = GetChildAt(0);
            titleLabel = (GTextField)GetChildAt(1);
        }
    }
}
