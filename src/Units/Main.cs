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
// ==== GObjectTweenExtension
public static class GObjectTweenExtension
{
    public static Sequence CreateSequence(this GObject target) { throw new System.NotImplementedException(); }
    public static Tween DoTweenFade(this GObject target, float alpha, float duration) { throw new System.NotImplementedException(); }
    public static Tween DoTweenMove(this GObject target, Vector2 to, float duration) { throw new System.NotImplementedException(); }
}

// ==== ReboundObjectDelegate
public interface ReboundObjectDelegate
{
    float reboundRadian();
    void reboundSucc();
}

// ==== SkillInterval
public class SkillInterval
{
    public EducationData mainData { get; set; }
    public EducationNode mainNode { get; set; }
    public Unit unit { get; set; }
    public UnitManager unitMgr { get; set; }
    public virtual bool isDone() { throw new System.NotImplementedException(); }
    public virtual void initialize(Dictionary<string, object> parameters) { throw new System.NotImplementedException(); }
    public virtual void startWithUnit(Unit unit) { throw new System.NotImplementedException(); }
    public virtual void stop() { throw new System.NotImplementedException(); }
    public virtual void triggerCollision() { throw new System.NotImplementedException(); }
    public virtual void update(float dt) { throw new System.NotImplementedException(); }
}

// ==== SkillManager
public class SkillManager
{
    public void beginContactWithBuoy(Contact contact) { throw new System.NotImplementedException(); }
    public void beginContactWithSpace(Contact contact) { throw new System.NotImplementedException(); }
    public void endContactWithBuoy(Contact contact) { throw new System.NotImplementedException(); }
    public void endContactWithSpace(Contact contact) { throw new System.NotImplementedException(); }
}

// ==== Unit
public class Unit
{
    public bool nodeExist { get; set; }
    public Dictionary<string, object> _config { get; set; }
    public EducationData mainData { get; set; }
    public EducationNode mainNode { get; set; }
    public GComponent node { get; set; }
    public SkillManager skillManager { get; set; }
    public UnitManager unitMgr { get; set; }
    protected virtual void Awake() { throw new System.NotImplementedException(); }
    protected virtual void createBody() { throw new System.NotImplementedException(); }
    protected virtual void createExtraParts() { throw new System.NotImplementedException(); }
    protected virtual void createNode() { throw new System.NotImplementedException(); }
    protected virtual void deleteBody() { throw new System.NotImplementedException(); }
    protected virtual void deleteExtraParts() { throw new System.NotImplementedException(); }
    protected virtual void deleteNode() { throw new System.NotImplementedException(); }
    protected virtual void OnDestroy() { throw new System.NotImplementedException(); }
    protected virtual void prepareCreate() { throw new System.NotImplementedException(); }
    public virtual void update(float dt) { throw new System.NotImplementedException(); }
    public void triggerSkillInterval(string skillName, string group, bool restart = false) { throw new System.NotImplementedException(); }
}

// ==== UnitManager
public class UnitManager
{
    public Stack<Fish> fishStack { get; set; }
    public Unit[] buoys { get; set; }
    public void checkCollisonFish(Rect rangeBox) { throw new System.NotImplementedException(); }
}

