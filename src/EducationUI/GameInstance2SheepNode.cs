/*
 * Wraps one FishNode child and forwards each play call to it. start mirrors the child at random
 * and selects the FishNode variant named by the given string, which makes FishNode move its clips
 * and handlers to that variant, and then begins its hold loop. isCut lets the cut play only once
 * per start.
 */
using FairyGUI;
using UnityEngine;

namespace EducationUI
{
    public class GameInstance2SheepNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsgikvtadj4k";

        public string targetName;
        public bool isCut = false;
        public FishNode sheepNode;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
        }

        public void start(string name)
        {
            // A random index of 0 keeps the normal orientation; any other value mirrors the sheep
            // horizontally.
            int random = IntConvert.toCCRandomIndex(2);
            sheepNode.scaleX = random == 0 ? 1 : -1;
            isCut = false;
            targetName = name;
            // targetName must match a page of FishNode.status. The hold clip is played after the
            // switch, so it comes from the new variant.
            sheepNode.status.selectedPage = targetName;
            sheepNode.playHoldAni();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public float playCutAni()
        {
            // A repeat cut returns 0 and plays nothing until start clears the flag.
            if (isCut)
            {
                return 0;
            }
            isCut = true;
            return sheepNode.playCutAni();
        }

        public float playGrowAni()
        {
            return sheepNode.playGrowAni();
        }

        public float playGrowHoldAni()
        {
            return sheepNode.playGrowHoldAni();
        }

        public float playHoldAni()
        {
            return sheepNode.playHoldAni();
        }

        public void playDropAni()
        {
            this.sheepNode.playDropAni();
        }


        public static GameInstance2SheepNode CreateInstance()
        {
            return (GameInstance2SheepNode)UIPackage.CreateObject("EducationUI", "GameInstance2SheepNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            sheepNode = (FishNode)(this.GetChildAt(0));
        }
    }
}
