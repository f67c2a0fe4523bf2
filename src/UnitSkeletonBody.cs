/*
 * Owns one SkeletonPartGroup per SkeletonAnimation on a body unit and passes settings to them. The
 * unitNode and prepareTime setters push values to every existing group, and addGroup copies name,
 * continuous and node into each new one. update ticks the groups only while the body is not paused
 * and the unit's node is visible. getCenter reports the first group's center. removeAllGroup stops
 * every group and returns the list to the pool; _groups is then null, so the instance cannot be
 * used again.
 */
using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;

public class UnitSkeletonBody
{
    private ExtendList<SkeletonPartGroup> _groups;
    public BodyUnit unit;
    private UnitNode _unitNode;

    public SkeletonPartGroup _firstGroup;
    public string name;
    public bool isPause;
    public bool continuous;

    private float _prepareTime;

    public UnitSkeletonBody()
    {
        this._groups = SingletonData<DataUtils>.Instance.popSaPartGroup();
        this.isPause = false;
        this.continuous = true;

        this.name = "polygon";

        // _groups is still empty here, so only the field is set.
        this.prepareTime = 0.5f;
    }

    public UnitSkeletonBody(BodyUnit unit) : this()
    {
        this.unit = unit;
    }

    /////////////////////////////////////////////////////////////////////////
    /// property
    ///// /////////////////////////////////////////////////////////////////////
    public UnitNode unitNode
    {
        get
        {
            return this._unitNode;
        }
        set
        {
            this._unitNode = value;

            foreach (SkeletonPartGroup group in this._groups.ToArray)
            {
                // Falls back to the unit's node when this one tests false.
                group.unitNode = this.unitNode ? this.unitNode : this.unit.unitNode;
            }
        }
    }

    public float prepareTime
    {
        get
        {
            return this._prepareTime;
        }
        set
        {
            this._prepareTime = value;

            foreach (SkeletonPartGroup group in this._groups.ToArray)
            {
                group.prepareTime = this._prepareTime;
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////
    /// public function
    /////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 先add, update, setting parameters
    /// </summary>
    public void addGroup(SkeletonAnimation sa)
    {
        if (sa == null)
            return;

        int index = this._groups.FindIndex((SkeletonPartGroup s) =>
        {
            return s.sa == sa;
        });

        // One group per animation; adding the same animation again is ignored.
        if (!IntConvert.isNotFound(index))
            return;

        SkeletonPartGroup group = new SkeletonPartGroup();
        group.unit = this.unit;
        group.unitNode = this.unitNode ? this.unitNode : this.unit.unitNode;
        group.sa = sa;
        group.name = this.name;

        group.continuous = this.continuous;

        // Prepare tries to build parts immediately.
        group.status = SkeletonPartGroupStatus.Prepare;
        group.prepareTime = this.prepareTime;
        this._groups.Add(group);

        // The earliest-added group that remains serves getCenter.
        this._firstGroup = this._groups.Count > 0 ? this._groups[0] : null;
    }

    /// <summary>
    /// remove, delete
    /// </summary>
    public void removeGroup(SkeletonAnimation sa)
    {
        int index = this._groups.FindIndex((SkeletonPartGroup s) =>
        {
            return s.sa == sa;
        });

        if (IntConvert.isNotFound(index))
            return;

        SkeletonPartGroup group = this._groups[index];
        group.stop();
        this._groups.RemoveAt(index);

        this._firstGroup = this._groups.Count > 0 ? this._groups[0] : null;
    }

    public void update(float dt)
    {
        if (this.isPause)
            return;

        // A hidden unit's groups do not tick, so their parts and centers stay as they were.
        if (!this.unit.node.visible)
            return;

        foreach (SkeletonPartGroup group in this._groups.ToArray)
        {
            group.update(dt);
        }

        this.unit.centerOfMass = Vector2.zero;
    }

    public void createAllGroupParts()
    {
        foreach (SkeletonPartGroup group in this._groups.ToArray)
        {
            group.status = SkeletonPartGroupStatus.Prepare;
        }
    }

    public void deleteAllGroupParts()
    {
        foreach (SkeletonPartGroup group in this._groups.ToArray)
        {
            group.status = SkeletonPartGroupStatus.Over;
        }
    }

    public void removeAllGroup()
    {
        foreach (SkeletonPartGroup group in this._groups.ToArray)
        {
            group.stop();
        }
        this._groups.Clear();
        this._firstGroup = null;

        this.unit = null;
        // The list is already empty, so clearing the node touches no group.
        this.unitNode = null;
        SingletonData<DataUtils>.Instance.pushSaPartGroup(this._groups, true);
        this._groups = null;
    }

    public void updateUserBody(SkeletonAnimation sa, string userData)
    {
        foreach (SkeletonPartGroup group in this._groups.ToArray)
        {
            // Only one group can match, because addGroup rejects duplicates.
            if (group.sa == sa)
            {
                group.updateUserBody(userData);
                break;
            }
        }
    }

    public Vector3 getCenter()
    {
        // A paused or empty body reports the unit's bodyCenter instead of a group center.
        if (this.isPause || this._groups.Count == 0)
            return this.unit.bodyCenter;

        return this._firstGroup.getCenter();
    }
}
