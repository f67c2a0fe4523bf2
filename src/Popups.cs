// Popup windows: FairyGUI windows whose content is a package view, and the manager that shows them.
using System.Collections.Generic;
using FairyGUI;
using EducationUI;
using CommonUI;

// Loads the packages a window needs; RemovePackage unloads only those it loaded itself.
public class BaseUISource
{
    readonly string[] _packages;
    /// <summary>
    /// Only the packages this instance loaded itself, in load order.
    /// </summary>
    readonly List<string> _added = new List<string>();

    public BaseUISource(bool addNow, string[] packages)
    {
        _packages = packages;
        if (addNow)
        {
            AddPackage();
        }
    }

    public void AddPackage()
    {
        foreach (var name in _packages)
        {
            // A package already present, whoever loaded it, is skipped and not recorded, so this
            // source never unloads it and a second AddPackage loads nothing.
            if (UIPackage.GetByName(name) != null)
            {
                continue;
            }
            UIPackage.AddPackage(name);
            _added.Add(name);
        }
    }

    public void RemovePackage()
    {
        foreach (var name in _added)
        {
            UIPackage.RemovePackage(name);
        }
        // Cleared so a second RemovePackage does nothing and a later AddPackage can load and
        // record the packages again.
        _added.Clear();
    }
}

public class PopupManager
{
    public void ShowWindow(PopupWindowBase window)
    {
        // Window.Show puts the window on GRoot, which is where ReloadEducationScene looks for
        // windows to close.
        window.Show();
    }

    // Closes the open windows, replaces the scene node by a new one for the scene key.
    public void ReloadEducationScene(string sceneKey)
    {
        // Windows are gathered first because closing one removes it from GRoot, which would shift
        // the indexes of a loop over its children.
        var windows = new List<PopupWindowBase>();
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            PopupWindowBase window = GRoot.inst.GetChildAt(i) as PopupWindowBase;
            if (window != null)
            {
                windows.Add(window);
            }
        }
        foreach (var w in windows)
        {
            if (!w.isDisposed)
            {
                w.CloseWindowDoEvent();
            }
        }

        var old = EducationNode.Instance;
        if (old != null)
        {
            old.RemoveFromParent();
            old.Dispose();
        }
        // Set after the old node is disposed and before the new one is created, so anything the
        // new node reads from the settings while it is built sees the new key.
        SingletonData<SettingManager>.Instance.currentSceneName = sceneKey;

        var node = EducationNode.CreateInstance();
        GRoot.inst.AddChild(node);
        node.start();
    }
}

public abstract class PopupWindowBase : Window
{
    OnRemovedFromStageEvent _removedEvents;

    protected PopupWindowBase()
    {
        // The runtime class name, so a SpeedupWindow is named "SpeedupWindow" even though this
        // constructor is in the base class.
        name = GetType().Name;
    }

    public EducationNode educationNode
    {
        get { return EducationNode.Instance; }
    }

    // Runs once, when the window leaves the stage for good.
    public void addRemovedFromStageEvent(OnRemovedFromStageEvent removedEvent)
    {
        _removedEvents += removedEvent;
    }

    public virtual void CloseBtnEvent()
    {
        CloseAndDispose();
    }

    // Closing from outside the window (not by its own buttons).
    public virtual void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
    {
        addRemovedFromStageEvent(removedFromStageEvent);
        CloseAndDispose();
    }

    public void CloseAndDispose()
    {
        // Only the first of several closes disposes the window.
        if (!isDisposed)
        {
            Dispose();
        }
    }

    public override void Dispose()
    {
        // Taken and cleared before base.Dispose and run after it, so the events run once, in the
        // order added, when the window is already gone.
        var removed = _removedEvents;
        _removedEvents = null;
        base.Dispose();
        if (removed != null)
        {
            removed();
        }
    }
}

// T is the view made from PackageName/ResourceName; a child named "closeButton" closes the window.
public class PopupWindow<T> : PopupWindowBase
{
    /// <summary>
    /// Sources must be added before the first Show, since OnInit loads their packages only then.
    /// </summary>
    readonly List<BaseUISource> _sources = new List<BaseUISource>();

    public string PackageName { get; set; }
    public string ResourceName { get; set; }
    public T mainNode { get; private set; }

