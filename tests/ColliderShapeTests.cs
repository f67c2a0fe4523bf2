// Collider shapes: RigidHelper rectangle paths and RigidTool shapes.
using UnityEngine;
using Xunit;

public class ColliderShapeTests
{
    [Fact]
    public void RotatedRectangleShapes()
    {
        TestGame.Reset();
        var collider = new GameObject("body").AddComponent<PolygonCollider2D>();
        collider.setPath(2, 1, new Vector2(3, 4), Mathf.PI / 2);
        // half extents 2 x 1, corners from bottom left counter-clockwise, turned a quarter
        Assert.Equal(new[] { new Vector2(1, -2), new Vector2(1, 2), new Vector2(-1, 2), new Vector2(-1, -2) }, collider.GetPath(0),
            (a, b) => (a - b).sqrMagnitude < 1e-10f);
        Assert.Equal(new Vector2(3, 4), collider.offset);

        var rect = new PolygonCollider2DShape(2, 1, new Vector2(5, 0));
        Assert.Equal(new[] { new Vector2(-2, -1), new Vector2(2, -1), new Vector2(2, 1), new Vector2(-2, 1) }, rect.points);
    }
}
