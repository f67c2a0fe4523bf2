/*
 * A fish unit whose node comes from the main node's fish-node pool and is driven by a FishLocus
 * skill started in createExtraParts. pause hides the fish, stops its updates and pushes it onto
 * the unit manager's fishStack. resume reloads its data and position from new parameters and
 * restarts the locus, so a stacked fish can be reused. The contact callbacks forward to the skill
 * manager.
 */
using EducationUI;
using FairyGUI;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class Fish : Unit
{
    public FishData fishData { get; private set; }
    public int collisionIndex { get; private set; }
    public bool enable { get; private set; }

    protected override void prepareCreate()
    {
        base.prepareCreate();

        this.fishData = (FishData)this._config["data"];
    }

    protected override void createNode()
    {
        base.createNode();

        // The node is popped with mainData.fishUIData and returned through pushFishNode in
        // deleteNode, which casts it to FishNode.
        node = this.mainNode.popFishNode(this.mainData.fishUIData);
        this.mainNode.worldNode.AddChild(node);
        this.nodeExist = true;
        this.node.xy = ObjectConvert.toVector2(this._config["pos"]);
    }

    protected override void createExtraParts()
    {
        base.createExtraParts();

        this.triggerSkillInterval("FishLocus", "Locus");
        
        this.enable = true;
    }

    protected override void deleteExtraParts()
    {
        base.deleteExtraParts();
    }

    protected override void deleteNode()
    {
        // The node is detached from its parent before it goes back to the pool, and the reference
        // is then cleared.
        this.node.parent.RemoveChild(this.node);
        this.mainNode.pushFishNode((FishNode)this.node);
        this.node = null;

        base.deleteNode();
    }

    public override void update(float dt)
    {
        // A paused fish skips base.update, so its skills do not tick.
        if (!this.enable)
            return;

        base.update(dt);
    }

    public void pause()
    {
        this.enable = false;

        this.node.visible = false;

        this.unitMgr.fishStack.Push(this);
    }

    public void resume(Dictionary<string, object> parameters)
    {
        // The whole config is replaced, so "data" and "pos" must both be present in the new
        // parameters.
        this._config = parameters;

        this.fishData = (FishData)this._config["data"];
        this.node.xy = ObjectConvert.toVector2(this._config["pos"]);


        this.enable = true;
        this.node.visible = true;
        this.triggerSkillInterval("FishLocus", "Locus", true);
    }

    public virtual void beginContactWithBuoy(Contact contact)
    {
        this.skillManager.beginContactWithBuoy(contact);
    }

    public virtual void endContactWithBuoy(Contact contact)
    {
        this.skillManager.endContactWithBuoy(contact);
    }

    public virtual void beginContactWithSpace(Contact contact)
    {
        this.skillManager.beginContactWithSpace(contact);
    }

    public virtual void endContactWithSpace(Contact contact)
    {
        this.skillManager.endContactWithSpace(contact);
    }
}
