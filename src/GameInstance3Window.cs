/*
 * Hands the game to its GameInstance3MainNode. It loads three UI packages, hides the education
 * node, and gives mainNode this window plus the education node's touch and trail objects before
 * calling start. Tapping the rule node hides it and forwards to mainNode.ruleTouchEvent.
 */
using UnityEngine;
using FairyGUI;
using EducationUI;

public class GameInstance3Window : PopupWindow<GameInstance3MainNode> {
	private BaseUISource _uiSource = null;
	
	public GameInstance3Window() : base() {
		this._uiSource = new BaseUISource(true, new string[] {
			"EducationUI", "SheepGameInsAniUI", "SheepGameIns1AniUI"
		});
		this.AddUISource(this._uiSource);
		this.PackageName = "EducationUI";
		this.ResourceName = "GameInstance3MainNode";
	}
	
	public override void Dispose() {
		this._uiSource.RemovePackage();
		base.Dispose();
	}
	
	protected override void OnInit() {
		base.OnInit();
		this.educationNode.visible = false;
		this.mainNode.windows = this;
		this.mainNode.touchObject = this.educationNode.touchObject;
		this.mainNode.trailParticleObject = this.educationNode.trailParticleObject;
		this.mainNode.trailParticleRenderer = this.educationNode.trailParticleRenderer;
		this.mainNode.start();
		this.mainNode.adapterNode.ruleNode.onClick.Add(this.ruleTouchEvent);
	}
	
	private void ruleTouchEvent() {
		this.mainNode.adapterNode.ruleNode.visible = false;
		this.mainNode.ruleTouchEvent();
	}
}
