/*
 * A FairyGUI component that holds nine sheep variants and shows the one its status controller
 * selects, reaching it by child name through sheepNpde and the clip accessors. ConstructFromXML
 * binds the controller and children. ConstructFromResource then selects the page named after the
 * current scene and collects that variant's cut, grow and hold clips into _clipList. playNowAni
 * uses that list to stop every clip but the one being played. Each play method sets the variant's
 * own status page, restarts one clip and returns a delay for the caller, and onStatusChanged moves
 * the list and end handlers when the variant changes.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    /// <summary>
    /// 羊毛基础节点
    /// </summary>
    public class FishNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsof13tadiy0";
        /// <summary>
        /// Delays returned by the play methods: playHoldAni returns SheepStayDelay (31/30, about
        /// 1.033), playGrowHoldAni returns SheepGrowStayDelay (1.7) and playCutAni returns
        /// SheepCutDelay, while playGrowAni returns its own literal 0.6.
        /// </summary>
        public static float SheepStayDelay = 31f / 30f;
        public static float SheepGrowDelay = 3.0333333f;
        public static float SheepGrowStayDelay = 17f / 10f;
        public static float SheepCutDelay = 31f / 30f;
        // 是否生成提示用的羊节点
        public bool createTipsSa = false;


        /// <summary>
        /// Holds the cut, grow and hold clips of the variant that was selected when the list was
        /// last rebuilt. dropAni stays out of it, so playNowAni never stops a drop overlay.
        /// </summary>
        public List<GMovieClip> _clipList;
        public Controller status;
        public SheepNode0 sheepNode1;
        public SheepNode1 sheepNode2;
        public SheepNode3 sheepNode3;
        public SheepNode4 sheepNode4;
        public SheepNode5 sheepNode5;
        public SheepNode2 sheepNode6;
        public SheepNode6 sheepNode7;
        public SheepNode7 sheepNode8;
        public SheepNode8 sheepNode9;
        /// <summary>
        /// Resolves by child name from the controller index, e.g. selectedIndex 2 gives
        /// "sheepNode3", so the page order must match the child names; the child is looked up anew
        /// on each read.
        /// </summary>
        public GComponent sheepNpde { get { return GetChild(string.Format("sheepNode{0}", status.selectedIndex + 1)).asCom; } }
        public Controller sheepController { get { return sheepNpde.GetController("status"); } }
        /// <summary>
        /// Each clip accessor goes through sheepNpde, so it returns the clip of whichever variant
        /// is selected at the moment of the call, not the one held in _clipList.
        /// </summary>
        public GMovieClip cutAni { get { return (GMovieClip)sheepNpde.GetChild("cutAni"); } }
        public GMovieClip growAni1 { get { return (GMovieClip)sheepNpde.GetChild("growAni1"); } }
        public GMovieClip growAni2 { get { return (GMovieClip)sheepNpde.GetChild("growAni2"); } }
        public GMovieClip holdAni { get { return (GMovieClip)sheepNpde.GetChild("holdAni"); } }
        public GMovieClip dropAni { get { return (GMovieClip)sheepNpde.GetChild("dropAni"); } }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            _clipList = new List<GMovieClip>();
            // Runs after base construction has bound status in ConstructFromXML. The page name
            // must match the current scene name, so the right variant is selected before its clips
            // are collected.
            status.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            _clipList.Add(cutAni);
            _clipList.Add(growAni1);
            _clipList.Add(growAni2);
            _clipList.Add(holdAni);

            // When dropAni ends it is only hidden, while the end of growAni2 falls back to the
            // hold loop, so a single grow returns to idle on its own. The onChanged handler is
            // added only after _clipList is filled, because onStatusChanged reads _clipList[0] and
            // a change made by the scene selection above cannot reach it.
            dropAni.onPlayEnd.Add(onDropPlayEndEvent);
            growAni2.onPlayEnd.Add(onGrowPlayEndEvent);
            // A variant picked later (GameInstance2SheepNode.start) takes over the clips.
            status.onChanged.Add(onStatusChanged);


        }

        /// <summary>
        /// Removes the two handlers, then releases the node and its children.
        /// </summary>
        public override void Dispose()
        {
            // Unhooks from the clips of the variant selected now, which onStatusChanged keeps as
            // the ones carrying the handlers.
            dropAni.onPlayEnd.Remove(onDropPlayEndEvent);
            growAni2.onPlayEnd.Remove(onGrowPlayEndEvent);
            base.Dispose();
        }

        public static FishNode CreateInstance(FishUIData uiData,bool createTipsSa = false)
        {
            // UIPackage.CreateObject builds the node through ConstructFromXML and
            // ConstructFromResource, so status and _clipList are ready before the flag and the
            // data are applied.
            var c = (FishNode)UIPackage.CreateObject("EducationUI", "FishNode");
            c.createTipsSa = createTipsSa;
            c.createExtraParts();
            c.updateByUIData(uiData);
            return c;
        }

        void createExtraParts()
        {
            
        }

        public void updateByUIData(FishUIData uiData)
        {
            // An update restarts the node in its looping hold clip.
            this.playHoldAni();
        }

        public float playCutAni()
        {
            this.sheepController.selectedPage = "cut";
            this.playNowAni(this.cutAni);
            // SetPlaySettings takes start frame 0, end -1 for the last frame, times 1 and endAt
            // -1, so the cut plays once and stops.
            this.cutAni.SetPlaySettings(0, -1, 1, -1);
            return SheepCutDelay;
        }

        public float playGrowAni()
        {
            this.sheepController.selectedPage = "grow";
            // growAni2 plays once. Its end event runs onGrowPlayEndEvent, which switches back to
            // hold, and 0.6 is handed back as the delay.
            this.playNowAni(this.growAni2);
            this.growAni2.SetPlaySettings(0, -1, 1, -1);
            return 0.6f;
        }

        public float playGrowHoldAni()
        {
            this.sheepController.selectedPage = "growHold";
            this.playNowAni(this.growAni1);
            // times 0 makes the grow-hold clip loop until another play method stops it through
            // playNowAni.
            this.growAni1.SetPlaySettings(0, -1, 0, -1);
            return SheepGrowStayDelay;
        }

        public float playHoldAni()
        {
            this.sheepController.selectedPage = "hold";
            this.playNowAni(this.holdAni);
            // The hold clip loops in the same way until another play call replaces it.
            this.holdAni.SetPlaySettings(0, -1, 0, -1);
            return SheepStayDelay;
        }

        public void playDropAni()
        {
            // The drop clip is shown over the current variant and does not go through playNowAni,
            // so the clip already playing keeps running; onDropPlayEndEvent hides it again after
            // its single play.
            this.dropAni.visible = true;
            this.dropAni.SetPlaySettings(0, -1, 1, -1);
        }

        void onDropPlayEndEvent()
        {
            this.dropAni.visible = false;
        }

        void onGrowPlayEndEvent()
        {
            this.playHoldAni();
        }

        /// <summary>
        /// Moves _clipList and the two end handlers from the variant shown before to the one now
        /// selected, so playNowAni stops the clips that show and a grow still returns to hold.
        /// </summary>
        void onStatusChanged()
        {
            // At this point _clipList still holds the previous variant's clips, so the parent of
            // its first entry is the variant being left, while the accessors below already resolve
            // to the new one.
            GComponent oldNode = this._clipList[0].parent;
            ((GMovieClip)oldNode.GetChild("dropAni")).onPlayEnd.Remove(onDropPlayEndEvent);
            ((GMovieClip)oldNode.GetChild("growAni2")).onPlayEnd.Remove(onGrowPlayEndEvent);
            this._clipList = new List<GMovieClip> { cutAni, growAni1, growAni2, holdAni };
            dropAni.onPlayEnd.Add(onDropPlayEndEvent);
            growAni2.onPlayEnd.Add(onGrowPlayEndEvent);
        }

        void playNowAni(GMovieClip ani)
        {
            // The chosen clip restarts from frame 0. Every other listed clip is stopped and
            // rewound, so the next play of any of them starts clean. With an empty list only the
            // chosen clip is touched.
            ani.frame = 0;
            ani.playing = true;
            foreach (GMovieClip item in this._clipList)
            {
                if (item != ani)
                {
                    item.playing = false;
                    item.frame = 0;
                }
            }
        }

        public static FishNode CreateInstance()
        {
            return (FishNode)UIPackage.CreateObject("EducationUI", "FishNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Called from base.ConstructFromResource before the override's body continues. Fields
            // are bound by child position, while sheepNpde reaches the variants by name.
            status = this.GetControllerAt(0);
            sheepNode1 = (SheepNode0)(this.GetChildAt(0));
            sheepNode2 = (SheepNode1)(this.GetChildAt(1));
            sheepNode3 = (SheepNode3)(this.GetChildAt(2));
            sheepNode4 = (SheepNode4)(this.GetChildAt(3));
            sheepNode5 = (SheepNode5)(this.GetChildAt(4));
            sheepNode6 = (SheepNode2)(this.GetChildAt(5));
            sheepNode7 = (SheepNode6)(this.GetChildAt(6));
            sheepNode8 = (SheepNode7)(this.GetChildAt(7));
            sheepNode9 = (SheepNode8)(this.GetChildAt(8));
        }
    }

    
   
}
