/*
 * Places one buoy in the world view and gives it a square range and a smaller contact area.
 * prepareCreate reads the BuoyData from the unit config and sets the sizes before createNode
 * builds the node, takes its image from the matching BuoyUIData and adds it to the world node.
 * Contact callbacks are passed on to the skill manager.
 */
using EducationUI;
using FairyGUI;
using Spine.Unity;
using UnityEngine;

public class Buoy : Unit
{
    public BuoyData buoyData { get; private set; }

    public Rect rangeBox
    {
        get
        {
            return this.getBox(this.rangeSize);
        }
    }
    public Vector2 rangeSize { get; private set; }

    public Rect contactBox
    {
        get
        {
            return this.getBox(this.contactSize);
        }
    }
    public Vector2 contactSize { get; private set; }

    protected override void prepareCreate()
    {
        base.prepareCreate();

        this.buoyData = (BuoyData)this._config["data"];
        // Range is 250 by 250, and contact is 80 percent of it, 200 by 200.
        this.rangeSize = Vector2.one * 250;
        this.contactSize = this.rangeSize * 0.8f;
    }

    protected override void createNode()
    {
        base.createNode();

        EducationUI.BuoyNode buoyNode = EducationUI.BuoyNode.CreateInstance();
        buoyNode.ani.invalidateBatchingEveryFrame = true;
        this.mainNode.worldNode.AddChild(buoyNode);
        BuoyUIData uiData = this.mainData.getBuoyUIData(this.buoyData);
        buoyNode.imageNode.url = uiData.objectConfig.ShowUrl;
        UnityEngine.Debug.Log("buoyNode.imageNode.url " + buoyNode.imageNode.url);
        this.node = buoyNode;
        this.nodeExist = true;

        this.node.visible = EduParameter.CanShowBuoy;

        // A child named after the id, such as "node3", sets the position; without one, the buoy
        // sits at the world node's center.
        GObject buoyContainer = this.mainNode.worldNode.GetChild(string.Format("node{0}", buoyData.id));
        if (buoyContainer == null)
        {
            this.node.xy = this.mainNode.worldNode.size * 0.5f;
        }
        else
        {
            this.node.xy = buoyContainer.xy;
        }
    }

    protected override void createExtraParts()
    {
        base.createExtraParts();

        this.triggerSkillInterval("BuoyLocus", "Display");
    }

    protected override void deleteExtraParts()
    {
        base.deleteExtraParts();
    }

    protected override void deleteNode()
    {
        base.deleteNode();
    }
    
    public override void update(float dt)
    {
        base.update(dt);
    }

    /// <summary>
    /// Centers the box on the node: at (500, 400) with size 250 it spans (375, 275) to (625, 525).
    /// </summary>
    private Rect getBox(Vector2 size)
    {
        return new Rect()
        {
            position = this.node.xy - size * 0.5f,
            size = size
        };
    }

    public virtual void beginContactWithSpace(Contact contact)
    {
        this.skillManager.beginContactWithSpace(contact);
    }

    public virtual void endContactWithSpace(Contact contact)
    {
        this.skillManager.endContactWithSpace(contact);
    }

    public virtual void beginContactWithBuoy(Contact contact)
    {
        this.skillManager.beginContactWithBuoy(contact);
    }
}
