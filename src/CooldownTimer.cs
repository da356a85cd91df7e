/*
 * Counts a duration up or down as the caller feeds frame deltas into Execute, and raises
 * CooldownFinished once the limit is reached. ADD grows currentTime from zero toward the given
 * time, while SUBTRACT shrinks it from the given time toward zero. Reaching the limit calls Stop,
 * which zeroes both values and sets STOPPED, so later Execute calls do nothing.
 */
using System;
using UnityEngine;

public class CooldownTimer
{
    public enum CoolDownState
    {
        INIT,
        RUNNING,
        PAUSED,
        STOPPED
    }

    public enum CoolDownType
    {
        ADD,
        SUBTRACT
    }

    private float coolDownTime;
    private float currentTime;

    public CooldownTimer (float time, CoolDownType type)
    {
        // A zero time returns early, leaving the enum defaults (ADD, INIT) and both times at zero,
        // so the first Execute finishes at once.
        if ( time == 0f )
        {
            Debug.LogError ("CooldownTimer constructor: time cannot be 0f!");
            return;
        }

        CooldownType = type;
        CurrentState = CoolDownState.INIT;

        if ( CooldownType == CoolDownType.ADD )
        {
            coolDownTime = time;
            currentTime = 0f;
        }

        else if ( CooldownType == CoolDownType.SUBTRACT )
        {
            coolDownTime = 0f;
            currentTime = time;
        }
    }

    public CoolDownType CooldownType { get; private set; }
    public CoolDownState CurrentState { get; private set; }

    private void OnCooldownFinished ()
    {
        if ( CooldownFinished != null )
            this.CooldownFinished ();
    }

    /// <summary>
    /// Starts with a do-nothing handler, so firing it works with no subscribers.
    /// </summary>
    public event CoolDownFinishedEventHandler CooldownFinished = new CoolDownFinishedEventHandler (() => { return; });

    public void Stop ()
    {
        this.CurrentState = CoolDownState.STOPPED;
        this.currentTime = 0f;
        this.coolDownTime = 0f;
    }

    public void Execute (float deltaTime)
    {
        if ( CurrentState != CoolDownState.PAUSED && CurrentState != CoolDownState.STOPPED )
        {
            if ( CooldownType == CoolDownType.ADD )
            {
                // The limit is checked before adding, so finishing takes one more call after
                // crossing it: with time 1 and deltas of 0.5, the third call fires the event.
                if ( currentTime >= coolDownTime )
                {
                    Stop ();
                    OnCooldownFinished ();
                }

                else
                {
                    currentTime += deltaTime;
                    CurrentState = CoolDownState.RUNNING;
                }
            }

            else if ( CooldownType == CoolDownType.SUBTRACT )
            {
                if ( currentTime <= coolDownTime )
                {
                    Stop ();
                    OnCooldownFinished ();
                }

                else
                {
                    currentTime -= deltaTime;
                    CurrentState = CoolDownState.RUNNING;

                }
            }
        }
    }

    public int GetCurrentTimeRounded ()
    {
        // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4; after Stop it returns
        // 0.
        return (int) Math.Round (currentTime, 0);
    }
}
