// Views of the CommonUI package (Resources/UI/CommonUI.xml): the alert and the ad-prop offer.
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	/// <summary>
	/// The alert's root view. Every field in this package is bound by child index, so the package's
	/// child order must match the casts.
	/// </summary>
	public class AlertNode : GComponent
	{
		public const string URL = "ui://k7cmn001a0";
		public AlertAdapterNode adapterNode;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 1 is the adapter; child 0 is not bound.
			adapterNode = (AlertAdapterNode)GetChildAt(1);
		}
	}

	public class AlertAdapterNode : GComponent
	{
		public const string URL = "ui://k7cmn001a1";
		public AlertContentNode contentNode;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			contentNode = (AlertContentNode)GetChildAt(0);
		}
	}

	// status pages: onlyOkBtn, confirmBtn (OK and cancel), noBtn.
	public class AlertContentNode : GComponent
	{
		public const string URL = "ui://k7cmn001a2";
		public Controller status;
		public GTextField background;
		public GTextField contentLabel;
		public AlertConfirmButton confirmButton;
		public AlertCancelButton cancelButton;
		public GButton closeButton;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// The first controller drives which buttons are shown, through the status pages named
			// above.
			status = GetControllerAt(0);
			// Child 0 is not bound; the binding starts at child 1.
			background = (GTextField)GetChildAt(1);
			contentLabel = (GTextField)GetChildAt(2);
			// The buttons are cast to their own classes, which works only if BindAll registered
			// those classes before the alert was built.
			confirmButton = (AlertConfirmButton)GetChildAt(3);
			cancelButton = (AlertCancelButton)GetChildAt(4);
			closeButton = (GButton)GetChildAt(5);
		}
	}

	public class AlertConfirmButton : GButton
	{
		public const string URL = "ui://k7cmn001a3";
		public Controller status;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// The confirm button keeps its own first controller for its look.
			status = GetControllerAt(0);
		}
	}

	/// <summary>
	/// Has no fields, but is registered by URL so that the cancel child is built as this type and
	/// the cast in AlertContentNode works.
	/// </summary>
	public class AlertCancelButton : GButton
	{
		public const string URL = "ui://k7cmn001a4";
	}

	// The offer of SpeedupWindow / AddGoldWindow; type pages: speedup, addGold.
	public class PropNode : GComponent
	{
		public const string URL = "ui://k7cmn001p0";
		public Controller type;
		public GTextField titleLabel;
		public GButton adBtn;
		public GButton freeBtn;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// The type controller switches the node between the two offers.
			type = GetControllerAt(0);
			titleLabel = (GTextField)GetChildAt(1);
			// Children 0 and 2 are not bound; child 3 is the ad button and child 4 the free one.
			adBtn = (GButton)GetChildAt(3);
			freeBtn = (GButton)GetChildAt(4);
		}
	}

	public static class CommonUIBinder
	{
		/// <summary>
		/// Call this once before any view of this package is created, as the ComingSoonUI binder
		/// requires for its package.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(AlertNode.URL, typeof(AlertNode));
			UIObjectFactory.SetPackageItemExtension(AlertAdapterNode.URL, typeof(AlertAdapterNode));
			UIObjectFactory.SetPackageItemExtension(AlertContentNode.URL, typeof(AlertContentNode));
			UIObjectFactory.SetPackageItemExtension(AlertConfirmButton.URL, typeof(AlertConfirmButton));
			UIObjectFactory.SetPackageItemExtension(AlertCancelButton.URL, typeof(AlertCancelButton));
			UIObjectFactory.SetPackageItemExtension(PropNode.URL, typeof(PropNode));
		}
	}
}
