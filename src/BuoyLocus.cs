/*
 * Moves a buoy unit across the world node at its configured speed, bounces it off the world edges,
 * turns it when it meets another buoy, and tests its range box against fish every frame.
 * startWithUnit sets the first heading, creates a ReboundObject with this locus as its listener,
 * and computes the clamping bounds from the buoy's range size. While buoys may be shown, update
 * runs movement, buoy contact and fish contact in that order. When an edge is crossed, the
 * position is clamped and the edge code goes to the ReboundObject, which reads the heading through
 * reboundRadian and replaces it through reboundSucc. The upgrade event subscribed in startWithUnit
 * is removed in stop.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

public class BuoyLocus : Locus, ReboundObjectDelegate
{
    private ReboundObject _reboundObject;

    /// <summary>
    /// Displacement per second; its direction is _speedRadian and its length is speed times
    /// BuoySpeedCF, and both fields are set together only in updateBuoyVelocity.
    /// </summary>
    private Vector2 _speedVec;
    private float _speedRadian;
    /// <summary>
    /// Bounds for the buoy's centre, inset by half the range size from each world-node edge.
    /// </summary>
    private float _spaceMinX;
    private float _spaceMinY;
    private float _spaceMaxX;
    private float _spaceMaxY;

    private float _currentContactDelay;
    private float _contactDelay;

    private List<Buoy> _contactBuoys;

    public override void initialize(Dictionary<string, object> parameters)
    {
        base.initialize(parameters);

        this._contactDelay = 0.05f;
        this._contactBuoys = new List<Buoy>();
    }

    public override void startWithUnit(Unit unit)
    {
        base.startWithUnit(unit);

        // The velocity must exist before the first update moves the node.
        this.updateBuoyVelocity(FloatConvert.toCCRandom01(Mathf.PI) * 2f);

        // Built with the parameterless constructor, so its bounce limit is int.MaxValue.
        this._reboundObject = new ReboundObject();
        this._reboundObject.unit = this.unit;
        this._reboundObject.listener = this;
        this._reboundObject.start();

        Buoy buoy = (Buoy)this.unit;
        Vector2 rangeSize = buoy.rangeSize;
        // For example, a world width of 800 and a range width of 40 keep x within [20, 780].
        this._spaceMinX = rangeSize.x * 0.5f;
        this._spaceMaxX = this.mainNode.worldNode.width - rangeSize.x * 0.5f;
        this._spaceMinY = rangeSize.y * 0.5f;
        this._spaceMaxY = this.mainNode.worldNode.height - rangeSize.y * 0.5f;

        // An upgrade to this buoy's data rescales its speed while keeping its heading.
        mainData.upgradeBuoyEvent += this.upgradeBuoyEvent;
    }

    public override void update(float dt)
    {
        base.update(dt);
        // When buoys are hidden, movement and contact checks stop but base.update still runs.
        if (!EduParameter.CanShowBuoy)
            return;

        this.updateRebound(dt);
        this.updateContactWithBuoy(dt);
        this.updateContactWithFish(dt);
    }

    private void updateRebound(float dt)
    {
        // The value stays 0 unless an edge was crossed. If both axes cross in one frame, the Top
        // or Bottom code overwrites Left or Right, so only the vertical edge is reported.
        int hashCode = 0;
        Vector2 updatePos = this.unit.node.xy + this._speedVec * dt;
        if (updatePos.x < this._spaceMinX)
        {
            hashCode = HashCode.Left;
            updatePos.x = this._spaceMinX;
        }
        else if (updatePos.x > this._spaceMaxX)
        {
            hashCode = HashCode.Right;
            updatePos.x = this._spaceMaxX;
        }
        if (updatePos.y < this._spaceMinY)
        {
            hashCode = HashCode.Bottom;
            updatePos.y = this._spaceMinY;
        }
        else if (updatePos.y > this._spaceMaxY)
        {
            hashCode = HashCode.Top;
            updatePos.y = this._spaceMaxY;
        }

        if (hashCode != 0)
        {
            // This only records the edge. The following update resolves the bounce and may change
            // _speedVec for the next frame, but the clamped position is still applied this frame.
            this._reboundObject.checkContactSpace(hashCode);
        }

        this._reboundObject.update(dt);

        this.unit.node.xy = updatePos;
    }

    private void updateContactWithBuoy(float dt)
    {
        // optimize for only one buoy
        Unit[] buoys = this.unitMgr.buoys;
        // With zero or one buoy there is no pair to test.
        if (buoys.Length <= 1)
            return;

        Buoy bua = (Buoy)this.unit;
        Rect contactBoxA = bua.contactBox;

        foreach (Buoy bub in this.unitMgr.buoys)
        {
            if (bub == bua)
                continue;

            // _contactBuoys holds the buoys that overlapped last frame, so a new heading is drawn
            // only on the frame an overlap begins.
            int index = this._contactBuoys.FindIndex((Buoy x) =>
            {
                return object.ReferenceEquals(x, bub);
            });

            if (contactBoxA.Overlaps(bub.contactBox))
            {
                if (IntConvert.isNotFound(index))
                {
                    this._contactBuoys.Add(bub);

                    float a1;
                    float a2;

                    // The quarter-turn for the new heading depends on where this buoy sits
                    // relative to the other one. For example, this buoy at (100,200) and the other
                    // at (50,150) give [0, π/2). An equal y with a larger x falls to the last
                    // branch.
                    if (bua.node.x > bub.node.x && bua.node.y > bub.node.y)
                    {
                        a1 = 0f;
                        a2 = Mathf.PI * 0.5f;
                    }
                    else if (bua.node.x <= bub.node.x && bua.node.y > bub.node.y)
                    {
                        a1 = Mathf.PI * 0.5f;
                        a2 = Mathf.PI;
                    }
                    else if (bua.node.x <= bub.node.x && bua.node.y < bub.node.y)
                    {
                        a1 = Mathf.PI;
                        a2 = Mathf.PI * 1.5f;
                    }
                    else
                    {
                        a1 = Mathf.PI * 1.5f;
                        a2 = Mathf.PI * 2f;
                    }

                    this.updateBuoyVelocity(FloatConvert.toCCRandom01(a2 - a1) + a1);
                }
            }
            else
            {
                // Forgetting a separated buoy lets a later overlap turn this buoy again.
                if (!IntConvert.isNotFound(index))
                {
                    this._contactBuoys.RemoveAt(index);
                }
            }
        }
    }

    private void updateContactWithFish(float dt)
    {
        Buoy buoy = (Buoy)this.unit;
        // The fish test uses rangeBox, while buoy-to-buoy contact uses contactBox.
        this.unitMgr.checkCollisonFish(buoy.rangeBox);
    }

    public override void stop()
    {
        mainData.upgradeBuoyEvent -= this.upgradeBuoyEvent;

        this._contactBuoys.Clear();

        // Unhooks the ReboundObject from this unit and from this listener.
        this._reboundObject.unit = null;
        this._reboundObject.listener = null;
        base.stop();
    }

    /// <summary>
    /// Called by ReboundObject.update after a bounce is accepted; takes on the reflected heading it
    /// computed.
    /// </summary>
    public void reboundSucc()
    {
        this.updateBuoyVelocity(this._reboundObject.reboundTRadian);
    }

    public float reboundRadian()
    {
        return this._speedRadian;
    }

    private void updateBuoyVelocity(float radian)
    {
        Buoy buoy = (Buoy)this.unit;
        // Speed is the product of buoyData.speed and BuoySpeedCF, computed as a double and then
        // cast to float.
        double value = buoy.buoyData.speed * EduParameter.BuoySpeedCF;

        this._speedVec = (float)value * FloatConvert.toV2(radian);
        this._speedRadian = radian;
    }

    private void upgradeBuoyEvent(BuoyData buoyData)
    {
        Buoy buoy = (Buoy)this.unit;
        // Upgrade events for other buoys' data are ignored.
        if (buoy.buoyData == buoyData)
        {
            this.updateBuoyVelocity(this._speedRadian);
        }
    }
}
