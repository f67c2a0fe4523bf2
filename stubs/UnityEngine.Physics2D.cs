// Stand-in for UnityEngine 2D physics components: plain state holders, no simulation. Contacts reach
// game code only when a host or test delivers OnTrigger*/OnCollision* messages itself.
using System.Collections.Generic;
namespace UnityEngine
{
public enum ForceMode2D { Impulse = 1 }
public enum RigidbodyType2D { Dynamic, Static }
public enum RigidbodySleepMode2D { NeverSleep }

public struct ContactPoint2D
{
    public Vector2 point { get; set; }
}

public class Collider2D : Behaviour
{
    public bool isTrigger { get; set; }
    public Vector2 offset { get; set; }
    // Nothing is simulated, so no contact points are ever recorded: the buffer is left as it is.
    public int GetContacts(ContactPoint2D[] contacts) => 0;
}

public class CircleCollider2D : Collider2D
{
    public float radius { get; set; } = 0.5f;
}

public class PolygonCollider2D : Collider2D
{
    readonly List<Vector2[]> paths = new List<Vector2[]>();
    public void SetPath(int index, Vector2[] points)
    {
        while (paths.Count <= index) paths.Add(new Vector2[0]);
        paths[index] = (Vector2[])points.Clone();
    }
    public Vector2[] GetPath(int index) => (Vector2[])paths[index].Clone();
}

public class Collision2D
{
    public Collider2D collider { get; set; }
    public GameObject gameObject => collider?.gameObject;
    public ContactPoint2D[] contacts { get; set; }
}

public class Rigidbody2D : Component
{
    public RigidbodyType2D bodyType { get; set; }
    public RigidbodySleepMode2D sleepMode { get; set; }
    public bool freezeRotation { get; set; }
    public bool useAutoMass { get; set; }
    public float mass { get; set; } = 1;
    public float gravityScale { get; set; } = 1;
    public float drag { get; set; }
    public float angularDrag { get; set; } = 0.05f;
    public float angularVelocity { get; set; }
    public Vector2 velocity { get; set; }
    public Vector2 centerOfMass { get; set; }
    // An impulse (the only mode) changes the velocity at once, by force / mass.
    public void AddForce(Vector2 force, ForceMode2D mode)
    {
        if (bodyType != RigidbodyType2D.Dynamic) return;
        velocity += force / mass;
    }
}
}
