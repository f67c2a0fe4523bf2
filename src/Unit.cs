/*
 * UnitManager builds each unit through Unit.create, which sets the shared references and then runs
 * the creation hooks in a fixed order, and tears it down later through destroy. Each frame
 * UnitManager.update calls every fish and buoy, and the base Unit.update hands the time on to that
 * unit's SkillManager. A SkillManager keeps one SkillInterval per group name, makes each one by
 * reflection from a class name, feeds it the unit's config dictionary and drops it once isDone
 * reports true. Collisions reach skills through checkCollisonFish, which touches the fishes inside
 * a rectangle. The tween helpers wrap DOTween for FairyGUI objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using EducationUI;

// Units of the field (sheep, razors, the field itself), their skills and their manager.

public static class GObjectTweenExtension
{
    public static Sequence CreateSequence(this GObject target)
    {
        // The target is not used; the sequence is a fresh one with no link to the object.
        return DOTween.Sequence();
    }

    public static Tween DoTweenFade(this GObject target, float alpha, float duration)
    {
        // The getter is read when the tween starts, so the fade begins from whatever alpha the
        // object has at that moment.
        return DOTween.To(() => target.alpha, a => target.alpha = a, alpha, duration);
    }

    public static Tween DoTweenMove(this GObject target, Vector2 to, float duration)
    {
        return DOTween.To(() => target.xy, v => target.xy = v, to, duration);
    }
}

public interface ReboundObjectDelegate
{
    float reboundRadian();
    void reboundSucc();
}

/// <summary>
/// A behaviour run on a unit each frame until it is done or stopped.
/// </summary>
public class SkillInterval
{
    private bool _stopped;

    public Unit unit { get; private set; }
    public EducationNode mainNode { get { return unit.mainNode; } }
    public EducationData mainData { get { return unit.mainData; } }
    public UnitManager unitMgr { get { return unit.unitMgr; } }

    /// <summary>
    /// SkillManager calls this with the unit's config before startWithUnit, so unit is not yet set
    /// here.
    /// </summary>
    public virtual void initialize(Dictionary<string, object> parameters)
    {
    }

    public virtual void startWithUnit(Unit unit)
    {
        this.unit = unit;
        // Cleared so an instance can be started again after a stop.
        _stopped = false;
    }

    public virtual void update(float dt)
    {
    }

    public virtual bool isDone()
    {
        return _stopped;
    }

    public virtual void stop()
    {
        _stopped = true;
    }

    public virtual void triggerCollision()
    {
    }
}

/// <summary>
/// The skills of one unit, one a group; a skill is made from its class name.
/// </summary>
public class SkillManager
{
    private readonly Unit _unit;
    private readonly Dictionary<string, SkillInterval> _skills = new Dictionary<string, SkillInterval>();

    public SkillManager(Unit unit)
    {
        _unit = unit;
    }

    public void trigger(string skillName, string group, bool restart)
    {
        SkillInterval old;
        if (_skills.TryGetValue(group, out old))
        {
            // Compared with the short class name: trigger("Run", "move", false) while a Run skill
            // holds "move" does nothing, while another name or restart true stops it and starts a
            // new one.
            if (!restart && old.GetType().Name == skillName)
            {
                return;
            }
            old.stop();
        }
        // Type.GetType throws when the name is not found; a name without an assembly resolves only
        // in the calling assembly or the core library, and the class needs a parameterless
        // constructor.
        var skill = (SkillInterval)Activator.CreateInstance(Type.GetType(skillName, true));
        skill.initialize(_unit._config);
        skill.startWithUnit(_unit);
        _skills[group] = skill;
    }

    public void update(float dt)
    {
        // Iterating a copy lets finished skills be removed, and lets a skill trigger others during
        // its update.
        foreach (var pair in _skills.ToArray())
        {
            pair.Value.update(dt);
            if (pair.Value.isDone())
            {
                _skills.Remove(pair.Key);
            }
        }
    }

    public void triggerCollision()
    {
        foreach (var skill in _skills.Values.ToArray())
        {
            skill.triggerCollision();
        }
    }

    public void stopAll()
    {
        foreach (var skill in _skills.Values.ToArray())
        {
            skill.stop();
        }
        _skills.Clear();
    }

    // Fish and Buoy pass their contacts here; no skill handles a contact, so nothing is forwarded.
    public void beginContactWithBuoy(Contact contact)
    {
    }

    public void beginContactWithSpace(Contact contact)
    {
    }

    public void endContactWithBuoy(Contact contact)
    {
    }

    public void endContactWithSpace(Contact contact)
    {
    }
}

/// <summary>
/// A thing on the field. UnitManager creates it: Awake, prepareCreate, createNode,
/// createExtraParts, createBody; destroy runs the delete twins, then OnDestroy.
/// </summary>
public class Unit
{
    /// <summary>
    /// The dictionary given to create; every skill triggered on this unit receives it in
    /// initialize.
    /// </summary>
    public Dictionary<string, object> _config { get; set; }
    public GComponent node { get; set; }
    public bool nodeExist { get; set; }
    public EducationNode mainNode { get; private set; }
    public EducationData mainData { get; private set; }
    public UnitManager unitMgr { get; private set; }
    public SkillManager skillManager { get; private set; }

    public void create(UnitManager manager, Dictionary<string, object> config)
    {
        unitMgr = manager;
        mainNode = manager.mainNode;
        mainData = manager.mainData;
        _config = config;
        skillManager = new SkillManager(this);
        // The references are set before the hooks, so Awake and the create hooks may use mainNode,
        // mainData, unitMgr and skillManager.
        Awake();
        prepareCreate();
        createNode();
        createExtraParts();
        createBody();
    }

    public void destroy()
    {
        // Skills stop first so none updates on parts being deleted; the delete hooks then run in
        // the reverse of the create order.
        skillManager.stopAll();
        deleteBody();
        deleteExtraParts();
        // deleteNode runs only when a subclass has set nodeExist to true.
        if (nodeExist)
        {
            deleteNode();
        }
        nodeExist = false;
        OnDestroy();
    }

    protected virtual void Awake()
    {
    }

    protected virtual void prepareCreate()
    {
    }

    protected virtual void createNode()
    {
    }

    protected virtual void createExtraParts()
    {
    }

    protected virtual void createBody()
    {
    }

    protected virtual void deleteBody()
    {
    }

    protected virtual void deleteExtraParts()
    {
    }

    protected virtual void deleteNode()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void update(float dt)
    {
        // An override that skips base.update stops this unit's skills from running.
        skillManager.update(dt);
    }

    public void triggerSkillInterval(string skillName, string group, bool restart = false)
    {
        skillManager.trigger(skillName, group, restart);
    }
}

/// <summary>
/// The units of one scene: the field (Space), the sheep and the razors.
/// </summary>
public class UnitManager
{
    private readonly List<Fish> _fishes = new List<Fish>();
    private readonly List<Buoy> _buoys = new List<Buoy>();

    public EducationNode mainNode { get; private set; }
    public EducationData mainData { get; private set; }
    public Space space { get; private set; }
    public Stack<Fish> fishStack { get; } = new Stack<Fish>();
    /// <summary>
    /// Rebuilt as a new array on every addBuoy; update loops over this copy.
    /// </summary>
    public Unit[] buoys { get; private set; } = new Unit[0];

    public UnitManager(EducationNode mainNode, EducationData mainData)
    {
        this.mainNode = mainNode;
        this.mainData = mainData;
        space = create<Space>(new Dictionary<string, object>());
    }

    private T create<T>(Dictionary<string, object> config) where T : Unit, new()
    {
        var unit = new T();
        unit.create(this, config);
        return unit;
    }

    /// <summary>
    /// A parked sheep is taken again before a new one is made.
    /// </summary>
    public Fish addFish(FishData data, Vector2 pos)
    {
        var config = new Dictionary<string, object> { { "data", data }, { "pos", pos } };
        Fish fish;
        if (fishStack.Count > 0)
        {
            fish = fishStack.Pop();
            // resume reuses the parked fish with the new data and position instead of running the
            // create hooks, and the fish is not added to the list again.
            fish.resume(config);
        }
        else
        {
            fish = create<Fish>(config);
            _fishes.Add(fish);
        }
        return fish;
    }

    public Buoy addBuoy(BuoyData data)
    {
        var buoy = create<Buoy>(new Dictionary<string, object> { { "data", data } });
        _buoys.Add(buoy);
        buoys = _buoys.ToArray();
        return buoy;
    }

    public bool hasBuoy(BuoyData data)
    {
        return _buoys.Exists(b => b.buoyData == data);
    }

    public void update(float dt)
    {
        foreach (var fish in _fishes)
        {
            fish.update(dt);
        }
        foreach (var buoy in buoys)
        {
            buoy.update(dt);
        }
    }

    /// <summary>
    /// Every sheep standing inside the box is touched; only a grown one pays.
    /// </summary>
    public void checkCollisonFish(Rect rangeBox)
    {
        foreach (var fish in _fishes)
        {
            // Rect.Contains includes the minimum edges but not the maximum ones: with x 0 and
            // width 100, a fish at x 0 is inside and one at x 100 is not. The box must be in the
            // coordinates of the fish nodes' parent.
            if (fish.enable && rangeBox.Contains(fish.node.xy))
            {
                fish.skillManager.triggerCollision();
            }
        }
    }

    public void clear()
    {
        foreach (var buoy in _buoys)
        {
            buoy.destroy();
        }
        foreach (var fish in _fishes)
        {
            fish.destroy();
        }
        space.destroy();
        _buoys.Clear();
        _fishes.Clear();
        fishStack.Clear();
        buoys = new Unit[0];
    }
}
