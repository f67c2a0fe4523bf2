/*
 * Alert popup over the CommonUI AlertNode. The constructors only record the title, content, button
 * layout and optional button text, and OnInit applies them to the loaded view and wires the
 * buttons. Confirm and the close button both run the ok path, cancel runs the cancel path, and
 * closing the window also runs the cancel callback. Each callback is cleared after it is invoked,
 * and the stay flags keep the window open after a button press.
 */
using FairyGUI;
using UnityEngine;


namespace CommonUI

{
	public class SimpleAlertWindow : PopupWindow<AlertNode>
	{
		
		
		/// <summary>
		/// When true, pressing cancel runs the callback but leaves the window open;
		/// stayAfterConfirmEvent does the same for confirm and close.
		/// </summary>
		public bool stayAfterCancelEvent;
		public bool stayAfterConfirmEvent;
		
		
		private string _title;
		private string _content;
		private string _okBtnTitle;
		private SimpleAlertWindowType _type;
		
		
		public SimpleAlertWindow(string title, string content)
		{
			updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
			_okEvent = null;
			_cancelEvent = null;
		}
		
		public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null)
		{
			updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
			_okEvent = okEvent;
			_cancelEvent = null;
		}
		
		public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null)
		{
			updateView(title, content, SimpleAlertWindowType.ConfirmBtn);
			_okEvent = okEvent;
			_cancelEvent = cancelEvent;
		}
		
		public SimpleAlertWindow(string title, string content, SimpleAlertWindowType type = SimpleAlertWindowType.OnlyOkBtn, AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null, string okBtnTitle = null)
		{
			updateView(title, content, type, okBtnTitle);
			_okEvent = okEvent;
			_cancelEvent = cancelEvent;
		}
		
		
		public event AlertWindowOkEvent _okEvent;
		public event AlertWindowOkEvent _cancelEvent;
		
		public AlertConfirmButton ConfirmButton
		{
			get
			{
				return mainNode.adapterNode.contentNode.confirmButton;
			}
		}
		
		public AlertCancelButton CancelButton
		{
			get
			{
				return mainNode.adapterNode.contentNode.cancelButton;
			}
		}
		
		/// <summary>
		/// Only stores values; the view itself is filled later in OnInit.
		/// </summary>
		private void updateView(string title, string content, SimpleAlertWindowType type, string okBtnTitle = null)
		{
			PackageName = "CommonUI";
			ResourceName = "AlertNode";
			_title = title;
			_content = content;
			_type = type;
			_okBtnTitle = okBtnTitle;
		}
		
		/// <summary>
		/// Calls the cancel callback after the base close, if it is still set, so dismissing the
		/// window without a button also reports a cancel.
		/// </summary>
		public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
		{
			base.CloseWindowDoEvent(removedFromStageEvent);
			DoCancelEvent();
		}
		
		public override void Dispose()
		{
			base.Dispose();
		}
		
		protected override void OnInit()
		{
			base.OnInit();
			mainNode.adapterNode.contentNode.confirmButton.status.selectedPage = "ok";
			mainNode.adapterNode.contentNode.confirmButton.onClick.Add(OkEvent);
			mainNode.adapterNode.contentNode.cancelButton.onClick.Add(CancelEvent);
			mainNode.adapterNode.contentNode.closeButton.onClick.Add(OkEvent);
			// Any type other than OnlyOkBtn and ConfirmBtn selects the noBtn page.
			if (_type == SimpleAlertWindowType.OnlyOkBtn)
			{
				mainNode.adapterNode.contentNode.status.selectedPage = "onlyOkBtn";
			}
			else if (_type == SimpleAlertWindowType.ConfirmBtn)
			{
				mainNode.adapterNode.contentNode.status.selectedPage = "confirmBtn";
			}
			else
			{
				mainNode.adapterNode.contentNode.status.selectedPage = "noBtn";
			}
			// A null title or content is shown as an empty string.
			mainNode.adapterNode.contentNode.background.text = _title == null ? string.Empty : _title;
			mainNode.adapterNode.contentNode.contentLabel.text = _content == null ? string.Empty : _content;
			if (_okBtnTitle != null)
			{
				mainNode.adapterNode.contentNode.confirmButton.title = _okBtnTitle;
			}
		}
		
		/// <summary>
		/// Unlike the constructors, this writes to mainNode directly. A null content is stored but
		/// leaves the label's current text.
		/// </summary>
		public void SetViewContent(string content)
		{
			_content = content;
			if (_content != null)
			{
				mainNode.adapterNode.contentNode.contentLabel.text = _content;
			}
		}
		
		/// <summary>
		/// The ok callback is cleared after it runs, so a second press can only close the window.
		/// </summary>
		private void OkEvent()
		{
			if (!stayAfterConfirmEvent)
			{
				CloseBtnEvent();
			}
			if (_okEvent != null)
			{
				_okEvent();
				_okEvent = null;
			}
		}
		
		private void CancelEvent()
		{
			if (!stayAfterCancelEvent)
			{
				CloseBtnEvent();
			}
			DoCancelEvent();
		}
		
		/// <summary>
		/// Clearing after the call lets the cancel callback fire at most once, even though both
		/// CancelEvent and CloseWindowDoEvent reach here.
		/// </summary>
		private void DoCancelEvent()
		{
			if (_cancelEvent != null)
			{
				_cancelEvent();
				_cancelEvent = null;
			}
		}
	}
}
