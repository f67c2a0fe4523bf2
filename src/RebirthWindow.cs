/*
 * Shows a rebirth popup whose rule text depends on whether the current scene is "main". Its button
 * tracks the click for the event given to the constructor and closes the popup. It then saves the
 * event's config key as the current scene, unlocks the event, reloads the scene with that key, and
 * schedules a login notification when notifications are allowed.
 */
using FairyGUI;
using GameSDK;

public class RebirthWindow : PopupWindow<RebirthUI.RebirthMainNode>
{
	BaseUISource _uiSource = new BaseUISource(true, new string [] { "RebirthUI" });
	EventData _eventData;

	public RebirthWindow(EventData eventData):base()
	{
		AddUISource(_uiSource);

		PackageName = "RebirthUI";
		ResourceName = "RebirthMainNode";
		_eventData = eventData;
	}

	public override void Dispose ()
	{
		_uiSource.RemovePackage ();

		base.Dispose ();
	}

	protected override void OnInit ()
	{
		base.OnInit ();

		mainNode.adapterNode.mainNode.tripleBtn.onClick.Add (goEvent);

		if (SingletonData<SettingManager>.Instance.currentSceneName == "main") {
			mainNode.adapterNode.mainNode.deseLabel.text = Common.LocalizedStringForKey ("RebirthRuleWithHadEventKey");
		} else {
			mainNode.adapterNode.mainNode.deseLabel.text = Common.LocalizedStringForKey ("RebirthRuleKey");
		}
	}

	void goEvent ()
	{
		GameSDK.ChannelManager.Instance.TrackingClickButton (DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "rebirth_click", _eventData.id);

		// Kept in a local before closing, so the later steps read the local rather than the field.
		EventData eData = _eventData;

		CloseBtnEvent ();

		// Saved before the reload, so the stored scene name matches the key passed to
		// ReloadEducationScene.
		Common.SetStringToUserDefaults (eData.config.Key, "currentSceneName");
		DataHandler<EventDataHandler>.Instance.unlockEventById (eData.id);
		SingletonData<PopupManager>.Instance.ReloadEducationScene (eData.config.Key);

		if (SingletonData<NotificationManager>.Instance.GetNotificationsAllowed ()) {
			SingletonData<NotificationManager>.Instance.ScheduleLogin ();
		}
	}

	public override void CloseBtnEvent ()
	{
		base.CloseBtnEvent ();
	}
}
