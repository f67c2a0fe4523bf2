/*
 * Builds and maintains collision parts for one Spine skeleton, making one SkeletonPartFixture per
 * drawn region attachment that getBodyUserData names. Status drives the lifecycle. Prepare builds
 * parts and moves to Stay if any exist, otherwise it retries after prepareTime. Stay rechecks
 * every 0.1 s and rebuilds all parts once none has a collider. Over deletes them. update also
 * ticks every fixture and recomputes the center. The parts list is taken from the DataUtils pool
 * at construction and returned in stop.
 */
using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;

public class SkeletonPartGroup
{
    private UnitNode _unitNode;
    public SkeletonAnimation sa;
    public BodyUnit unit;
    public string name;
    private ExtendList<SkeletonPartFixture> _parts;
    private float _currentDelay;
    private float _delay;
    public float prepareTime;

    /// <summary>
    /// 强制用户身体数据，设置后，所有部件都将被强制使用此数据初始化身体
    /// </summary>
    public string forceBodyUserData;

    /// <summary>
    /// 此组碰撞体是否连续，如果整组碰撞体都没有碰撞.collider就会删除后再创建
    /// </summary>
    public bool continuous;

    private SkeletonPartGroupStatus _status;

    public SkeletonPartGroup()
    {
        this._parts = SingletonData<DataUtils>.Instance.popSaPartFixture();
        this.forceBodyUserData = null;
    }

    public UnitNode unitNode
    {
        get
        {
            return this._unitNode;
        }
        set
        {
            this._unitNode = value;
            // Existing parts get the new node; parts built later receive it in createParts.
            foreach (SkeletonPartFixture part in this._parts.ToArray)
            {
                part.unitNode = this.unitNode;
            }
        }
    }

    public SkeletonPartGroupStatus status
    {
        get
        {
            return this._status;
        }
        set
        {
            this._status = value;

            this._currentDelay = 0;
            if (this._status == SkeletonPartGroupStatus.Prepare)
            {
                this._delay = this.prepareTime;
                this.createParts();

                // With no parts, the group stays in Prepare and update retries after the delay.
                if (this._parts.Count == 0)
                    return;

                this.status = SkeletonPartGroupStatus.Stay;
            }
            else if (this._status == SkeletonPartGroupStatus.Stay)
            {
                this._delay = 0.1f;
            }
            else if (this._status == SkeletonPartGroupStatus.Over)
            {
                this.deleteParts();
            }
        }
    }

    private void createParts()
    {
        // Nothing is built without a skeleton, or when parts exist, so a repeated Prepare does not
        // duplicate them.
        if (this.sa == null || this._parts.Count > 0)
            return;

        Skeleton sk = this.sa.skeleton;
        foreach (Slot slot in sk.DrawOrder)
        {
            // Only region attachments become parts.
            if (slot.Attachment == null || !(slot.Attachment is RegionAttachment))
                continue;

            string name = SkeletonPartFixture.getBodyUserData(this.name, slot.Attachment.Name);
            if (name == null)
                continue;

            SkeletonPartFixture part = new SkeletonPartFixture();
            part.continuous = this.continuous;
            part.name = this.name;
            part.unit = this.unit;
            part.unitNode = this.unitNode;
            part.slot = slot;
            part.sa = this.sa;
            part.bodyUserData = name;

            // Later changes reach existing parts through updateUserBody.
            part.forceBodyUserData = this.forceBodyUserData;
            this._parts.Add(part);
        }
    }

    public void update(float dt)
    {
        if (this._status == SkeletonPartGroupStatus.Prepare)
        {
            this._currentDelay += dt;
            if (this._currentDelay >= this._delay)
            {
                // Re-entering Prepare resets the timer and tries createParts again.
                this.status = SkeletonPartGroupStatus.Prepare;
            }
        }
        else if (this._status == SkeletonPartGroupStatus.Stay)
        {
            this._currentDelay += dt;
            if (this._currentDelay >= this._delay)
            {
                bool noCollider = true;
                foreach (SkeletonPartFixture part in this._parts.ToArray)
                {
                    if (part.colliderExist)
                    {
                        noCollider = false;
                        break;
                    }
                }
                if (noCollider)
                {
                    this.deleteParts();
                    this.status = SkeletonPartGroupStatus.Prepare;
                }
                else
                {
                    // Colliders remain, so this only restarts the 0.1 s timer.
                    this.status = SkeletonPartGroupStatus.Stay;
                }
            }
        }

        foreach (SkeletonPartFixture part in this._parts.ToArray)
        {
            part.updateFixture(dt);
        }

        this.updateCenter();
    }

    private void deleteParts()
    {
        foreach (SkeletonPartFixture part in this._parts.ToArray)
        {
            part.stop();
        }
        this._parts.Clear();
    }

    public void updateUserBody(string userData)
    {
        foreach (SkeletonPartFixture part in this._parts.ToArray)
        {
            part.forceBodyUserData = userData;
        }
        this.forceBodyUserData = userData;
    }

    public Vector3 getCenter()
    {
        return this._center;
    }

    private Vector3 _center;
    
    private void updateCenter()
    {
        int count = 0;
        float centerX = 0;
        float centerY = 0;
        foreach (SkeletonPartFixture part in this._parts.ToArray)
        {
            if (!part.colliderExist)
                continue;

            count++;
            centerX += part.centerX;
            centerY += part.centerY;
        }

        Vector3 bc = this.unit.bodyCenter;
        // The center is bodyCenter offset by the mean center of the parts that have colliders; for
        // example, (2,4) and (6,0) give an offset of (4,2). With none, it is bodyCenter.
        this._center = count == 0  ? bc : new Vector3(bc.x + centerX / count, bc.y + centerY / count);
    }

    public void stop()
    {
        // Over deletes the parts before the references are cleared and the list goes back to the
        // pool; the group cannot be used afterwards.
        this.status = SkeletonPartGroupStatus.Over;

        this.unit = null;
        this.unitNode = null;
        this.sa = null;
        SingletonData<DataUtils>.Instance.pushSaPartFixture(this._parts, true);
        this._parts = null;
    }

}
