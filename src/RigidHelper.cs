/*
 * Builds rotated rectangle outlines for PolygonCollider2D, plus extension methods that write an
 * outline and offset onto a collider.
 */
using UnityEngine;

public static class RigidHelper
{
    public static void setPath(this PolygonCollider2D collider, float width, float height)
    {
        setPath(collider, width, height, Vector2.zero);
    }

    public static void setPath(this PolygonCollider2D collider, float width, float height, Vector2 offset, float radian = 0f)
    {
        collider.SetPath(0, getPoints(width, height, radian));
        // The offset shifts the whole outline after rotation, so it is not itself rotated.
        collider.offset = offset;
    }

    /// <summary>
    /// width and height are half extents: width 1 and height 2 give a 2×4 box. Corners rotate
    /// counterclockwise about the origin, so at π/2 the corner (1,-2) becomes (2,1).
    /// </summary>
    public static Vector2[] getPoints(float width, float height, float radian = 0f)
    {
        var cos = Mathf.Cos(radian);
        var sin = Mathf.Sin(radian);

        var Nvertices = 4;
        var points = new Vector2[Nvertices];
        points[0] = new Vector2(-width, -height);
        points[1] = new Vector2(width, -height);
        points[2] = new Vector2(width, height);
        points[3] = new Vector2(-width, height);

        for(int i = 0; i < points.Length; i++)
        {
            var point = points[i];
            var x = cos * point.x - sin * point.y;
            var y = sin * point.x + cos * point.y;
            points[i] = new Vector2(x, y);
        }

        return points;
    }
}
