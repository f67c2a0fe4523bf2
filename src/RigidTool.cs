/*
 * Holds collider shape data that BodyUnit.createFixture turns into Unity colliders. One type holds
 * a four-point outline with an offset, and the other a radius with an offset.
 */
using UnityEngine;

public class PolygonCollider2DShape
{
    public Vector2 offset;
    public Vector2[] points;

    /// <summary>
    /// points stays null until setShape runs, so only the sized constructors produce an outline.
    /// </summary>
    public PolygonCollider2DShape()
    {
        offset = Vector2.zero;
        points = null;
    }

    public PolygonCollider2DShape(float width, float height) : this()
    {
        setShape(width, height, Vector2.zero, 0f);
    }

    public PolygonCollider2DShape(float width, float height, Vector2 offset) : this()
    {
        setShape(width, height, offset, 0f);
    }

    public PolygonCollider2DShape(float width, float height, Vector2 offset, float radian) : this()
    {
        setShape(width, height, offset, radian);
    }

    /// <summary>
    /// The points are recomputed through RigidHelper.getPoints, so width and height are half
    /// extents.
    /// </summary>
    public void setShape(float width, float height, Vector2 offset, float radian = 0f)
    {
        this.points = RigidHelper.getPoints(width, height, radian);
        this.offset = offset;
    }
}

public class CircleCollider2DShape
{
    public float radius;
    public Vector2 offset = Vector2.zero;

    public CircleCollider2DShape()
    {
        radius = 0f;
    }

    public CircleCollider2DShape(float radius) : this()
    {
        this.radius = radius;
    }

    /// <summary>
    /// The offset is added to the collider's local origin.
    /// </summary>
    public CircleCollider2DShape(float radius, Vector2 offset) : this()
    {
        this.radius = radius;
        this.offset = offset;
    }
}
