using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using EducationUI;
using CommonUI;
using UnityEngine.Purchasing;
using Google.Protobuf.Reflection;
// ==== DataUtils
public class DataUtils
{
    public static MethodInfo getMethod(object target, string name, bool oneArg) { throw new System.NotImplementedException(); }
    public static MethodInfo getMethod(object target, string name, object[] ps) { throw new System.NotImplementedException(); }
    public ContactPoint2D[] popContactPoint2D() { throw new System.NotImplementedException(); }
    public ExtendList<Collider2D> popCollider2D() { throw new System.NotImplementedException(); }
    public ExtendList<SkeletonPartFixture> popSaPartFixture() { throw new System.NotImplementedException(); }
    public ExtendList<SkeletonPartGroup> popSaPartGroup() { throw new System.NotImplementedException(); }
    public string getBeginContact(string unitType) { throw new System.NotImplementedException(); }
    public string getEndContact(string unitType) { throw new System.NotImplementedException(); }
    public string getPresolveContact(string unitType) { throw new System.NotImplementedException(); }
    public void pushCollider2D(ExtendList<Collider2D> list) { throw new System.NotImplementedException(); }
    public void pushContactPoint2D(ContactPoint2D[] contacts) { throw new System.NotImplementedException(); }
    public void pushSaPartFixture(ExtendList<SkeletonPartFixture> list, bool clear) { throw new System.NotImplementedException(); }
    public void pushSaPartGroup(ExtendList<SkeletonPartGroup> list, bool clear) { throw new System.NotImplementedException(); }
}

// ==== SkeletonPartFixture
public class SkeletonPartFixture
{
    public static string getBodyUserData(string groupName, string attachmentName) { throw new System.NotImplementedException(); }
    public BodyUnit unit { get; set; }
    public bool colliderExist { get; set; }
    public bool continuous { get; set; }
    public float centerX { get; set; }
    public float centerY { get; set; }
    public SkeletonAnimation sa { get; set; }
    public Slot slot { get; set; }
    public string bodyUserData { get; set; }
    public string forceBodyUserData { get; set; }
    public string name { get; set; }
    public UnitNode unitNode { get; set; }
    public void stop() { throw new System.NotImplementedException(); }
    public void updateFixture(float dt) { throw new System.NotImplementedException(); }
}