    public void AddUISource(BaseUISource source)
    {
        _sources.Add(source);
    }

    protected override void OnInit()
    {
        foreach (var source in _sources)
        {
            source.AddPackage();
        }
        // The sources' packages are loaded first, so the view's package and any it depends on
        // exist when the view is created.
        var node = UIPackage.CreateObject(PackageName, ResourceName).asCom;
        // Cast through object because T is unconstrained; it throws InvalidCastException when the
        // created view is not a T.
        mainNode = (T)(object)node;
        contentPane = node;
        var close = node.GetChild("closeButton");
        if (close != null)
        {
            close.onClick.Add(CloseBtnEvent);
        }
    }
}

// An ad prop's offer: the ad button grants the `ad` values after a rewarded video (at once with ads
// removed), the other button the `notAd` values; closing ends the prop.
public abstract class AdPropWindow : PopupWindow<PropNode>
{
    /// <summary>
    /// A field initializer, so CommonUI is loaded before the constructor body runs; the AddPackage
    /// in OnInit then finds it present and does nothing.
    /// </summary>
    readonly BaseUISource _uiSource = new BaseUISource(true, new[] { "CommonUI" });
    protected EducationData mainData;

    protected AdPropWindow()
    {
        AddUISource(_uiSource);
        PackageName = "CommonUI";
        ResourceName = "PropNode";
        mainData = EducationNode.Instance.mainData;
    }

    protected abstract AdPropConfig config { get; }
    protected abstract string title { get; }
    protected abstract string grantText(AdPropExtend extend);
    protected abstract void grant(bool isAd);

    protected override void OnInit()
    {
        base.OnInit();
        // Page 1 of the type controller for the add-gold prop, page 0 for any other.
        mainNode.type.selectedIndex = config.id == AdPropConfig.AddGold ? 1 : 0;
        mainNode.titleLabel.text = title;
        mainNode.adBtn.title = grantText(config.ad);
        mainNode.freeBtn.title = grantText(config.notAd);
        mainNode.adBtn.onClick.Add(adBtnEvent);
        mainNode.freeBtn.onClick.Add(freeBtnEvent);
    }

    void adBtnEvent()
    {
        EducationNode.Instance.playRewardedVideoAd(rewarded =>
        {
            if (rewarded)
            {
                grant(true);
            }
        });
        // The window closes right after asking for the video, so grant runs later in the callback,
        // after disposal; it relies only on mainData and config, not on the view.
        CloseBtnEvent();
    }

    void freeBtnEvent()
    {
        grant(false);
        CloseBtnEvent();
    }

    public override void Dispose()
    {
        // Reached from either button and from the close button, so the prop is marked over
        // whenever the window closes.
        _uiSource.RemovePackage();
        mainData.speedupUIData.setAdPropOverStatus();
        base.Dispose();
    }
}

public class SpeedupWindow : AdPropWindow
{
    protected override AdPropConfig config { get { return mainData.speedupConfig; } }
    protected override string title { get { return Common.LocalizedStringForKey("SPEED UP", true); } }

    protected override string grantText(AdPropExtend extend)
    {
        // The cast applies to duration alone, before the division: a duration of 90 gives 1.5
        // minutes, and 90.9 also gives 1.5.
        return string.Format(Common.LocalizedStringForKey("X{0} SPEED {1}MIN", true), extend.extra, (int)extend.duration / 60f);
    }

    protected override void grant(bool isAd)
    {
        mainData.speedupAddRemainTime(isAd);
    }
}

public class AddGoldWindow : AdPropWindow
{
    protected override AdPropConfig config { get { return mainData.addGoldConfig; } }
    protected override string title { get { return Common.LocalizedStringForKey("FREE GOLD", true); } }

    protected override string grantText(AdPropExtend extend)
    {
        return "+" + ((double)extend.extra).toMPString();
    }

    protected override void grant(bool isAd)
    {
        var extend = isAd ? config.ad : config.notAd;
        mainData.outputAddGold(extend.extra, true, true);
    }
}

// Explains the razor switch once; OK closes it.
public class SwitchConfirmWindow : SimpleAlertWindow
{
    public SwitchConfirmWindow() : base(Common.LocalizedStringForKey("razor switch", true),
        Common.LocalizedStringForKey("razor switch confirm", true))
    {
    }
}
