/*
 * Manages edge bounces for a unit. The owner reports a crossed edge with checkContactSpace, and
 * the next update computes a reflected heading, stores it in reboundTRadian and calls
 * listener.reboundSucc. The listener supplies the current heading through reboundRadian. The
 * number of bounces is capped by the config's "count" (default 0, which allows none) or by
 * int.MaxValue when the parameterless constructor is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReboundObject
{
    public ReboundObjectDelegate listener;
    public Unit unit;

    private bool _needRebound;
    private int _reboundEdge;
    private int _prevReboundEdge;
    private int _currentCount;
    private int _count;
    public float reboundTRadian { get; private set; }
    public int reboundMAngle { get; private set; }
    public Vector3 reboundPoint { get; private set; }

    private Dictionary<string, object> _config;

    public ReboundObject(Dictionary<string, object> parameters)
    {
        this._config = parameters;
        this._count = DictionaryConvert.intValue(this._config, "count", 0);
    }

    public ReboundObject()
    {
        this._config = null;
        this._count = int.MaxValue;
    }

    public void start()
    {
        this._currentCount = 0;
    }

    public void update(float dt)
    {
        if (!this._needRebound)
            return;

        if (this.checkRebound())
        {
            if (this.listener != null)
                this.listener.reboundSucc();
        }

        // The pending request is dropped after every attempt, whether or not it succeeded.
        this._needRebound = false;
        this._reboundEdge = 0;
    }

    private bool checkRebound()
    {
        // No more bounces once the configured count is used up.
        if (this._currentCount >= this._count)
        {
            return false;
        }

        float radian = this.listener.reboundRadian();
        // The reversed heading in degrees; for example, a 30° heading gives 210°.
        int reboundBeLostAngle = (ObjectConvert.toInt(FloatConvert.toAngle(radian)) + 180) % 360;

        int reboundTarAngle = 0;
        // Each edge's normal points back into the space: Left is 0°, Right 180°, Top 270°, Bottom
        // 90°.
        if (this._reboundEdge == HashCode.Left)
        {
            reboundTarAngle = 0;
        }
        else if (this._reboundEdge == HashCode.Right)
        {
            reboundTarAngle = 180;
        }
        else if (this._reboundEdge == HashCode.Top)
        {
            reboundTarAngle = 270;
        }
        else if (this._reboundEdge == HashCode.Bottom)
        {
            reboundTarAngle = 90;
        }

        // The normal is jittered by toCCRandomIndex(10) degrees, in a randomly chosen sign.
        reboundTarAngle += IntConvert.toCCRandomIndex(10) * (IntConvert.toCCRandomIndex(2) == 0 ? 1 : -1);
        float reboundTarRadian = IntConvert.toRadian(reboundTarAngle);
        float angle = Vector3Convert.radian(
            Vector3.zero,
            Mathf.Cos(radian + Mathf.PI),
            Mathf.Sin(radian + Mathf.PI),
            FloatConvert.toV3(reboundTarRadian)
        );

        // If the angle between the reversed heading and the normal exceeds 90°, the bounce is
        // refused.
        int nAngle = ObjectConvert.toInt(Mathf.Abs(FloatConvert.toAngle(angle))) % 360;
        if (nAngle > 90)
        {
            return false;
        }

        // This mirrors the reversed heading about the normal. With no jitter, a 30° heading
        // hitting Right gives 2·180 − 210 = 150°, which flips the x direction.
        int reboundAngle = reboundTarAngle * 2 - reboundBeLostAngle;
        float reboundRadian = IntConvert.toRadian(reboundAngle);

        // Counts toward the limit and records the edge for the next checkContactSpace.
        this._currentCount++;
        this._prevReboundEdge = this._reboundEdge;
        this.reboundMAngle = reboundTarAngle;
        this.reboundTRadian = reboundRadian;
        return true;
    }

    public void checkContactSpace(int hashCode)
    {
        // 同一方向不需要再反弹
        if (this._reboundEdge != this._prevReboundEdge ||
             (this._reboundEdge == 0 && this._prevReboundEdge == 0)
        )
        {
            this._needRebound = true;
            this._reboundEdge = hashCode;
        }
    }

}
