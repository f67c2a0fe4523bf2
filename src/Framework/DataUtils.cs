// DataUtils: pools and reflection lookups of the body/contact layer. SkeletonPartFixture: one collider part.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Spine;
using Spine.Unity;

/// <summary>
/// Contact handler names per unit type ("beginContactWith" + type ...), handler lookup by
/// reflection and pools of the lists and buffers that bodies borrow.
/// </summary>
public class DataUtils
{
    const int ContactBufferSize = 8;
    readonly Stack<ContactPoint2D[]> _contactPool = new Stack<ContactPoint2D[]>();
    readonly Stack<ExtendList<Collider2D>> _colliderPool = new Stack<ExtendList<Collider2D>>();
    readonly Stack<ExtendList<SkeletonPartFixture>> _fixturePool = new Stack<ExtendList<SkeletonPartFixture>>();
    readonly Stack<ExtendList<SkeletonPartGroup>> _groupPool = new Stack<ExtendList<SkeletonPartGroup>>();

    public string getBeginContact(string unitType)
    {
        return "beginContactWith" + unitType;
    }

    public string getPresolveContact(string unitType)
    {
        return "presolveContactWith" + unitType;
    }

    public string getEndContact(string unitType)
    {
        return "endContactWith" + unitType;
    }

    /// <summary>
    /// An instance method of target's class or its bases (any access) taking a Contact when oneArg,
    /// else no argument; null when there is none.
    /// </summary>
    public static MethodInfo getMethod(object target, string name, bool oneArg)
    {
        return find(target, name, ps => oneArg ? ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Contact)) : ps.Length == 0);
    }

    /// <summary>An instance method taking as many object arguments as ps holds (none for null); null when there is none.</summary>
    public static MethodInfo getMethod(object target, string name, object[] ps)
    {
        int n = ps == null ? 0 : ps.Length;
        return find(target, name, p => p.Length == n && Array.TrueForAll(p, x => x.ParameterType == typeof(object)));
    }

    static MethodInfo find(object target, string name, Predicate<ParameterInfo[]> match)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            foreach (var mi in t.GetMethods(flags))
            {
                if (mi.Name == name && mi.ReturnType == typeof(void) && !mi.IsGenericMethodDefinition && match(mi.GetParameters()))
                {
                    return mi;
                }
            }
        }
        return null;
    }

    public ContactPoint2D[] popContactPoint2D()
    {
        return _contactPool.Count > 0 ? _contactPool.Pop() : new ContactPoint2D[ContactBufferSize];
    }

    public void pushContactPoint2D(ContactPoint2D[] contacts)
    {
        Array.Clear(contacts, 0, contacts.Length);
        _contactPool.Push(contacts);
    }

    static ExtendList<T> pop<T>(Stack<ExtendList<T>> pool)
    {
        return pool.Count > 0 ? pool.Pop() : new ExtendList<T>();
    }

    static void push<T>(Stack<ExtendList<T>> pool, ExtendList<T> list, bool clear)
    {
        if (clear)
        {
            list.Clear();
        }
        pool.Push(list);
    }

    public ExtendList<Collider2D> popCollider2D()
    {
        return pop(_colliderPool);
    }

    public void pushCollider2D(ExtendList<Collider2D> list)
    {
        push(_colliderPool, list, true);
    }

    public ExtendList<SkeletonPartFixture> popSaPartFixture()
    {
        return pop(_fixturePool);
    }

    public void pushSaPartFixture(ExtendList<SkeletonPartFixture> list, bool clear)
    {
        push(_fixturePool, list, clear);
    }

    public ExtendList<SkeletonPartGroup> popSaPartGroup()
    {
        return pop(_groupPool);
    }

    public void pushSaPartGroup(ExtendList<SkeletonPartGroup> list, bool clear)
    {
        push(_groupPool, list, clear);
    }
}

/// <summary>
/// One collider part for a slot's region attachment: while the slot shows an attachment of the
/// part's body user data, the unit holds a polygon collider of the attachment's size, offset and
/// rotation (appended, on the unit node's object); otherwise the collider is removed.
/// </summary>
public class SkeletonPartFixture
{
    public BodyUnit unit;
    public UnitNode unitNode;
    public Slot slot;
    public SkeletonAnimation sa;
    public string name;
    public string bodyUserData;
    /// <summary>When set, colliders are registered under this user data instead of bodyUserData.</summary>
    public string forceBodyUserData;
    public bool continuous;
    public float centerX { get; private set; }
    public float centerY { get; private set; }

    private PolygonCollider2D _collider;
    private RegionAttachment _shapeOf;
    private float _x;
    private float _y;
    private float _w;
    private float _h;
    private float _r;

    public bool colliderExist => _collider;

    /// <summary>
    /// An attachment belongs to a group when its name is the group name, or the group name and '_'
    /// before a part name; the user data is then that part name ("polygon_head" in "polygon" gives
    /// "head"), or the group name itself. Any other attachment gives null.
    /// </summary>
    public static string getBodyUserData(string groupName, string attachmentName)
    {
        if (attachmentName == groupName)
        {
            return groupName;
        }
        if (attachmentName.Length > groupName.Length + 1 && attachmentName.StartsWith(groupName + "_", StringComparison.Ordinal))
        {
            return attachmentName.Substring(groupName.Length + 1);
        }
        return null;
    }

    public void updateFixture(float dt)
    {
        var region = slot.Attachment as RegionAttachment;
        if (unit == null || region == null || getBodyUserData(name, region.Name) != bodyUserData)
        {
            removeCollider();
            return;
        }

        string userData = forceBodyUserData ?? bodyUserData;
        float w = region.Width * region.ScaleX * 0.5f;
        float h = region.Height * region.ScaleY * 0.5f;
        bool same = _collider && _shapeOf == region && _x == region.X && _y == region.Y && _w == w && _h == h && _r == region.Rotation;
        string old;
        if (!same)
        {
            removeCollider();
            var go = unitNode ? unitNode.gameObject : unit.gameObject;
            var shape = new PolygonCollider2DShape(w, h, new Vector2(region.X, region.Y), region.Rotation * Mathf.Deg2Rad);
            _collider = unit.createFixture(shape, userData, go, true);
            _shapeOf = region;
            _x = region.X;
            _y = region.Y;
            _w = w;
            _h = h;
            _r = region.Rotation;
            centerX = region.X;
            centerY = region.Y;
        }
        else if (unit.colliderTable.TryGetValue(_collider, out old) && old != userData)
        {
            unit.colliderTable[_collider] = userData;
        }
    }

    private void removeCollider()
    {
        if (_collider is null)
        {
            return;
        }
        if (unit != null)
        {
            unit.deleteFixture(_collider);
        }
        UnityEngine.Object.DestroyImmediate(_collider);
        _collider = null;
        _shapeOf = null;
    }

    public void stop()
    {
        removeCollider();
        unit = null;
        unitNode = null;
        slot = null;
        sa = null;
    }
}
