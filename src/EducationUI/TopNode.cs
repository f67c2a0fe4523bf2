/*
 * Drives the top bar of the education screen: it flies gold-drop labels to the gold counter,
 * reflects whether a level-up is available, and shows the output-boost, speedup, add-gold and
 * game-instance props. Construction binds the child fields, and start must then be called to set
 * mainData, create the drop lists, register the per-frame drop updater and attach click handlers.
 * playDropGoldAni batches gold by NTP time into _dropList. updateShowAni releases one batch every
 * 0.1 seconds to playGoldViewAni, which credits the gold only when the fly-in tween ends. The
 * output, speedup and add-gold props each have a show method that adds or removes a Timers update
 * callback, and eventNode is shown only while speedupPropNode is hidden.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using GameSDK;

namespace EducationUI
{
    /// <summary>
    /// GComponent subclass created from the EducationUI package; its child fields are filled in
    /// ConstructFromXML before awake runs.
    /// </summary>
    public class TopNode : GComponent
    {
        public const string URL = "ui://i5c3g3lslv78tadiy4";
        
        public Controller levelUpStatus;

        public GComponent bgNode;
        public AdPropNode outputPropNode;
        public AdPropNode1 speedupPropNode;
        public AdPropNode2 eventNode;
        public AdGoldBtn addGoldBtn;
        public GTextField goldCountLabel;
        public GTextField levelLabel;
        public LevelExpBarNode expBarNode;

        public LevelUpBtn levelUpBtn;
        public GButton settingBtn;
        
        public GGraph tempXY1;
        public GGraph tempXY2;
        public GGraph tempXY3;
        
        public Transition levelUpAni;
        public Transition eventAni;
        public Transition speedAni;

        /// <summary>
        /// Gates addGoldPropShow: while false, the callback just hides the add-gold button.
        /// </summary>
        private bool addGoldShow;
        /// <summary>
        /// Time gathered since the last drop batch was released; reset to 0 each time one is
        /// played.
        /// </summary>
        private float _currentDelay = 0;
        /// <summary>
        /// Seconds between two released drop batches, so at most ten gold labels start per second.
        /// </summary>
        private float _delay = 0.1f;
        /// <summary>
        /// Counts every gold label played; playGoldViewAni uses it to rotate among the three tempXY
        /// spawn points.
        /// </summary>
        private int _dropGoldIndex;
        /// <summary>
        /// Drop batches waiting to be played, oldest first.
        /// </summary>
        private List<TopDropData> _dropList;
        /// <summary>
        /// Batches already played, kept so playDropGoldAni can reuse their objects.
        /// </summary>
        private List<TopDropData> _endDropList;
        
                
        private EducationData mainData;

        private bool outputShow;
        private bool speedupShow;
        private bool speedupingShow;
        private bool gameInsShow;
        public void AddGoldAdPropShow(bool show)
        {
            // The flag is stored before the timer changes, because addGoldPropShow reads it on
            // every call.
            addGoldShow = show;
            addGoldBtn.visible = show;
            if (show)
            {
                Timers.inst.AddUpdate(addGoldPropShow);
            }
            else
            {
                Timers.inst.Remove(addGoldPropShow);
            }
            
            // Runs once at once so the new state applies without waiting a frame; when hiding,
            // this sets the button invisible.
            addGoldPropShow();
        }

        /// <summary>
        /// Runs every frame while the add-gold button is shown. Once remainStayDelay goes
        /// negative, it schedules one timer for two seconds later and stops running, so that timer
        /// is not restarted each frame.
        /// </summary>
        private void addGoldPropShow(object param = null)
        {
            if (addGoldShow)
            {
                var delay = mainData.speedupUIData.remainStayDelay;
                if (delay < 0)
                {
                    // Repeat count 1: addGoldLeaveAni runs a single time, two seconds after the
                    // stay delay ran out.
                    Timers.inst.Add(2, 1, addGoldLeaveAni);
                    Timers.inst.Remove(addGoldPropShow);
                }
            }
            else
            {
                addGoldBtn.visible = false;
            }
        }
        
        private void addGoldLeaveAni(object param = null)
        {
            mainData.speedupUIData.setAdPropOverStatus();
        }
        
        public override void ConstructFromResource()
        {
            // FairyGUI builds the children during base construction, so awake can use
            // speedupPropNode.
            base.ConstructFromResource();
            awake();
        }
        
        public override void Dispose()
        {
            // Timers and event subscriptions are removed before base disposal tears down the
            // children they touch.
            onGObjectDestroy();
            base.Dispose();
        }
        
        private void awake()
        {
            speedupPropNode.status.selectedIndex = 0;
            // Paired with the unsubscribe in onGObjectDestroy; the handler refreshes the output
            // prop after each rewarded-video request.
            SingletonData<AdsManager>.Instance.requestAdResultEvent += requestRewardAdResult;
        }

        public void start(EducationData mainData)
        {
            this.mainData = mainData;
            
            // The lists are created here, not at construction, so start must run before
            // playDropGoldAni or updateShowAni is used.
            _dropList = new List<TopDropData>();
            _endDropList = new List<TopDropData>();
            
            Timers.inst.AddUpdate(updateShowAni);
            levelUpStatus.onChanged.Add(levelUpStatusChangedEvent);

            
            outputPropNode.onClick.Add(adBtnEvent);
            speedupPropNode.onClick.Add(speedupBtnEvent);
            addGoldBtn.onClick.Add(addGoldBtnEvent);
            eventNode.onClick.Add(gameInsBtnEvent);

            updateOutputPropNodeView();
            updateSpeedupPropNodeView();

            // The integer duration is divided by 60f, so a 300 duration shows as 5 and a 90
            // duration as 1.5.
            var minuteNunmber = ((int)this.mainData.outputConfig.ad.duration / 60f);
            outputPropNode.titleLabel1.text = string.Format(Common.LocalizedStringForKey("{0}MIN BOOST!", true), minuteNunmber);
            outputPropNode.titleLabel2.text = string.Format(Common.LocalizedStringForKey("X{0} INCOME", true), (int)this.mainData.outputConfig.ad.extra);

            // With ads removed the ad icon is hidden, because adBtnEvent then grants the boost
            // without a video.
            if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
            {
                outputPropNode.iconNode.visible = false;
            }
            else
            {
                outputPropNode.iconNode.visible = true;
            }
        }
        
        private void onGObjectDestroy()
        {
            outputOnGObjectDestroy();
            
            speedupOnGObjectDestroy();
            
            Timers.inst.Remove(addGoldPropShow);
            Timers.inst.Remove(addGoldLeaveAni);
            
            levelUpStatus.onChanged.Remove(levelUpStatusChangedEvent);

            SingletonData<AdsManager>.Instance.requestAdResultEvent -= requestRewardAdResult;
        }

        /// <summary>
        /// Extends the output boost only when the video reports a reward; a skipped or failed video
        /// changes nothing.
        /// </summary>
        private void playAdResult(bool rewarded)
        {
            if (rewarded)
            {
                mainData.outputAddRemainTime(true);
                AdsManager.TrackingAds(mainData.currentEventData.id, "outputprop");
            }
        }
        
        private void adBtnEvent()
        {
            // Clicks do nothing while the output boost is still running.
            if (!mainData.multipleOutputData.isExpired) return;

            if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
            {
                mainData.outputAddRemainTime(true);
            }
            else
            {
                EducationNode.Instance.playRewardedVideoAd(playAdResult);
                ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "ad_outputprop_click", EducationNode.Instance.mainData.currentEventData.id);
            }
        }


        private void requestRewardAdResult(AdsType type, bool result)
        {
            // Only rewarded-video results change whether the output prop can be offered.
            if (type != AdsType.RewardVideo) return;
            
            updateOutputPropNodeView();
        }
        
        
        private void updateShowAni(object param = null)
        {
            // Nothing is timed while the queue is empty, so the delay starts from zero for the
            // next burst.
            if(_dropList.Count == 0) return;

            _currentDelay += Time.deltaTime;
            
            if (_currentDelay >= _delay)
            {
                _currentDelay = 0;

                // Batches are released in the order they were queued.
                var node = _dropList[0];

                playGoldViewAni(node.gold);
                
                _dropList.Remove(node);
                // The played batch is kept for reuse instead of being dropped.
                _endDropList.Add(node);
            }
        }
        
        private void playGoldViewAni(double gold)
        {                       
            // Incremented first, so the first label uses index 1 % 3 + 1 = 2 (tempXY2), then
            // tempXY3, then tempXY1, and so on in a cycle.
            _dropGoldIndex ++;
            
            // Label nodes come from a pool on mainNode and go back to it when the move tween
            // completes.
            var node = mainData.mainNode.popGoldDropNode();
            AddChild(node);

            var index = _dropGoldIndex % 3 + 1;
            var pointXY = GetChild($"tempXY{index}");
            
            node.xy = pointXY.xy;
            node.alpha = 0;
            node.countLabel.text = "+" + gold.toMPString();
            // Target is the centre of the gold counter: its position plus half its size.
            var targetXY = goldCountLabel.xy + goldCountLabel.size * 0.5f;

            // Fade in 0.2 s, hold 0.1 s, fade out 0.2 s: 0.5 s in all, the same as the move, so
            // the label is invisible when it lands.
            var sequence = node.CreateSequence();
            sequence.Append(node.DoTweenFade(1, 0.2f));
            sequence.AppendInterval(0.1f);
            sequence.Append(node.DoTweenFade(0, 0.2f));
            
            var sequenceMove = node.CreateSequence();
            sequenceMove.Append(node.DoTweenMove(targetXY, 0.5f));
            // The UI gold total rises only on arrival, so the counter changes as each label
            // reaches it.
            sequenceMove.OnComplete(() =>
            {
                node.RemoveFromParent();
                mainData.mainNode.pushGoldDropNode(node);
                
                mainData.addUIGold(gold);
            });
        }

        public void playDropGoldAni(double gold)
        {
            // Drops sharing the same NTP time value are merged into one batch, so many drops in
            // that time show as one label.
            var time = NTPManger.Instance.time;
            var node = _dropList.Find((TopDropData obj) =>
            {
                if (time == obj.time)
                {
                    return true;
                }

                return false;
            });
            
            // No pending batch for this time and nothing to reuse, so a new batch object is made.
            if (node == null && _endDropList.Count == 0)
            {
                node = new TopDropData();
                node.gold = gold;
                node.time = time;
                _dropList.Add(node);
            }
            else if(node == null)
            {
                // Reuses the oldest played batch object, overwriting both its gold and its time.
                node = _endDropList[0];
                _endDropList.Remove(node);
                node.gold = gold;
                node.time = time;
                _dropList.Add(node);
            }
            else
            {
                // Adds to the pending batch; e.g. drops of 10 and 15 at the same time show as one
                // +25 label.
                node.gold += gold;
            }
        }
        
        /// <summary>
        /// Level Up  Ani
        /// </summary>

        public void playLevelUpAni(bool canLevelUp)
        {
            // Index 1 marks that a level-up is available; levelUpStatusChangedEvent reacts to the
            // change.
            levelUpStatus.selectedIndex = canLevelUp ? 1 : 0;
        }

        private void levelUpStatusChangedEvent()
        {
            if (levelUpStatus.selectedIndex == 1)
            {
                // The level-up transition plays only when the controller changes to index 1;
                // changing to 0 leaves it as it is.
                levelUpAni.Play ();
            }
        }
        
        /// <summary>
        /// Speedup PropNode
        /// </summary>
        
        private void speedupBtnEvent()
        {
            // Ignored while a speedup is still running.
            if (!mainData.multipleSpeedupData.isExpired) return;
            
            ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "speedup_show_click", EducationNode.Instance.mainData.currentEventData.id);

            // Stops the per-frame refresh of the offer bar before the speedup window opens.
            Timers.inst.Remove(speedupPropShow);
            
            SpeedupWindow speedupWindow = new SpeedupWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(speedupWindow);
        }
        
        private void addGoldBtnEvent()
        {
            // The button is hidden as soon as it is clicked, before the window opens.
            addGoldBtn.visible = false;
            
            AddGoldWindow addGoldWindow = new AddGoldWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(addGoldWindow);
        }
        
        private void gameInsBtnEvent()
        {
            ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "gameins_show_click", EducationNode.Instance.mainData.currentEventData.id);
            
            GameInstance3Window gameInstanceWindow = new GameInstance3Window();
            SingletonData<PopupManager>.Instance.ShowWindow(gameInstanceWindow);
            
            
            // Clicking the event node also ends the current ad-prop stay, as addGoldLeaveAni does.
            mainData.speedupUIData.setAdPropOverStatus();
        }
        #region output ad prop
        
        void outputOnGObjectDestroy()
        {
            Timers.inst.Remove(outputAdPropShow);
        }
        
        private void updateOutputPropNodeView()
        {
            // Shown if the boost can be granted without a video, a rewarded video is loaded, or a
            // boost is already running.
            outputPropNode.visible = DataHandler<ShopDataHandler>.Instance.adsRemoved ||
                                    SingletonData<AdsManager>.Instance.HasRewardedVideoAd ||
                                    !mainData.multipleOutputData.isExpired;
        }
        
        public void outputShowView(bool show)
        {
            outputShow = show;
            if (show)
            {
                Timers.inst.AddUpdate(outputAdPropShow);
                // Status 1 is the timer view that outputAdPropShow fills every frame; status 0 is
                // used while no boost is shown.
                outputPropNode.status.selectedIndex = 1;
            }
            else
            {
                Timers.inst.Remove(outputAdPropShow);
                outputPropNode.status.selectedIndex = 0;
            }
            
            outputAdPropShow();
            
            updateOutputPropNodeView();
        }

        private void outputAdPropShow(object param = null)
        {
            if (outputShow)
            {
                // Remaining boost time is cut to whole seconds and shown as a minute clock.
                var str = DateTimeFormatter.ClockMinute.GetFormatString((int)EducationNode.Instance.mainData.multipleOutputData.remainTime);

                outputPropNode.timeLabel.text = str;
                
                // Refreshes the node's batching after the label text changes each frame.
                outputPropNode.InvalidateBatchingState();
            }
            else
            {
                outputPropNode.status.selectedIndex = 0;
            }
        }
        #endregion
        
        #region SpeedUp Prop
        
        void speedupOnGObjectDestroy()
        {
            Timers.inst.Remove(speedupPropShow);
            Timers.inst.Remove(speedupingAdPropShow);
            Timers.inst.Remove(gameinsUpdateTime);
            // Also removes the drop updater that start registered.
            Timers.inst.Remove(updateShowAni);
        }

        private void updateSpeedupPropNodeView()
        {
            // The speedup node shows by default only while a speedup is running.
            speedupPropNode.visible = !mainData.multipleSpeedupData.isExpired;
        }
        
        public void updateGameInsView()
        {
            // An event id below 1 hides the event node outright, whatever the speedup state.
            if (mainData.currentEventData.id < 1)
            {
                eventNode.visible = false;
                return;
            }
            
            // The event node and the speedup node take turns: it shows only while the speedup node
            // is hidden.
            eventNode.visible = !speedupPropNode.visible;
            
            // Status 0 while plays remain; status 1 once gameInsCount is 0.
            eventNode.status.selectedIndex = mainData.gameInsCount > 0 ? 0 : 1;

            if (mainData.gameInsCount == 0)
            {
                eventNode.touchable = false;
                
                // The timer is removed before it is re-added, so repeated calls leave one
                // repeating callback; repeat -1 runs it every second until removed.
                Timers.inst.Remove(gameinsUpdateTime);
                Timers.inst.Add(1, -1, gameinsUpdateTime);
                // Fills the countdown label at once instead of after the first one-second tick.
                gameinsUpdateTime();
                
                eventAni.Stop();
            }
            else
            {
                eventNode.touchable = true;
                
                Timers.inst.Remove(gameinsUpdateTime);
                
                eventAni.Play();
            }
        }
        
        void gameinsUpdateTime(object param = null)
        {
            // Shows the time left until gameInsUpdataTime, measured against the NTP clock, as an
            // hour clock.
            var str = DateTimeFormatter.ClockHour.GetFormatString(mainData.gameInsUpdataTime - NTPManger.Instance.time);
            eventNode.timeLabel2.text = str;
        }
        
        public void speedupShowView(bool show)
        {
            // Ignored while a speedup is running; speedupingShowView drives the node then.
            if (!mainData.multipleSpeedupData.isExpired) return;
            
            speedupShow = show;
            if (show)
            {
                Timers.inst.AddUpdate(speedupPropShow);
                // Status 0 is the offer view whose bar speedupPropShow updates every frame.
                speedupPropNode.status.selectedIndex = 0;
                
                ChannelManager.Instance.TrackingShowButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "speedup_show", EducationNode.Instance.mainData.currentEventData.id);
                
                speedAni.Play();
            }
            else
            {
                Timers.inst.Remove(speedupPropShow);
                
                speedAni.Stop();
            }
            
            // Refreshes the event node, which depends on whether the speedup node is visible.
            updateGameInsView();
            
            speedupPropShow();
        }

        private void speedupPropShow(object param = null)
        {
            if (speedupShow)
            {
                // The bar follows how much of the offer's stay time is left.
                speedupPropNode.barNode.value = mainData.speedupUIData.stayDelayValue;
                speedupPropNode.visible = true;
                
                updateGameInsView();
            }
            else
            {
                speedupPropNode.visible = false;
                updateGameInsView();
            }
        }
        
        public void speedupingShowView(bool show)
        {
            // Sets the default visibility from the speedup's expiry, which the show branch below
            // may override.
            updateSpeedupPropNodeView();
            speedupingShow = show;
            
            speedAni.Stop();
            
            if (show)
            {
                speedupPropNode.visible = true;
                
                Timers.inst.AddUpdate(speedupingAdPropShow);
                // Stops the offer-bar updater so that only speedupingAdPropShow drives the node
                // while the speedup runs.
                Timers.inst.Remove(speedupPropShow);
                
                // Status 1 is the running-speedup view with the remaining time.
                speedupPropNode.status.selectedIndex = 1;
            }
            else
            {
                speedupPropNode.visible = false;
                
                Timers.inst.Remove(speedupingAdPropShow);
            }
            
            updateGameInsView();
            
            speedupingAdPropShow();
        }

        private void speedupingAdPropShow(object param = null)
        {
            if (speedupingShow)
            {
                var str = DateTimeFormatter.ClockMinute.GetFormatString((int)EducationNode.Instance.mainData.multipleSpeedupData.remainTime);
                
                // A running speedup shows a full bar; only the time label counts down.
                speedupPropNode.barNode.value = 100;
                speedupPropNode.timeLabel.text = str;
                speedupPropNode.visible = true;
                updateGameInsView();
            }
            else
            {
                speedupPropNode.visible = false;
                updateGameInsView();
            }    
        }
        #endregion
        
        /// <summary>
        /// Builds a new TopNode from the EducationUI package.
        /// </summary>
        public static TopNode CreateInstance()
        {
            return (TopNode)UIPackage.CreateObject("EducationUI", "TopNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by index in the package layout; reordering children there breaks
            // these casts.
            levelUpStatus = GetControllerAt(0);
            bgNode = (GComponent)GetChildAt(0);
            outputPropNode = (AdPropNode)GetChildAt(1);
            speedupPropNode = (AdPropNode1)GetChildAt(2);
            eventNode = (AdPropNode2)GetChildAt(3);
            addGoldBtn = (AdGoldBtn)GetChildAt(4);
            goldCountLabel = (GTextField)GetChildAt(6);
            levelLabel = (GTextField)GetChildAt(8);
            expBarNode = (LevelExpBarNode)GetChildAt(10);
            levelUpBtn = (LevelUpBtn)GetChildAt(11);
            settingBtn = (GButton)GetChildAt(12);
            tempXY1 = (GGraph)GetChildAt(13);
            tempXY2 = (GGraph)GetChildAt(14);
            tempXY3 = (GGraph)GetChildAt(15);
            levelUpAni = GetTransitionAt(0);
            eventAni = GetTransitionAt(1);
            speedAni = GetTransitionAt(2);
        }
    }
    
    /// <summary>
    /// One queued gold-drop batch: the summed gold and the NTP time it was grouped under.
    /// </summary>
    public class TopDropData
    {
        public double gold;
        public int time;
    }
}
