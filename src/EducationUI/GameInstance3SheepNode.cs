/*
 * One falling object of the swipe game. start resets a reused node for its type, startUpdatePos
 * computes a launch velocity that carries it from its own position to pointB in the given time
 * under gravity g, and unpdatePos integrates that motion each frame. From half the original flight
 * time onward, steps are scaled by dropRate and the flight time is stretched. Cutting plays the
 * cut effects, and for non-sheep types it also hides the sprite and marks the node removable at
 * once.
 */
using FairyGUI;
using UnityEngine;

namespace EducationUI
{
    public class GameInstance3SheepNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsmasntadj4p";

        public bool isCut = false;

        /// <summary>
        /// Flight time to pointB. start sets it and unpdatePos may stretch it, while _oldTime keeps
        /// the unstretched value.
        /// </summary>
        public float time = 2.5f;
        public Transform pointA;
        public Transform pointB;

        public float g = -9.8f;
        Vector3 speed;
        Vector3 gravity;
        private float dTime;
        private bool _canDelete;
        public int type;
        public int waveIndex;
        public float dropRate;
        float _oldTime;
        private bool _biansu;
        public SheepInstanceNode sheepNode;
        public GMovieClip cutAni;
        public UpAniNode upAniNode;
        public DropAniNode dropAniNode;

        public Transition dropAni_1;
        public Transition upAni_1;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
        }

        public void start(float time, float dropRate, int type, int waveIndex)
        {
            this.time = time;
            this.type = type;
            this.waveIndex = waveIndex;
            this._oldTime = this.time;
            this.dropRate = dropRate;
            // Nodes come back from the standby list, so every flag, visibility and transition is
            // reset here.
            isCut = false;
            sheepNode.visible = true;
            cutAni.visible = false;
            upAniNode.visible = false;
            dropAniNode.visible = false;
            upAniNode.playAni.Stop();
            dropAniNode.playAni.Stop();
            upAni_1.Stop();
            dropAni_1.Stop();
            // The type, as text, names the sheepNode status page.
            sheepNode.status.selectedPage = ObjectConvert.toString(type);
            int random = IntConvert.toCCRandomIndex(2);
            if(this.type == 1)
            {
                // A sheep is mirrored at random with no tilt; other types keep a positive scale
                // and tilt 30 degrees one way or the other.
                sheepNode.scaleX = (random == 0 ? Mathf.Abs(sheepNode.scaleX) : -Mathf.Abs(sheepNode.scaleX));
                sheepNode.rotation = 0;
            }
            else
            {
                sheepNode.scaleX = (Mathf.Abs(sheepNode.scaleX));
                sheepNode.rotation = (random == 0 ? -30 : 30);
            }
            
            playHoldAni();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public float playCutAni()
        {
            if (isCut)
            {
                return 0;
            }
            isCut = true;
            // A sheep plays the overlay cut and its own cut clip and returns that clip's delay.
            // Other types hide their sprite, show the matching up or drop effect, return 0 and
            // become removable at once.
            if (type == 1)
            {
                playNowAni(this.cutAni);
                this.cutAni.SetPlaySettings(0, -1, 1, -1);
                return sheepNode.playCutAni();
            }
            else 
            {
                
                this.sheepNode.visible = false;
                playNowAni(this.cutAni);
                this.cutAni.SetPlaySettings(0, -1, 1, -1);
                if (type == 2)
                {
                    this.upAniNode.visible = true;
                    this.upAniNode.playAni.Play();
                }
                else
                {
                    this.dropAniNode.visible = true;
                    this.dropAniNode.playAni.Play();
                }
                this._canDelete = true;
                return 0;
            }
        }

        public float playGrowHoldAni()
        {
            if(type == 1)
            {
                return sheepNode.playGrowHoldAni();
            }
            return 0;
        }

        public float playHoldAni()
        {
            if (type == 1)
            {
                return sheepNode.playHoldAni();
            }
            return 0;
        }

        public void startUpdatePos()
        {
            g = -9.8f;
            this.pointA = this.displayObject.gameObject.transform;
            // Solves Δ = v·T + ½·g·T² for v, so that with gravity integrated in unpdatePos the
            // node reaches pointB after time, e.g. pointB at the same height, time 2.5 and g -9.8
            // give a vertical speed of 12.25. pointB must be set before this call, and pointA is
            // this node's own transform.
            speed = new Vector3((pointB.position.x - pointA.position.x) / time, (pointB.position.y - pointA.position.y) / time - 0.5f*g*time, (pointB.position.z - pointA.position.z) / time);
            this.gravity = Vector3.zero;
            _canDelete = false;
            _biansu = false;
            dTime = 0;
        }
        public void unpdatePos(float dt)
        {
            // A cut item stops moving and is flagged for removal.
            if(this.isCut && type != 1)
            {
                this._canDelete = true;
                return;
            }
            this.dTime += dt;
            // From half the original flight time (1.25 of 2.5), each step is scaled by dropRate,
            // and the flight time is stretched once: dropRate 0.5 gives 2.5 × 1.5 = 3.75. dTime
            // keeps counting unscaled time.
            if(this.dTime >= this._oldTime / 2)
            {
                dt *= this.dropRate;
                if (!this._biansu)
                {
                    this._biansu = true;
                    this.time = this.time * (2 - this.dropRate);
                }
            }
            if(this.dTime >= this.time)
            {
                _canDelete = true;
            }
            // gravity is g times the unscaled elapsed time, so adding gravity·dt each step builds
            // up the ½·g·t² drop.
            gravity.y = g* dTime;
            this.displayObject.gameObject.transform.Translate(speed * dt);
            this.displayObject.gameObject.transform.Translate(gravity * dt);
        }

        public bool canDelete()
        {
            return _canDelete;
        }

        void playNowAni(GMovieClip ani)
        {
            // Shows and restarts the clip; unlike FishNode.playNowAni, it stops no other clip.
            ani.visible = true;
            ani.frame = 0;
            ani.playing = true;
        }

        public static GameInstance3SheepNode CreateInstance()
        {
            return (GameInstance3SheepNode)UIPackage.CreateObject("EducationUI", "GameInstance3SheepNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            sheepNode = (SheepInstanceNode)(this.GetChildAt(0));
            cutAni = (GMovieClip)(this.GetChildAt(1));
            upAniNode = (UpAniNode)(this.GetChildAt(2));
            dropAniNode = (DropAniNode)(this.GetChildAt(3));
            dropAni_1 = this.GetTransitionAt(0);
            upAni_1 = this.GetTransitionAt(1);
        }
    }

}
