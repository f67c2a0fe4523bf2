/*
 * Runs a fish's cycle as a state machine. The fish waits in Stay for a collision; a hit pays out
 * gold and plays the cut animation, ResumeStay then holds for a time based on the fish's speed,
 * and Resume plays the grow animation before returning to Stay. Setting status resets the timer
 * and starts that state's animation, whose returned length becomes the delay. update advances the
 * timer and steps to the next state. Only Stay reacts to collisions, so a fish pays once per
 * cycle.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class FishLocus : Locus
{
    private int _collisionIndex;

    private FishLocusStatus _status;

    private float _currentDelay;
    private float _delay;

    private FishLocusStatus status
    {
        get
        {
            return this._status;
        }
        set
        {
            // Re-assigning the current state does not restart its timer or animation.
            if (this._status == value)
                return;

            this._status = value;

            this._currentDelay = 0;
            Fish fish = (Fish)this.unit;
            EducationUI.FishNode node = fish.node as EducationUI.FishNode;

            // Stay has no delay; it ends only through triggerCollision.
            if (this._status == FishLocusStatus.Stay)
            {

            } else if (this._status == FishLocusStatus.Resume)
            {
                this._delay = node.playGrowAni();
            }
            else if (this._status == FishLocusStatus.Cut)
            {
                node.playDropAni();
                this._delay = node.playCutAni();
            }
            else if (this._status == FishLocusStatus.ResumeStay)
            {
                node.playGrowHoldAni();
                // The hold lasts speed divided by multipleSpeed; for example, speed 6 and
                // multipleSpeed 2 give 3 seconds.
                this._delay = (float)fish.fishData.speed / EducationUI.EducationNode.Instance.mainData.multipleSpeed;
            }            
        }
    }

    public override void initialize(Dictionary<string, object> parameters)
    {
        base.initialize(parameters);
    }

    public override void startWithUnit(Unit unit)
    {
        base.startWithUnit(unit);

        // Random facing: index 0 keeps scaleX at 1, and the other index mirrors the fish.
        int index = IntConvert.toCCRandomIndex(2);
        this.unit.node.scaleX = (index == 0 ? 1 : -1);

        this.status = FishLocusStatus.Stay;
    }

    public override void update(float dt)
    {
        base.update(dt);

        if (this._status == FishLocusStatus.Resume)
        {
            this._currentDelay += dt;
            if (this._currentDelay >= this._delay)
            {
                this.status = FishLocusStatus.Stay;
            }
        }
        else if (this._status == FishLocusStatus.Cut)
        {
            this._currentDelay += dt;
            if (this._currentDelay >= this._delay)
            {
                this.status = FishLocusStatus.ResumeStay;
            }
        }
        else if (this._status == FishLocusStatus.ResumeStay)
        {
            this._currentDelay += dt;
            if (this._currentDelay >= this._delay)
            {
                this.status = FishLocusStatus.Resume;
            }
        }
    }

    public override void stop()
    {
        base.stop();
    }

    private void touchEvent()
    {
        Fish fish = (Fish)this.unit;
        // The payout is output times multipleOutput; for example, 10 × 1.5 gives 15 gold.
        double value = fish.fishData.output * this.mainData.multipleOutput;
        this.mainData.outputAddGold(value, false, false);
        this.mainNode.topNode.playDropGoldAni(value);
        this.status = FishLocusStatus.Cut;
    }

    public override void triggerCollision()
    {
        base.triggerCollision();

        // Collisions during Cut, ResumeStay or Resume are ignored.
        if (this._status == FishLocusStatus.Stay)
            this.touchEvent();
    }
}
