// BodyUnit bodies and fixtures, contacts routed by unit type, velocity, skeleton collider parts.
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    // A sheep-like unit: its node is given, its fixtures come from the node's graphs.
    class Sheep : BodyUnit
    {
        /// <summary>
        /// Stands in for the unit's display node, so tests can add graphs or set scale before
        /// Build.
        /// </summary>
        public GComponent testNode = new GComponent();
        /// <summary>
        /// Contact handlers append here so tests can check which ones ran and in what order.
        /// </summary>
        public List<string> log = new List<string>();
        public override string unitType => "Sheep";
        protected override float mass => 2f;
        protected override float gravityScale => 0.5f;
        public override RigidbodyType2D bodyType { get => RigidbodyType2D.Dynamic; }
        /// <summary>
        /// The base createNode runs first, then testNode replaces its node and nodeExist is set.
        /// </summary>
        protected override void createNode() { base.createNode(); node = testNode; nodeExist = true; }
        protected override void createFixture() { createFixtureByNode(); }
        /// <summary>
        /// Found by the other unit's type: contacts with a unit of type Buoy reach the WithBuoy
        /// handlers, which log the other collider's name and the contact point.
        /// </summary>
        void beginContactWithBuoy(Contact c) { log.Add("begin " + c.otherColliderName + " " + c.contactPoint); }
        void presolveContactWithBuoy(Contact c) { log.Add("stay"); }
        /// <summary>
        /// Builds with a new UnitManager over a new EducationNode and empty settings.
        /// </summary>
        public Sheep Build() { create(new UnitManager(new EducationUI.EducationNode(), null), new Dictionary<string, object>()); return this; }
    }
    /// <summary>
    /// Its type Buoy is what routes a Sheep's contacts with it to the WithBuoy handlers.
    /// </summary>
    class Razor : Sheep { public override string unitType => "Buoy"; }

    static T Make<T>() where T : Sheep, new() => (T)new T().Build();

    /// <summary>
    /// Despite the name, points must match exactly, and the length check catches extra points that
    /// Zip alone would ignore.
    /// </summary>
    static void Near(Vector2[] want, Vector2[] got) => Assert.True(want.Zip(got, (a, b) => a == b).All(x => x) && want.Length == got.Length);
    static ContactPoint2D At(float x, float y) => new ContactPoint2D { point = new Vector2(x, y) };

    [Fact]
    public void BodyAndFixturesFromNodeGraphs()
    {
        TestGame.Reset();
        var sheep = new Sheep();
        var poly = new GGraph { name = "polygon1" };
        poly.SetXY(10, 20); poly.SetSize(40, 20); poly.rotation = 90;
        var circle = new GGraph { name = "circleA" };
        circle.SetXY(5, 6); circle.SetSize(30, 10);
        sheep.testNode.AddChild(poly); sheep.testNode.AddChild(circle); sheep.testNode.AddChild(new GGraph { name = "mark" });
        sheep.Build();

        var body = sheep.gameObject.GetComponent<Rigidbody2D>();
        Assert.Same(body, sheep.body);
        // The body takes mass, gravity scale and body type from the overrides and has rotation
        // frozen.
        Assert.Equal((2f, 0.5f, RigidbodyType2D.Dynamic, true), (body.mass, body.gravityScale, body.bodyType, body.freezeRotation));
        // polygon1 at (10, 20), 40 by 20, rotated 90, gives offset (10, -20) with y flipped and a
        // half-size 20 by 10 box turned by -π/2; circleA, 30 wide, gives radius 15, offset (5, -6)
        // and a trigger; mark, with neither prefix, gets no collider.
        var pc = sheep.colliderTable.Keys.OfType<PolygonCollider2D>().Single();
        var cc = sheep.colliderTable.Keys.OfType<CircleCollider2D>().Single();
        Assert.Equal(2, sheep.colliderTable.Count);
        Assert.Equal(new Vector2(10, -20), pc.offset);
        Near(RigidHelper.getPoints(20, 10, -Mathf.PI / 2), pc.GetPath(0));
        Assert.Equal((15f, new Vector2(5, -6), true), (cc.radius, cc.offset, cc.isTrigger));

        var kept = sheep.createFixture(new PolygonCollider2DShape(1, 1), "a", sheep.gameObject, true);
        var b = sheep.createFixture(new CircleCollider2DShape(1), "b");
        // Only fixtures named in the list take the new sensor value; b stays a trigger.
        sheep.updateFixturesSensor(false, new List<string> { "a" });
        Assert.Equal((false, true), (kept.isTrigger, b.isTrigger));

        // destroyAllFixtures(false) destroys the node-made colliders and b but spares kept, which
        // stays in colliderTable under a; Unity's bool test is false for destroyed objects.
        sheep.destroyAllFixtures(false);
        Assert.True(kept);
        Assert.False(pc || cc || b);
        Assert.Equal("a", sheep.colliderTable.Values.Single()); // kept stays registered
        // destroy removes the rest, kept included.
        sheep.destroy();
        Assert.False(kept);
    }

    [Fact]
    public void ContactsCallHandlerNamedAfterOtherUnitType()
    {
        TestGame.Reset();
        var sheep = Make<Sheep>();
        var razor = Make<Razor>();
        var blade = razor.createFixture(new CircleCollider2DShape(5), "blade");
        var go = sheep.gameObject;

        // The collision logs once with the mean of its two contact points, (0, 0) and (2, 4)
        // giving (1, 2, 0); the trigger enter logs a zero point, stay reaches presolve, and exit
        // finds no handler and does nothing.
        go.SendMessage("OnCollisionEnter2D", new Collision2D { collider = blade, contacts = new[] { At(0, 0), At(2, 4) } });
        go.SendMessage("OnTriggerEnter2D", blade);
        go.SendMessage("OnTriggerStay2D", blade);
        go.SendMessage("OnTriggerExit2D", blade);              // no endContactWithBuoy: skipped
        // The razor is hit by a sheep fixture, so the lookup is for beginContactWithSheep, which
        // neither class defines, and nothing is logged.
        razor.gameObject.SendMessage("OnTriggerEnter2D", sheep.createFixture(new CircleCollider2DShape(1)));  // no beginContactWithSheep
        Assert.Equal(new[] { "begin blade (1.00, 2.00, 0.00)", "begin blade (0.00, 0.00, 0.00)", "stay" }, sheep.log);
        Assert.Empty(razor.log);
    }

    /// <summary>
    /// Supplies the heading the rebound object asks for and counts each bounce it reports.
    /// </summary>
    class Heading : ReboundObjectDelegate
    {
        public float radian;
        public int bounces;
        public float reboundRadian() { return radian; }
        public void reboundSucc() { bounces++; }
    }

    [Fact]
    public void ReboundStopsAfterConfiguredCount()
    {
        var heading = new Heading { radian = Mathf.PI };   // moving left, into the left edge
        // A count of 1, given as a long, allows a single rebound: the later contact with the right
        // edge must not call reboundSucc again.
        var rebound = new ReboundObject(new Dictionary<string, object> { ["count"] = 1L }) { listener = heading };
        rebound.start();
        rebound.checkContactSpace(HashCode.Left);
        rebound.update(0);
        heading.radian = 0;                                 // then right, into the right edge
        rebound.checkContactSpace(HashCode.Right);
        rebound.update(0);
        Assert.Equal(1, heading.bounces);
    }

    [Fact]
    public void VelocityActsOnBodyAndFacing()
    {
        TestGame.Reset();
        var sheep = Make<Sheep>();
        sheep.testNode.scaleX = 2;
        sheep.updateLinearVelocity(-300, 0);
        // Velocity given in node units reaches the body divided by 100, -300 becoming -3.
        Assert.Equal(new Vector2(-3, 0), sheep.body.velocity);
        // Moving left turns scale 2 into -2: the size is kept and the sign follows the x velocity.
        sheep.updateScaleXByLinearVelocity();
        Assert.Equal(-2, sheep.testNode.scaleX);

        // The property writes straight to the body, and a zero x velocity leaves the facing
        // unchanged.
        sheep.velocity = new Vector2(0, 5);
        sheep.updateScaleXByLinearVelocity();
        Assert.Equal((-2f, new Vector2(0, 5)), (sheep.testNode.scaleX, sheep.body.velocity));
    }

    [Fact]
    public void SkeletonGroupBuildsPartsPerAttachmentAndRebuilds()
    {
        TestGame.Reset();
        var sheep = Make<Sheep>();
        sheep.testNode.SetXY(100, 50);
        var sa = new GameObject("sa").AddComponent<SkeletonAnimation>();
        var head = new Slot { Attachment = new RegionAttachment("polygon_head") { X = 10, Width = 20, Height = 10, Rotation = 90 } };
        var tail = new Slot { Attachment = new RegionAttachment("polygon_tail") { X = 30, Y = 4, Width = 4, Height = 4 } };
        // Only attachments named with the polygon_ prefix become parts, keyed by the rest of the
        // name; hat and the empty slot are skipped.
        sa.skeleton.DrawOrder.AddRange(new[] { head, tail, new Slot { Attachment = new RegionAttachment("hat") }, new Slot() });
        var skBody = new UnitSkeletonBody(sheep);
        skBody.addGroup(sa);
        skBody.update(0.02f);

        var parts = sheep.colliderTable.Where(p => p.Value != null).ToDictionary(p => p.Value, p => (PolygonCollider2D)p.Key);
        Assert.Equal(new[] { "head", "tail" }, parts.Keys.OrderBy(k => k));
        // Unlike node graphs, the attachment's y and rotation go in unflipped: offset (10, 0) and
        // a half-size 10 by 5 box turned by +π/2.
        Assert.Equal(new Vector2(10, 0), parts["head"].offset);
        Near(RigidHelper.getPoints(10, 5, Mathf.PI / 2), parts["head"].GetPath(0));
        // Matches the node position plus the mean of the part offsets: (100, 50) + ((10, 0) + (30,
        // 4)) / 2 = (120, 52).
        Assert.Equal(new Vector3(120, 52), skBody.getCenter());

        var headAtt = head.Attachment;
        head.Attachment = tail.Attachment = null;
        // With no attachments left, every part collider is removed and the centre falls back to
        // the node position.
        skBody.update(0.1f);
        Assert.Empty(sheep.colliderTable);
        Assert.Equal(new Vector3(100, 50), skBody.getCenter());
        skBody.update(0.1f);                                   // no part has a collider: the group starts over

        head.Attachment = headAtt;
        // After the restart a part waits out prepareTime, so two 0.3 s steps are needed to bring
        // back the head collider alone.
        skBody.update(0.3f);
        Assert.Empty(sheep.colliderTable);                     // still waiting out prepareTime
        skBody.update(0.3f);
        Assert.Equal("head", sheep.colliderTable.Values.Single());

        // Removing all groups clears the colliders and leaves nothing in the shared DataUtils
        // pool.
        skBody.removeAllGroup();
        Assert.Empty(sheep.colliderTable);
        Assert.Empty(SingletonData<DataUtils>.Instance.popSaPartGroup());
    }
}
