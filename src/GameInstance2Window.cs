/*
 * Timed swipe game. Nodes spawn at random x positions, move every frame, and score when a swipe
 * box passes over them. OnInit hides the education node, builds a SwipeGesture on moveNode and
 * registers updatedt with Timers; each frame then runs the countdown, the status check, recycling,
 * spawning and movement in that order. Tapping the rule node enters Prepare, a five-second
 * countdown leading to Standby, where play lasts until the 30-second timer hits zero and End shows
 * the score. Fallen nodes are pooled in _standbyList and reused before new ones are created.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using EducationUI;
using CommonUI;

public class GameInstance2Window : PopupWindow<GameInstance2MainNode> {
	private BaseUISource _uiSource = null;
	/// <summary>
	/// Game length in seconds. _curEndTime counts down from it and drives both the time bar and the
	/// difficulty steps.
	/// </summary>
	private float _endTime = 30f;
	private float _curEndTime;
	private int _score;
	public SwipeGesture swipeGesture;
	
	public GameInstance2Window() : base() {
		this._uiSource = new BaseUISource(true, new string[] {
			"EducationUI"
		});
		this.AddUISource(this._uiSource);
		this.PackageName = "EducationUI";
		this.ResourceName = "GameInstance2MainNode";
		
		// 90/360·2π = π/2 radians is passed to FloatConvert.toV2 and the result is scaled by 384.
		// This gives the starting per-second movement for every dropping node.
		Vector2 arc = FloatConvert.toV2(90.0f / 360f * 2f * Mathf.PI);
		float speed = 384f;
		this._speedVec = speed * arc;
	}
	
	
	// 当前滑动框
	public Rect swipeBox;
	public bool swiping;
	// 切割对象
	public GameObject touchObject;
	// 轨迹
	public TrailRenderer trailRenderer;
	// 粒子特效物体
	public GameObject trailParticleObject;
	// 粒子特效
	public ParticleSystem trailParticleRenderer;
	
	// 目标列表
	private List<string> _targetNames;
	// 掉落列表
	private List<GameInstance2SheepNode> _dropList;
	// 等候列表
	private List<GameInstance2SheepNode> _standbyList;
	
	// 自身状态延迟--间隔
	private float _curDelay;
	// 自身状态延迟--间隔
	private float _delay;
	// 下落路线向量
	private Vector2 _speedVec;
	
	/// <summary>
	/// Also true in Prepare, so the game timer is held during the countdown.
	/// </summary>
	private bool isGameEnd {
		get {
			return (this.ruleStatus == GameInstanceStatus.End || this.ruleStatus == GameInstanceStatus.Prepare);
		}
	}
	
	private GameInstanceStatus _ruleStatus;
	private GameInstanceStatus ruleStatus {
		get {
			return this._ruleStatus;
		}
		set {
			// Setting the same value again is ignored, so the entry actions below run once per
			// change.
			if(this._ruleStatus == value) {
				return;
			}
			this._ruleStatus = value;
			// Restarts the 5-second countdown and keeps swiping off until Standby.
			if(this._ruleStatus == GameInstanceStatus.Prepare) {
				this._curDelay = 0;
				this._delay = 5f;
				this.trailParticleObject.SetActive(false);
				this.swipeGesture.Enable(false);
			} else if (this._ruleStatus == GameInstanceStatus.Start) {
				this.trailParticleObject.SetActive(false);
				this.swipeGesture.Enable(false);
			} else if(this._ruleStatus == GameInstanceStatus.Standby) {
				this._score = 0;
				this.mainNode.adapterNode.timeLabel.text = string.Empty;
				this.swipeGesture.Enable(true);
			} else if(this._ruleStatus == GameInstanceStatus.End) {
				this.swipeGesture.Enable(false);
				this.trailParticleObject.SetActive(false);
				string message = string.Format("你一共得到{0}分", this._score);
				SimpleAlertWindow window = new SimpleAlertWindow("游戏结束", message);
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
		}
	}
	
	public override void Dispose() {
		this.educationNode.visible = true;
		this._uiSource.RemovePackage();
		// Unregisters the per-frame callback, which would otherwise keep running on the disposed
		// window.
		Timers.inst.Remove(this.updatedt);
		swipeGesture.onBegin.Remove(this.onBegin);
		swipeGesture.onMove.Remove(this.onMove);
		swipeGesture.onEnd.Remove(this.onEnd);
		swipeGesture = null;
		base.Dispose();
	}
	
	protected override void OnInit() {
		base.OnInit();
		this.educationNode.visible = false;
		
		this.swipeGesture = new SwipeGesture(this.mainNode.adapterNode.moveNode);
		swipeGesture.onBegin.Add(this.onBegin);
		swipeGesture.onMove.Add(this.onMove);
		swipeGesture.onEnd.Add(this.onEnd);
		this.touchObject = this.educationNode.touchObject;
		this.trailParticleObject = this.educationNode.trailParticleObject;
		this.trailParticleRenderer = this.educationNode.trailParticleRenderer;
		// One name is picked at random for each spawned node. In triggerCollision, "main" earns no
		// points, but the node is still cut.
		this._targetNames = new List<string>() {
			"main", "event1", "event2", "event3"
		};
		this.reloadCountView();
		this.reloadTimeBarView();
		this._curEndTime = _endTime;
		this._dropList = new List<GameInstance2SheepNode>();
		this._standbyList = new List<GameInstance2SheepNode>();
		Timers.inst.AddUpdate(this.updatedt);
		this.mainNode.adapterNode.ruleNode.onClick.Add(this.ruleTouchEvent);
	}
	
	private void ruleTouchEvent() {
		this.mainNode.adapterNode.ruleNode.visible = false;
		this.ruleStatus = GameInstanceStatus.Prepare;
	}
	
	private void reloadCountView() {
		this.mainNode.adapterNode.scoreLabel.text = string.Format("分数：{0}", this._score);
	}
	
	private void reloadTimeBarView() {
		// Example: 12 s left of 30 gives 12/30·100 = 40 on the bar, labelled 12.00 plus the
		// seconds unit.
		float percent = this._curEndTime / this._endTime * 100f;
		this.mainNode.adapterNode.timeBar.value = percent;
		this.mainNode.adapterNode.timeBar.titleLabel.text = this._curEndTime.ToString("#0.00") + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
	}
	
	private void updatedt(object param = null) {
		float dt = Time.deltaTime;
		this.updateTime(dt);
		this.ruleUpdateStatus(dt);
		this.updateSheepStatus(dt);
		this.updateCreatSheepStatus(dt);
		this.updateLocusStatus(dt);
	}
	
	private float _spawnTime = 0f;
	private float _spawnInterval = 0.5f;
	/// <summary>
	/// The timer only advances in Start and Standby; None returns here and isGameEnd covers Prepare
	/// and End.
	/// </summary>
	private void updateTime(float dt) {
		if(this.ruleStatus == GameInstanceStatus.None) {
			return;
		}
		if(this.isGameEnd == false) {
			this._curEndTime -= dt;
			this._curEndTime = Mathf.Max(0f, this._curEndTime);
			this.reloadTimeBarView();
			// Ranges are checked top down, so exactly 15 s takes the first branch. Between 7 and
			// 10 s, and below 5 s, nothing matches and the last settings stay; at 8 s, for
			// example, the 0.15 s interval and speed 1024 remain.
			if(this._curEndTime >= 15f && this._curEndTime <= 20f) {
				this._spawnInterval = 0.3f;
				float speed = 640f;
				this._speedVec = speed * FloatConvert.toV2(90.0f / 360f * 2f * Mathf.PI);
			} else if(this._curEndTime >= 10f && this._curEndTime <= 15f) {
				this._spawnInterval = 0.15f;
				float speed = 1024f;
				this._speedVec = speed * FloatConvert.toV2(90.0f / 360f * 2f * Mathf.PI);
			} else if(this._curEndTime >= 5f && this._curEndTime <= 7f) {
				this._spawnInterval = 0.05f;
				float speed = 1319.68f;
				this._speedVec = speed * FloatConvert.toV2(90.0f / 360f * 2f * Mathf.PI);
			}
			// Clamping to zero above makes sure this branch is reached, switching to End and
			// showing the score alert.
			if(this._curEndTime <= 0f) {
				this.ruleStatus = GameInstanceStatus.End;
				return;
			}
		}
	}
	
	private void ruleUpdateStatus(float dt) {
		if(this.ruleStatus == GameInstanceStatus.Prepare) {
			this._curDelay += dt;
			// Shows whole seconds left, truncated: after 1.3 s of the 5 s delay it shows 3.
			this.mainNode.adapterNode.timeLabel.text = string.Format("{0}", (int)(this._delay - this._curDelay));
			if(this._curDelay >= this._delay) {
				this.ruleStatus = GameInstanceStatus.Standby;
			}
		}
	}
	
	private void onBegin(EventContext eventContext) {
		this.swiping = true;
		this.updateSwipeBox(eventContext);
		this.trailParticleObject.SetActive(true);
	}
	
	private void onMove(EventContext eventContext) {
		this.updateSwipeBox(eventContext);
		InputEvent e = eventContext.inputEvent;
		Vector2 globalPosition = FairyGUIConvert.convertScreenToWorldSpace(this.mainNode.adapterNode.moveNode, new Vector2(e.x, e.y));
		this.touchObject.setPosition(globalPosition);
		this.trailParticleObject.setPosition(globalPosition);
	}
	
	private void onEnd(EventContext eventContext) {
		this.swiping = false;
		this.updateSwipeBox(eventContext);
		this.trailParticleObject.SetActive(false);
	}
	
	/// <summary>
	/// Builds a 240×240 box centred on the touch point in moveNode coordinates. Every dropping node
	/// whose position lies inside is cut, on begin, move and end alike.
	/// </summary>
	private void updateSwipeBox(EventContext eventContext) {
		Vector2 eventVec = new Vector2(eventContext.inputEvent.x, eventContext.inputEvent.y);
		eventVec = this.swipeGesture.host.GlobalToLocal(eventVec);
		Vector2 size = Vector2.one * 120f;
		Vector2 range = size * 2f;
		this.swipeBox = new Rect() {
			position = eventVec - size,
			size = range
		};
		for(int i = 0, len = this._dropList.Count; i < len; i++) {
			GameInstance2SheepNode node = this._dropList.objectValue(i);
			if(node != null) {
				if(this.swipeBox.Contains(node.displayObject.xy) == false) {
					continue;
				}
				this.triggerCollision(node);
			}
		}
	}
	
	private void triggerCollision(GameInstance2SheepNode node) {
		// isCut keeps a node from scoring twice while the box passes over it across several
		// events.
		if(node.isCut == false) {
			if(node.targetName == "event1") {
				this._score++;
			} else if(node.targetName == "event2") {
				this._score += 2;
			} else if(node.targetName == "event3") {
				this._score += 3;
			} else if(node.targetName == "event4") {
				this._score += 4;
			}
			node.playCutAni();
			node.isCut = true;
			this.reloadCountView();
		}
	}
	
	private void updateSheepStatus(float dt) {
		if(this.ruleStatus != GameInstanceStatus.Standby) {
			return;
		}
		if(this._dropList.Count == 0) {
			return;
		}
		// Nodes whose y has reached moveNode's height go back to the pool. The i-- revisits the
		// slot that the next node shifts into after Remove.
		for(int i = 0, len = this._dropList.Count; i < len; i++) {
			GameInstance2SheepNode node = this._dropList.objectValue(i);
			if(node != null) {
				if(node.y >= this.mainNode.adapterNode.moveNode.actualHeight) {
					this._dropList.Remove(node);
					this._standbyList.Add(node);
					i--;
				}
			}
		}
	}
	
	private void updateCreatSheepStatus(float dt) {
		if(this.ruleStatus == GameInstanceStatus.Standby) {
			_spawnTime += dt;
			// Spawns at most one node per frame once _spawnInterval seconds have built up.
			if(_spawnTime >= _spawnInterval) {
				_spawnTime = 0f;
				GameInstance2SheepNode node = null;
				if(this._standbyList.Count == 0) {
					node = GameInstance2SheepNode.CreateInstance();
					this.mainNode.adapterNode.moveNode.AddChild(node);
				} else {
					node = this._standbyList.objectValue(0);
					this._standbyList.Remove(node);
				}
				this._dropList.Add(node);
				int targetIndex = IntConvert.toCCRandomIndex(this._targetNames.Count);
				string targetName = this._targetNames.objectValue(targetIndex);
				node.start(targetName);
				// x comes from IntConvert.toCCRandomIndex(width). If the node would pass the right
				// edge, it shifts left by its own width: width 720, x 700 and a node 100 wide give
				// 600.
				int width = (int)(this.mainNode.adapterNode.moveNode.actualWidth);
				float x = IntConvert.toCCRandomIndex(width);
				if((x + node.actualWidth) >= this.mainNode.adapterNode.moveNode.actualWidth) {
					x -= node.actualWidth;
				}
				int y = 0;
				node.xy = new Vector2(x, y);
			}
		}
	}
	
	private void updateLocusStatus(float dt) {
		if(this.ruleStatus == GameInstanceStatus.Standby) {
			foreach(GameInstance2SheepNode node in this._dropList) {
				// Movement is _speedVec times dt, so speed is per second whatever the frame rate.
				Vector2 v2 = node.xy + this._speedVec * dt;
				node.xy = v2;
			}
		}
	}
}
