/*
 * Shows a rating popup and routes the user's choice. A low score opens a feedback alert whose
 * confirm action composes a mail. Any other score opens the review URL, and both paths then close
 * and dispose the popup.
 */
using FairyGUI;
using UnityEngine;

public class RateWindow :PopupWindow<RateUI.RateMainNode>
{
	BaseUISource _uiSource = new BaseUISource(true, new string [] { "RateUI" });

	public RateWindow():base()
	{
		AddUISource(_uiSource);

		PackageName = "RateUI";
		ResourceName = "RateMainNode";
	}

	public override void Dispose ()
	{
		_uiSource.RemovePackage ();

		base.Dispose ();
	}

	protected override void OnInit ()
	{
		base.OnInit ();

		// Preselects index 4, so clicking without changing it gives status 5 and goes to the
		// review URL.
		mainNode.adapterNode.mainNode.status.selectedIndex = 4;
		mainNode.adapterNode.mainNode.rateBtn.onClick.Add (rateBtnEvent);

		// Written on init, so the value is stored even if the popup closes without a choice.
		Common.SetIntegerToUserDefaults (1, "rateShow");
	}

	void rateBtnEvent ()
	{
		// The controller index is zero-based. Adding 1 gives a score where index 2 gives 3 and
		// takes the feedback branch, while index 3 gives 4 and opens the review URL.
		int status = mainNode.adapterNode.mainNode.status.selectedIndex + 1;
		if (status < 4 && status > 0) {
			string title = Common.LocalizedStringForKey ("rateFeedbackTitle");
			string content = Common.LocalizedStringForKey ("rateFeedbackContent");
			string ok = Common.LocalizedStringForKey ("OkTitle");

			var alertWindow = new CommonUI.SimpleAlertWindow (title, content, SimpleAlertWindowType.ConfirmBtn, gotoFeedback, null, ok);
			SingletonData<PopupManager>.Instance.ShowWindow (alertWindow);
		} else {
			Application.OpenURL (CommonConfig.GetReviewUrl ());
		}

		// Runs after either branch, once the alert has been handed to the PopupManager.
		CloseAndDispose ();
	}

	void gotoFeedback ()
	{
		var appName = Common.LocalizedStringForKey ("AppName");
		// The subject and version strings come from localized format patterns filled with the app
		// name and Application.version, and the body stays empty.
		var subject = string.Format (Common.LocalizedStringForKey ("{0} feedback"), appName);
		var body = string.Empty;
		var system = string.Format (Common.LocalizedStringForKey ("version:{0}"), Application.version);
		var ok = Common.LocalizedStringForKey ("OkTitle");
		var cancel = Common.LocalizedStringForKey ("CancelTitle");
		var send = Common.LocalizedStringForKey ("OkTitle");

		SingletonData<GamePurchasing.IAPManager>.Instance.SendMail (subject, body, system, ok, cancel, send);
	}
}
