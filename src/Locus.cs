/*
 * Base movement skill with a public speed vector that never reports done, so it runs until it is
 * stopped.
 */
using Spine.Unity;
using UnityEngine;

public class Locus : SkillInterval
{
    /// <summary>
    /// 移动速度矢量
    /// 位置移动 = speedVec * dt
    /// </summary>
    public Vector2 speedVec;

    public override void startWithUnit(Unit unit)
    {
        base.startWithUnit(unit);
    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    public override bool isDone()
    {
        return false;
    }
}
