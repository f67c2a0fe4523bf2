// Issue 5: the menu cells, TopNode's buttons and the popup windows, driven as the host drives them.
using System;
using System.IO;
using FairyGUI;
using CommonUI;
using GuideUI;
using Xunit;

public class PopupTests
{
    static void Packages()
    {
        TestGame.Reset();
        CommonUIBinder.BindAll();
        RateUI.RateUIBinder.BindAll();
        GuideUIBinder.BindAll();
        UIPackage.AddPackage("CommonUI");
    }

    static T Top<T>() where T : class
    {
        var root = GRoot.inst;
        return root.numChildren == 0 ? null : root.GetChildAt(root.numChildren - 1) as T;
    }

    static string Log(Action action)
    {
        var old = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); } finally { Console.SetError(old); }
        return log.ToString();
    }

    [Fact]
    public void AlertButtonsRunTheirCallbackOnceAndClosingFromOutsideCancels()
    {
        Packages();
        int ok = 0, cancel = 0;
        SimpleAlertWindow Show(SimpleAlertWindowType type)
        {
            var w = new SimpleAlertWindow("T", "C", type, () => ok++, () => cancel++);
            SingletonData<PopupManager>.Instance.ShowWindow(w);
            return w;
        }

        var a = Show(SimpleAlertWindowType.ConfirmBtn);
        var content = a.mainNode.adapterNode.contentNode;
        Assert.Equal("confirmBtn", content.status.selectedPage);
        Assert.True(content.cancelButton.visible);
        Assert.Equal("C", content.contentLabel.text);
        content.confirmButton.FireClick();
        content.confirmButton.FireClick();
        Assert.True(a.isDisposed);
        Assert.Equal((1, 0), (ok, cancel));

        Show(SimpleAlertWindowType.ConfirmBtn).CancelButton.FireClick();
        Assert.Equal((1, 1), (ok, cancel));

        var c = Show(SimpleAlertWindowType.OnlyOkBtn);
        Assert.False(c.mainNode.adapterNode.contentNode.cancelButton.visible);
        c.mainNode.adapterNode.contentNode.closeButton.FireClick();
        Assert.Equal((2, 1), (ok, cancel));

        bool removed = false;
        Show(SimpleAlertWindowType.ConfirmBtn).CloseWindowDoEvent(() => removed = true);
        Assert.Equal((2, 2), (ok, cancel));
        Assert.True(removed);
        Assert.Equal(0, GRoot.inst.numChildren);
    }

    [Fact]
    public void RateWindowLowStarsAskForFeedbackMailHighStarsOpenTheReview()
    {
        Packages();
        var rate = new RateWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(rate);
        var inner = rate.mainNode.adapterNode.mainNode;
        inner.GetChild("star2").FireClick();
        inner.rateBtn.FireClick();
        Assert.True(rate.isDisposed);
        var alert = Top<SimpleAlertWindow>();
        Assert.NotNull(alert);
        var mail = Log(() => alert.ConfirmButton.FireClick());
        Assert.Contains("Mail", mail);

        rate = new RateWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(rate);
        inner = rate.mainNode.adapterNode.mainNode;
        inner.GetChild("star4").FireClick();
        var url = Log(() => inner.rateBtn.FireClick());
        Assert.Contains("OpenURL", url);
        Assert.Equal(0, GRoot.inst.numChildren);
    }

    [Fact]
    public void GuideHandTurnsLoopsWithItsEffectAndStops()
    {
        Packages();
        UIPackage.AddPackage("GuideUI");
        var guide = GuideGesturesNode.CreateInstance();
        GRoot.inst.AddChild(guide);
        guide.PlayLeftAnimation();
        Assert.Equal((GesturesType.Left, -90f), (guide.gesturesType, guide.gesturesNode.rotation));
        guide.PlayDownAnimation();
        Assert.Equal(180f, guide.gesturesNode.rotation);

        guide.PlayAnimation();
        Assert.True(guide.gesturesNode.ani.playing);
        TestGame.Frames(0.7f);
        Assert.True(guide.gesturesNode.effectNode.ani.playing);
        TestGame.Frames(1.5f);
        Assert.True(guide.gesturesNode.ani.playing);

        guide.PlayStopAni();
        Assert.False(guide.gesturesNode.ani.playing);
        Assert.False(guide.gesturesNode.effectNode.ani.playing);
        Assert.Equal(1, guide.gesturesNode.effectNode.aniStatus.selectedIndex);
    }
}
