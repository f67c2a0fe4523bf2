/*
 * Popup that loads the "ComingSoonUI" package, shows its ComingSoonMainNode, closes when doubleBtn
 * is clicked, and removes the package again on Dispose.
 */
using FairyGUI;
using ComingSoonUI;

public class ComingSoonWindow : PopupWindow<ComingSoonMainNode> {
	private BaseUISource _uiSource = null;
	
	public ComingSoonWindow() : base() {
		this._uiSource = new BaseUISource(true, new string[] {
			"ComingSoonUI"
		});
		this.AddUISource(this._uiSource);
		this.PackageName = "ComingSoonUI";
		this.ResourceName = "ComingSoonMainNode";
	}
	
	public override void Dispose() {
		this._uiSource.RemovePackage();
		base.Dispose();
	}
	
	protected override void OnInit() {
		base.OnInit();
		this.mainNode.adapterNode.mainNode.doubleBtn.onClick.Add(this.CloseBtnEvent);
	}
}
