/*
 * Runs a timed swipe game. A per-frame update registered in start counts down the clock, recycles
 * and moves falling nodes, spawns waves from config and checks for the end of the round. Swipe
 * points are hit-tested against nodes in flight: cutting type 1 scores and advances the combo,
 * type 2 adds time, and type 3 changes the time and breaks the combo. ruleStatus drives the round
 * through Prepare, Standby, End and Over, and while in Standby, waveStatus cycles through Start,
 * Standby and Over. When time runs out, up to _addTimeCount extra-time offers can restart play
 * before the reward window shows.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    public class GameInstance3MainNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsmasntadj4o";
        /// <summary>
        /// Raised by baseScore for each type-1 cut in triggerCollision and shown by
        /// reloadCountView. It is not reset here, so extra-time rounds keep adding to it.
        /// </summary>
        public int score;
        /// <summary>
        /// Round length: gameTime at start, then addTime or addTime1 for each extra-time round.
        /// _curEndTime is the time remaining; updateTime clamps it at 0, and prop cuts can raise
        /// it.
        /// </summary>
        public float _endTime;
        public float _curEndTime;
        public GameInstance3Window windows;

        public SwipeGesture swipeGesture;//整个根节点的基础手势识别
        public Rect swipeBox;

        public bool swiping;
        public GameObject touchObject;
        public TrailRenderer trailRenderer;
        public GameObject trailParticleObject;
        public ParticleSystem trailParticleRenderer;
        /// <summary>
        /// Number of extra-time offers. _curAddTimeCount starts equal to it and drops by one per
        /// offer, and the waveStatus setter uses it to pick the wave table: 2 uses waveConfig, 1
        /// uses lastWaveConfig and 0 uses lastWaveConfig1.
        /// </summary>
        int _addTimeCount = 2;
        private int _curAddTimeCount = 0;
        int _waveIndex = 0;//当前的波数
        /// <summary>
        /// _curInterval counts up to _interval, the pause of a wave's Start phase.
        /// _curCountInterval counts time inside Standby and is compared with each entry's own
        /// interval.
        /// </summary>
        float _curInterval = 0f;//当前时间轴间隔基数
        float _interval = 0;//当前时间轴间隔基数
        float _curCountInterval = 0f;//当前时间轴间隔基数
        /// <summary>
        /// Entries are removed as their nodes spawn, so an empty list means the wave has finished
        /// spawning.
        /// </summary>
        List<GameInstanceWaveCountsConfig> _waveCountList;//当前波数生成的计数配置
        /// <summary>
        /// Type-1 entries in the wave. _curWaveSheepCount counts type-1 cuts and drops by one on a
        /// type-3 cut, and reaching the total marks a completed combo wave.
        /// </summary>
        int _waveSheepCount;//当前波数生成的羊的总数
        int _curWaveSheepCount;//当前波数生成的当前羊的数量
        bool _isComboing = false;//是否正在连击
        int _comboCount = 0;//连击的个数
        bool _canEnd = false;//可以结束游戏
        GameInstanceWaveConfig _curWaveConfig;
        private GameInstanceConfig _instanceConfig;
        private GameInstanceStatus _ruleStatus;
        private GameInstanceWaveStatus _waveStatus;
        /// <summary>
        /// _dropList holds nodes in flight. _standbyList holds finished nodes, which stay children
        /// of moveNode and are handed out again by creatSheep.
        /// </summary>
        List<GameInstance3SheepNode> _dropList;
        List<GameInstance3SheepNode> _standbyList;
        public GComponent bg;
        public GameInstance3AdapterNode adapterNode;
        public GButton closeButton;
        GameInstanceWaveStatus waveStatus
        {
            get { return _waveStatus; }
            set
            {
                _waveStatus = value;
                // Start picks the wave's config and resets the pause, Standby prepares the spawn
                // list, and Over ends the wave and starts the next one at once.
                if (_waveStatus == GameInstanceWaveStatus.Start)
                {
                    if(_curAddTimeCount == _addTimeCount)
                    {
                        // An index past the table wraps to loopIndex, e.g. a table of 5 with
                        // loopIndex 2 plays 0 to 4, then 2, 3 and 4 again. Each branch checks the
                        // index against its own table.
                        if (_waveIndex >= _instanceConfig.waveConfig.list.Count)
                        {
                            _waveIndex = _instanceConfig.waveConfig.loopIndex;
                        }
                        _curWaveConfig = _instanceConfig.waveConfig.list[_waveIndex];
                    }
                    else if(_curAddTimeCount == 1)
                    {
                        if (_waveIndex >= _instanceConfig.lastWaveConfig.list.Count)
                        {
                            _waveIndex = _instanceConfig.lastWaveConfig.loopIndex;
                        }
                        _curWaveConfig = _instanceConfig.lastWaveConfig.list[_waveIndex];
                    }
                    else
                    {
                        if (_waveIndex >= _instanceConfig.lastWaveConfig1.list.Count)
                        {
                            _waveIndex = _instanceConfig.lastWaveConfig1.loopIndex;
                        }
                        _curWaveConfig = _instanceConfig.lastWaveConfig1.list[_waveIndex];
                    }
                    
                    _interval = _curWaveConfig.interval;
                    _curInterval = 0;
                }
                else if (_waveStatus == GameInstanceWaveStatus.Standby)
                {
                    _waveCountList = ListConvert.copy<GameInstanceWaveCountsConfig>(_curWaveConfig.counts);
                    // Only type-1 entries count toward the total a combo needs; a null or empty
                    // result gives 0.
                    List<GameInstanceWaveCountsConfig> sList = _waveCountList.FindAll(delegate (GameInstanceWaveCountsConfig x)
                    {
                        return x.type == 1;
                    });
                    if (sList != null && sList.Count != 0)
                    {
                        _waveSheepCount = sList.Count;
                    }
                    else
                    {
                        _waveSheepCount = 0;
                    }
                    _curWaveSheepCount = 0;
                    _curCountInterval = 0;
                }
                else if(_waveStatus == GameInstanceWaveStatus.Over)
                {
                    Debug.Log("连击次数 : " + _comboCount);
                    // The combo count resets unless the wave was completed: a missed sheep, a bomb
                    // or a last cut short of the total breaks it.
                    if (!_isComboing)
                    {
                        _comboCount = 0;
                        updateComboStatus(false);
                    }
                    Debug.Log("连击次数 : " + _comboCount);
                    // Setting Start inside the setter chains directly, so Over is never the stored
                    // value once this setter returns.
                    this._waveIndex++;
                    waveStatus = GameInstanceWaveStatus.Start;
                }
            }
        }
        //通用update方法
        private void updateCreatSheepStatus(float dt)
        {
            // Waves run only while the rule is Standby. In End, Prepare and Over, spawning stops,
            // but nodes already in flight keep moving through the other updates.
            if (ruleStatus != GameInstanceStatus.Standby)
            {
                return;
            }
            if (waveStatus == GameInstanceWaveStatus.Start)
            {
                _curInterval += dt;
                if (_curInterval >= _interval)
                {
                    _curInterval = 0;
                    waveStatus = GameInstanceWaveStatus.Standby;
                }
            }
            else if (waveStatus == GameInstanceWaveStatus.Standby)
            {
                _curCountInterval += dt;

                // Every entry whose interval has passed spawns this frame, e.g. with entries at
                // 0.5, 1.0 and 1.0, one spawns first and then two together once 1.0 is passed. i--
                // revisits the entry that shifted into the removed slot.
                int count = _waveCountList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameInstanceWaveCountsConfig temp = ListConvert.objectValue<GameInstanceWaveCountsConfig>(_waveCountList, i);
                    if(temp != null && _curCountInterval >= temp.interval)
                    {
                        _waveCountList.Remove(temp);
                        i--;
                        creatSheep(temp);
                    }
                }

                int count1 = _waveCountList.Count;
                // The wave is over only when nothing is left to spawn and no uncut node of this
                // wave is still in _dropList; cut nodes and nodes from other waves do not hold it
                // open.
                if (count1 == 0)
                {
                    // Copied into a local so the predicate compares against the current wave
                    // index.
                    int waveIndex = _waveIndex;
                    List<GameInstance3SheepNode> tempList = _dropList.FindAll(delegate (GameInstance3SheepNode x)
                    {
                        return x.waveIndex == waveIndex && !x.isCut;
                    });
                    if (tempList == null || tempList.Count == 0)
                    {
                        waveStatus = GameInstanceWaveStatus.Over;
                    }
                }
            }
        }

        void creatSheep(GameInstanceWaveCountsConfig config)
        {
            GameInstance3SheepNode instanceNode = null;
            // A recycled node is reused without being re-added, since it never left moveNode; only
            // a new node is added as a child.
            if (_standbyList.Count == 0)
            {
                instanceNode = GameInstance3SheepNode.CreateInstance();
                adapterNode.moveNode.AddChild(instanceNode);
            }
            else
            {
                instanceNode = ListConvert.objectValue<GameInstance3SheepNode>(_standbyList, 0);
                _standbyList.Remove(instanceNode);
            }
            _dropList.Add(instanceNode);
            // start must run before startUpdatePos, which builds the launch speed from the time
            // set here.
            instanceNode.start(config.time, config.dropRate, config.type, _waveIndex);

            // The area's x and y are fractions of moveNode's width that give the spawn band, e.g.
            // 0.2 and 0.6 on a width of 1000 give startX 200, endX 600 and a band 400 wide. Nodes
            // spawn along the bottom edge.
            GameInstanceAreaConfig areaConfig = DictionaryConvert.objectValue<string, GameInstanceAreaConfig>(DataHandler<GameInstanceDataHandler>.Instance.instanceConfig.areaConfig, config.area, null);

            float startX = areaConfig.x * adapterNode.moveNode.actualWidth;
            float endX = areaConfig.y * adapterNode.moveNode.actualWidth;
            float maxWidth = endX - startX;
            int intWidth = (int)maxWidth;
            float x = IntConvert.toCCRandomIndex(intWidth) + startX; 
            float y =adapterNode.moveNode.actualHeight;
            instanceNode.xy = new Vector2(x, y);

            // The target is the spawn point mirrored about the band's centre at the same height:
            // with a centre of 400, a start at 300 aims at 500 and a start at 450 aims at 350, so
            // every arc crosses the band.
            float randomPointX = (maxWidth / 2f) + startX;
            float subX = 0;
            if(x > randomPointX)
            {
                subX = x - randomPointX;
                x = randomPointX - subX;
            }
            else
            {
                subX = randomPointX - x;
                x = randomPointX + subX;
            }
            
            Vector2 point = new Vector2(x, y);
            // TempNode only supplies a transform at the target point, because startUpdatePos reads
            // pointB as a world position.
            TempNode tempNode = TempNode.CreateInstance();
            adapterNode.moveNode.AddChild(tempNode);
            tempNode.xy = point;
            instanceNode.pointB = tempNode.displayObject.gameObject.transform;
            instanceNode.startUpdatePos();
            // The launch speed is worked out, so the marker is released.
            tempNode.Dispose();
        }

        void updateComboStatus(bool isCombo)
        {
            // Only true plays comboAni.
            if (isCombo)
            {
                adapterNode.comboAni.Play();
            }
        }
        bool isGameEnd
        {
            // The clock stops in End, Prepare and Over, so the start animation does not use up
            // time.
            get { return ruleStatus == GameInstanceStatus.End || ruleStatus == GameInstanceStatus.Prepare || ruleStatus == GameInstanceStatus.Over; }
        }
        GameInstanceStatus ruleStatus
        {
            get { return _ruleStatus; }
            set
            {
                // Setting the same value is ignored, so each phase's actions run once per change.
                if (_ruleStatus == value)
                {
                    return;
                }
                _ruleStatus = value;
                if (_ruleStatus == GameInstanceStatus.Prepare)
                {
                    // The start animation plays once, and when it completes the rule moves to
                    // Standby, where swiping and waves begin.
                    adapterNode.startAni.Play(1, 0, () => { ruleStatus = GameInstanceStatus.Standby; });
                    trailParticleObject.SetActive(false);
                    swipeGesture.Enable(false);
                    adapterNode.timeOutLabel2.visible = false;
                }
                else if (_ruleStatus == GameInstanceStatus.Start)
                {
                    trailParticleObject.SetActive(false);
                    swipeGesture.Enable(false);
                }
                else if (_ruleStatus == GameInstanceStatus.Standby)
                {
                    
                    swipeGesture.Enable(true);
                    // Each Standby, including one after extra time, restarts from wave 0 of the
                    // table chosen by _curAddTimeCount.
                    _waveIndex = 0;
                    waveStatus = GameInstanceWaveStatus.Start;
                }
                else if (_ruleStatus == GameInstanceStatus.End)
                {
                    swipeGesture.Enable(false);
                    trailParticleObject.SetActive(false);
                    // _canEnd is set only after the timeout animation finishes; checkGameOver
                    // waits for it, also after extra time.
                    _canEnd = false;
                    adapterNode.timeOutAni.Play(1, 0, () => { _canEnd = true; });
                }
                else if (_ruleStatus == GameInstanceStatus.Over)
                {
                    // With offers left, the count drops first, so addTimeEvent sees 1 on the first
                    // offer and 0 on the second. At 0 the reward window shows instead.
                    if(this._curAddTimeCount == 0)
                    {
                        this.gameOver();
                    }
                    else
                    {
                        this._curAddTimeCount--;
                        this.addTimeEvent();
                    }
                }
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Runs at creation, before start. Resetting the offer count here makes the first round
            // use waveConfig.
            if (Common.IsChineseLanguage())
            {
                adapterNode.comboNode.status.selectedPage = "cn";
            }
            else
            {
                adapterNode.comboNode.status.selectedPage = "en";
            }
            this._curAddTimeCount = this._addTimeCount;
        }

        public void start()
        {
            // Must run before ruleTouchEvent, because the rule phases use swipeGesture and the
            // lists. updatedt is registered here and runs each frame until Dispose.
            this._instanceConfig = DataHandler<GameInstanceDataHandler>.Instance.instanceConfig;
            this.swipeGesture = new SwipeGesture(adapterNode.moveNode);
            this.swipeGesture.onBegin.Add(onBegin);
            this.swipeGesture.onMove.Add(onMove);
            this.swipeGesture.onEnd.Add(onEnd);
            this._endTime = this._instanceConfig.gameTime;
            this._curEndTime = this._endTime;
            this.reloadCountView();
            this.reloadTimeBarView();
            _dropList = new List<GameInstance3SheepNode>();
            _standbyList = new List<GameInstance3SheepNode>();
            Timers.inst.AddUpdate(updatedt);

        }

        void gameOver()
        {
            this.windows.educationNode.visible = true;
            // When the reward window leaves the stage, the owning window is closed unless this
            // node or that window has already been disposed.
            GameInstanceRewardWindow w = new GameInstanceRewardWindow(this.score);
            SingletonData<PopupManager>.Instance.ShowWindow(w);
            w.addRemovedFromStageEvent(delegate () 
            {
                if (this.isDisposed)
                {
                    return;
                }
                if(this.windows != null && !this.windows.isDisposed)
                {
                    this.windows.CloseBtnEvent();
                }
            });
        }

        void addTimeEvent()
        {
            // The first offer (count 1 after the decrement) uses addTime, and the second uses
            // addTime1.
            if (this._curAddTimeCount == 1)
            {
                this._endTime = DataHandler<GameInstanceDataHandler>.Instance.instanceConfig.addTime;
            }
            else 
            {
                this._endTime = DataHandler<GameInstanceDataHandler>.Instance.instanceConfig.addTime1;
            }
            
            // Accepting restores the clock to the new length and replays Prepare; declining shows
            // the reward window.
            GameInstanceAddTimeWindow w = new GameInstanceAddTimeWindow(this._endTime, delegate ()
            {
                this._curEndTime = this._endTime;
                ruleStatus = GameInstanceStatus.Prepare;
            }, ()=> 
            {
                this.gameOver();
            }
            );
            SingletonData<PopupManager>.Instance.ShowWindow(w);
        }
        public void ruleTouchEvent()
        {
            this.ruleStatus = GameInstanceStatus.Prepare;
        }

        public override void Dispose()
        {
            // Removes the per-frame update first, so updatedt cannot run on a disposed node.
            Timers.inst.Remove(this.updatedt);
            this.swipeGesture.onBegin.Remove(onBegin);
            this.swipeGesture.onMove.Remove(onMove);
            this.swipeGesture.onEnd.Remove(onEnd);
            this.swipeGesture = null;
            base.Dispose();
        }

        void reloadCountView()
        {
            adapterNode.scoreNode.countLabel.text = string.Format("{0}", score);
        }

        void reloadTimeBarView()
        {
            // Ceil shows a whole number that reaches 0 only at the very end, e.g. 4.2 shows 5. The
            // bar label shows one decimal, e.g. 12.34 becomes 12.3, followed by the localized
            // seconds unit.
            adapterNode.timeOutLabel1.text = string.Format("{0}", (int)Mathf.Ceil(this._curEndTime));
            adapterNode.timeNode.timeLabel.text = this._curEndTime.ToString("#0.0") + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
        }


        void updatedt(object param = null)
        {
            // Order matters: the clock updates first so End can be set in the same frame, nodes
            // are recycled before new ones spawn and before movement, and the end check runs last
            // on the updated list.
            float dt = Time.deltaTime;
            this.updateTime(dt);
            this.ruleUpdateStatus(dt);
            this.updateSheepStatus(dt);
            this.updateCreatSheepStatus(dt);
            this.updateLocusStatus(dt);
            this.checkGameOver(dt);
        }

        void checkGameOver(float dt)
        {
            if (this.ruleStatus != GameInstanceStatus.End)
            {
                return;
            }
            // The round ends only once the clock is at 0, every node in flight has been recycled,
            // and the timeout animation has finished.
            if(this._curEndTime <= 0 && this._dropList.Count == 0 && this._canEnd)
            {
                this.ruleStatus = GameInstanceStatus.Over;
            }
        }

        void updateTime(float dt)
        {
            // Before ruleTouchEvent moves the rule on, or whenever it is None, the clock does not
            // run.
            if(ruleStatus == GameInstanceStatus.None)
            {
                return;
            }
            if (!isGameEnd)
            {
                this._curEndTime -= dt;
                this._curEndTime = Mathf.Max(0, this._curEndTime);
                // The large countdown label shows only in the last five seconds.
                if (this._curEndTime <= 5)
                {
                    adapterNode.timeOutLabel1.visible = true;
                    adapterNode.timeOutLabel1.text = string.Format("{0}", (int)Mathf.Ceil(this._curEndTime));
                }
                else
                {
                    adapterNode.timeOutLabel1.visible = false;
                }
                reloadTimeBarView();
                if (this._curEndTime <= 0)
                {
                    this.ruleStatus = GameInstanceStatus.End;
                }
            }
        }

        void ruleUpdateStatus(float dt)
        {
        }

        void onBegin(EventContext eventContext)
        {
            // Errors from the hit test are caught and dropped, so the trail still switches on.
            this.swiping = true;
            try
            {
                updateSwipeBox(eventContext);
            }
            catch
            {

            }
            this.trailParticleObject.SetActive(true);
        }

        void onMove(EventContext eventContext)
        {
            //开始用整体区域做识别
            try
            {
           
                updateSwipeBox(eventContext);
                InputEvent inputEvent = eventContext.inputEvent;
                // The touch point is converted relative to moveNode, so the touch and trail
                // objects follow the finger.
                Vector2 pos = FairyGUI.FairyGUIConvert.convertScreenToWorldSpace(adapterNode.moveNode, new Vector2(inputEvent.x, inputEvent.y));
                GameObjectSetter.setPosition(touchObject, pos);
                GameObjectSetter.setPosition(trailParticleObject, pos);
            }
            catch { }
        }


        void onEnd(EventContext eventContext)
        {
            this.swiping = false;
            this.trailParticleObject.SetActive(false);
            try
            {
                updateSwipeBox(eventContext);
            }
            catch
            {

            }
        }

        void updateSwipeBox(EventContext eventContext)
        {

            Vector2 pos = new Vector2(eventContext.inputEvent.x, eventContext.inputEvent.y);
            // Converted into the gesture host's local space, which is the same space as the nodes'
            // xy, since the nodes are children of moveNode.
            pos = this.swipeGesture.host.GlobalToLocal(pos);
            CircleArea circleArea = new CircleArea();
            circleArea.o = pos;
            circleArea.r = 10;
            CircleArea target = new CircleArea();

            int count = _dropList.Count;
            for (int i = 0; i < count; i++)
            {
                GameInstance3SheepNode instanceNode = ListConvert.objectValue<GameInstance3SheepNode>(_dropList, i);
                if (instanceNode != null)
                {
                    // Each node is treated as a circle at its centre with a radius of half its
                    // width, e.g. a width of 100 gives a radius of 50 and, with the touch radius
                    // of 10, a hit within 60 units.
                    target.o = instanceNode.displayObject.xy + instanceNode.size / 2;
                    target.r = instanceNode.actualWidth / 2;
                    if (Circle(circleArea, target))
                    {
                        triggerCollision(instanceNode);
                    }
                }
            }
        }
        bool Circle(CircleArea circleArea, CircleArea target)
        {
            // Compares squared lengths, so no square root is needed: a distance of 59 hits (3481 <
            // 3600), while 60 does not.
            Vector2 x = circleArea.o - target.o;
            if (x.sqrMagnitude < ((circleArea.r + target.r) * (circleArea.r + target.r)))
                return true;
            return false;
        }
        void triggerCollision(GameInstance3SheepNode node)
        {
            // Cut nodes stay in _dropList until recycled, so the isCut check keeps a node from
            // counting twice when the swipe passes over it again.
            if (!node.isCut)
            {
                node.playCutAni();
                node.isCut = true;
                if(node.type == 1)
                {
                     
                    this._curWaveSheepCount++;
                    // With 3 sheep in a wave, the first two cuts clear the combo flag, and the
                    // third adds one to the combo count and plays the combo animation.
                    if (this._curWaveSheepCount >= this._waveSheepCount)
                    {
                        this._comboCount++;
                        this._isComboing = true;
                        updateComboStatus(true);
                    }
                    else
                    {
                        this._isComboing = false;
                    }
                    Debug.Log("连击次数 : " + this._comboCount);
                    this.score += DataHandler<GameInstanceDataHandler>.Instance.instanceConfig.baseScore * (this._isComboing ? 1 : 1);

                }
                else if (node.type == 2)
                {
                    // A type-2 cut adds propTime2 to the clock.
                    this._curEndTime += DataHandler<GameInstanceDataHandler>.Instance.instanceConfig.propTime2;
                    adapterNode.timeNode.upAni.Play();
                }
                else if (node.type == 3)
                {
                    // A bomb raises the number of sheep still needed for the wave by one and
                    // breaks the combo.
                    this._curWaveSheepCount--;
                    this._isComboing = false;
                    updateComboStatus(false);
                    this._curEndTime += DataHandler<GameInstanceDataHandler>.Instance.instanceConfig.propTime3;
                    adapterNode.timeNode.dropAni.Play();
                }
                this.reloadCountView();
            }
        }

        void updateSheepStatus(float dt)
        {
            if (_dropList.Count == 0)
            {
                return;
            }
            int count = _dropList.Count;
            for (int i = 0; i < count; i++)
            {
                GameInstance3SheepNode instanceNode = ListConvert.objectValue<GameInstance3SheepNode>(_dropList, i);
                if (instanceNode == null)
                {
                    continue;
                }
                bool isDelete = false;
                // Non-sheep nodes leave when their flight time ends or they are cut. A sheep
                // leaves only once it falls 10 units below the bottom edge it spawned on, whether
                // cut or not.
                if(instanceNode.type != 1)
                {
                    isDelete = instanceNode.canDelete();
                }
                else
                {
                    if (instanceNode.displayObject.y >= adapterNode.moveNode.actualHeight + 10)
                    {
                        if (!instanceNode.isCut)
                        {
                            // A missed sheep breaks the combo, as a bomb does.
                            this._isComboing = false;
                            updateComboStatus(false);
                        }
                        isDelete = true;
                    }
                }

                if (isDelete)
                {
                    _dropList.Remove(instanceNode);
                    _standbyList.Add(instanceNode);
                    // The removed node is kept for reuse, not disposed; i-- revisits the entry
                    // that shifted into its slot.
                    i--;
                }
            }
        }

        void updateLocusStatus(float dt)
        {
            // Cut sheep keep moving until they are recycled. This loop does not change _dropList,
            // which a foreach over a List requires.
            foreach (GameInstance3SheepNode instanceNode in _dropList)
            {
                instanceNode.unpdatePos(dt);
            }
        }

        public static GameInstance3MainNode CreateInstance()
        {
            return (GameInstance3MainNode)UIPackage.CreateObject("EducationUI", "GameInstance3MainNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by position.
            bg = (GComponent)(this.GetChildAt(0));
            adapterNode = (GameInstance3AdapterNode)(this.GetChildAt(1));
            closeButton = (GButton)(this.GetChildAt(2));
        }
    }
}
