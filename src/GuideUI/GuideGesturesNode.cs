/*
 * Shows a guide hand gesture: it loops the hand animation, points it in one of five directions by
 * rotating gesturesNode, and restarts an effect whenever the animation reaches its "doEffectEvent"
 * hook. The direction methods only set the rotation and gesturesType, so PlayAnimation must be
 * called to start the motion. layerNode is never assigned in this class and may be null;
 * PlayStopAni and MoveEffectEvent check it before using its effect.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using GameSDK;

namespace GuideUI
{
    public class GuideGesturesNode : GComponent
    {
        public GesturesType gesturesType;

        public const string URL = "ui://8zd6mgzzqu4x0";
        
        public GuideNodeLayer layerNode;
        public GesturesMainNode gesturesNode;
        
        private bool _hadGestures;
        /// <summary>
        /// Setting this also shows or hides the hand node.
        /// </summary>
        public bool HadGestures
        {
            get { return _hadGestures; }
            set
            {
                _hadGestures = value;
                gesturesNode.visible = _hadGestures;
            }
        }
        
        private bool _hadEffect;
        /// <summary>
        /// Setting this shows or hides the hand's own effect; MoveEffectEvent plays the layer
        /// effect only while it is false.
        /// </summary>
        public bool HadEffect
        {
            get { return _hadEffect; }
            set
            {
                _hadEffect = value;
                gesturesNode.effectNode.visible = _hadEffect;
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();   
        }
        
        private void Awake()
        {
            // Each time the hand transition reaches the labelled point, DoEffectEvent restarts the
            // effect once more.
            gesturesNode.ani.SetHook("doEffectEvent", DoEffectEvent);
        }
        
        private void OnDestroy()
        {

        }

        /// <summary>
        /// Stops the hand and both effects and sets their controllers to the same indices the play
        /// paths use.
        /// </summary>
        public void PlayStopAni()
        {
            gesturesNode.ani.Stop();
            gesturesNode.aniStatus.selectedIndex = 0;

            gesturesNode.effectNode.ani.Stop();
            gesturesNode.effectNode.aniStatus.selectedIndex = 1;
            
            if(layerNode != null)
            {
                layerNode.gestureEffectNode.ani.Stop();
                layerNode.gestureEffectNode.aniStatus.selectedIndex = 1;
            }
        }

        public void PlayAnimation()
        {
            gesturesNode.ani.Stop();
            gesturesNode.aniStatus.selectedIndex = 0;
            
            // A very large play count keeps the hand looping until PlayStopAni stops it.
            gesturesNode.ani.Play(999999);
        }
        
        private void DoEffectEvent()
        {
            // Stop, then reset the controller, then play, so each hook call starts the effect from
            // its beginning.
            gesturesNode.effectNode.ani.Stop();
            gesturesNode.effectNode.aniStatus.selectedIndex = 1;
            
            gesturesNode.effectNode.ani.Play();
        }

        public void MoveEffectEvent()
        {
            // The layer effect is used only when the hand's own effect is off, so the two never
            // play together.
            if(layerNode != null && !HadEffect)
            {
                layerNode.gestureEffectNode.ani.Stop();
                layerNode.gestureEffectNode.aniStatus.selectedIndex = 1;
                
                layerNode.gestureEffectNode.ani.Play();
            }
        }
        
        public void PlayLeftAnimation()
        {
            gesturesType = GesturesType.Left;
            // Rotations are measured from Top at 0: Left -90, LeftOblique -45, Right 90, Down 180.
            gesturesNode.rotation = -90;
        }

        public void PlayLeftObliqueAnimation()
        {
            gesturesType = GesturesType.LeftOblique;
            gesturesNode.rotation = -45;
        }
        
        public void PlayRightAnimation()
        {
            gesturesType = GesturesType.Right;
            gesturesNode.rotation = 90;
        }
        
        public void PlayTopAnimation()
        {
            gesturesType = GesturesType.Top;
            gesturesNode.rotation = 0;
        }
        
        public void PlayDownAnimation()
        {
            gesturesType = GesturesType.Down;
            gesturesNode.rotation = 180;
        }
        
        public static GuideGesturesNode CreateInstance()
        {
            return (GuideGesturesNode)UIPackage.CreateObject("GuideUI", "GuideGesturesNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Only the hand node at child index 1 is bound; layerNode is left to whoever creates
            // this node.
            gesturesNode = (GesturesMainNode)GetChildAt(1);
        }
    }
}
