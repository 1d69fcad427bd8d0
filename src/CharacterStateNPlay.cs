/*
 * Drives a character through a prop performance as a chain of states: ready, hold, start, idle and
 * end. Each state finds its actor's clip set from the character's occupant index at the prop's
 * action point. It loads and plays the matching clip when one is configured, then moves to the
 * next state itself or waits to be moved. The ready, hold, start and idle states share one rule: a
 * canceled flag starts true and is cleared only on a normal hand-off. Leaving early therefore
 * calls the cancel handler and frees the prop. The play and cancel handlers are passed unchanged
 * from state to state.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// First stage. It starts the prop's playback, then moves to hold, either after the ready clip or
/// as soon as ChangeToHold is called.
/// </summary>
public class CharacterStateNPlayReady : CharacterState
{
    public CharacterStateNPlayReady(TraitPropFXNActorPlay traitNActorPlay, Core.Action playHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.NPLAY_READY)
    {
        this.traitNActorPlay = traitNActorPlay;
        this.playHandler = playHandler;
        this.cancelHandler = cancelHandler;
    }

    public override void Leave()
    {
        // Ready, hold and idle call the cancel handler before releasing the prop, while the start
        // state releases the prop first.
        if (canceled)
        {
            if (cancelHandler != null)
                cancelHandler();
            character.UnoccupyProp();
        }
        base.Leave();
    }
    
    public override IEnumerator Run()
    {
        character.GetComponent<CharacterShadow>().HideShadow();
        traitNActorPlay.Play();
        // The occupant index picks this character's entry in actorPlaySets, so the second occupant
        // (index 1) uses actorPlaySets[1].
        int index = traitNActorPlay.actionPoint.GetOccupantIndex(character);
        TraitPropFXNActorPlay.ActorPlay actorPlaySet = traitNActorPlay.actorPlaySets[index];
        if (!String.IsNullOrEmpty(actorPlaySet.readyClip))
        {
            // If the clip name is empty or the clip cannot be loaded, there is no wait and the
            // state goes straight to hold.
            if (traitNActorPlay.EnsureActorAnimationLoaded(character, actorPlaySet.animSet, actorPlaySet.readyClip))
            {
                // Waits the clip length plus 0.3 seconds.
                float duration = character.ChangeCharacterAnimation(actorPlaySet.animSet, actorPlaySet.readyClip) + 0.3f;
                yield return new StateWaitForSeconds(duration);
            }
        }
        canceled = false;
        character.ChangeState(new CharacterStateNPlayHold(traitNActorPlay, playHandler, cancelHandler), true);
    }
    
    /// <summary>
    /// Lets outside code cut the ready clip short; it clears the flag and switches to hold exactly
    /// as the end of Run does.
    /// </summary>
    public void ChangeToHold()
    {
        canceled = false;
        character.ChangeState(new CharacterStateNPlayHold(traitNActorPlay, playHandler, cancelHandler), true);
    }

    private TraitPropFXNActorPlay traitNActorPlay;
    private Core.Action playHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}

/// <summary>
/// Holds the pose until Unhold is called; Run starts the hold clip but never changes state itself.
/// </summary>
public class CharacterStateNPlayHold : CharacterState
{
    public CharacterStateNPlayHold(TraitPropFXNActorPlay traitNActorPlay, Core.Action playHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.NPLAY_HOLD)
    {
        this.traitNActorPlay = traitNActorPlay;
        this.playHandler = playHandler;
        this.cancelHandler = cancelHandler;
    }

    public override void Leave()
    {
        if (canceled)
        {
            if (cancelHandler != null)
                cancelHandler();
            character.UnoccupyProp();
        }
        base.Leave();
    }

    public override IEnumerator Run()
    {
        // If the prop is no longer active, no clip is played and the character just stays in this
        // state.
        if (GOHelper.IsActive(traitNActorPlay))
        {
            character.GetComponent<CharacterShadow>().HideShadow();
            int index = traitNActorPlay.actionPoint.GetOccupantIndex(character);
            TraitPropFXNActorPlay.ActorPlay actorPlaySet = traitNActorPlay.actorPlaySets[index];
            if (!String.IsNullOrEmpty(actorPlaySet.holdClip))
            {
                if (traitNActorPlay.EnsureActorAnimationLoaded(character, actorPlaySet.animSet, actorPlaySet.holdClip))
                {
                    character.ChangeCharacterAnimation(actorPlaySet.animSet, actorPlaySet.holdClip);
                    yield return new StateWaitForSeconds(0.3f);
                }
            }
        }
    }
    
    /// <summary>
    /// Only a call with cancel false moves on to the start state. With cancel true nothing happens
    /// here, and the flag stays set, so a later Leave counts as cancelled.
    /// </summary>
    public void Unhold(bool cancel = false)
    {
        if (!cancel)
        {
            canceled = false;
            character.ChangeState(new CharacterStateNPlayStart(traitNActorPlay, playHandler, cancelHandler), true);
        }
    }

    private TraitPropFXNActorPlay traitNActorPlay;
    private Core.Action playHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}

/// <summary>
/// Plays the optional start clip, waits its length plus 0.3 seconds, then moves to the idle state.
/// </summary>
public class CharacterStateNPlayStart : CharacterState
{
    public CharacterStateNPlayStart(TraitPropFXNActorPlay traitNActorPlay, Core.Action playHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.NPLAY_START)
    {
        this.traitNActorPlay = traitNActorPlay;
        this.playHandler = playHandler;
        this.cancelHandler = cancelHandler;
    }
    
    public override void Leave()
    {
        if (canceled)
        {
            character.UnoccupyProp();
            if (cancelHandler != null)
                cancelHandler();
        }
        base.Leave();
    }
    
    public override IEnumerator Run()
    {
        int index = traitNActorPlay.actionPoint.GetOccupantIndex(character);
        TraitPropFXNActorPlay.ActorPlay actorPlaySet = traitNActorPlay.actorPlaySets[index];
        if (!String.IsNullOrEmpty(actorPlaySet.startClip))
        {
            if (traitNActorPlay.EnsureActorAnimationLoaded(character, actorPlaySet.animSet, actorPlaySet.startClip))
            {
                float duration = character.ChangeCharacterAnimation(actorPlaySet.animSet, actorPlaySet.startClip) + 0.3f;
                yield return new StateWaitForSeconds(duration);
            }
        }
        canceled = false;
        character.ChangeState(new CharacterStateNPlayIdle(traitNActorPlay, playHandler, cancelHandler), true);
    }

    private TraitPropFXNActorPlay traitNActorPlay;
    private Core.Action playHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}

/// <summary>
/// Last looping stage: once the idle clip has started, it reports success through playHandler.
/// </summary>
public class CharacterStateNPlayIdle : CharacterState
{
    public CharacterStateNPlayIdle(TraitPropFXNActorPlay traitNActorPlay, Core.Action playHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.NPLAY_IDLE)
    {
        this.traitNActorPlay = traitNActorPlay;
        this.playHandler = playHandler;
        this.cancelHandler = cancelHandler;
    }
    
    public override void Leave()
    {
        if (canceled)
        {
            if (cancelHandler != null)
                cancelHandler();
            character.UnoccupyProp();
        }
        base.Leave();
    }
    
    public override IEnumerator Run()
    {
        int index = traitNActorPlay.actionPoint.GetOccupantIndex(character);
        TraitPropFXNActorPlay.ActorPlay actorPlaySet = traitNActorPlay.actorPlaySets[index];
        if (!String.IsNullOrEmpty(actorPlaySet.idleClip))
        {
            if (traitNActorPlay.EnsureActorAnimationLoaded(character, actorPlaySet.animSet, actorPlaySet.idleClip))
            {
                character.ChangeCharacterAnimation(actorPlaySet.animSet, actorPlaySet.idleClip);
                yield return new StateWaitForSeconds(0.3f);
            }
        }
        // Cleared before playHandler runs, so leaving from here no longer counts as a cancel, even
        // if the handler itself changes state.
        canceled = false;
        if (playHandler != null)
            playHandler();
        // When the prop does not loop its idle, its playback stops right after the handler runs,
        // but the character stays in this state.
        if (!traitNActorPlay.loopIdle)
            traitNActorPlay.Stop();
    }

    private TraitPropFXNActorPlay traitNActorPlay;
    private Core.Action playHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}

/// <summary>
/// Leaves the prop through a given end transform; matching that transform against each point's end
/// finds the actor set.
/// </summary>
public class CharacterStateNPlayEnd : CharacterState
{
    public CharacterStateNPlayEnd(TraitPropFXNActorPlay traitNActorPlay, Transform actionPoint)
        : base(E_CHARACTER_STATE.NPLAY_END)
    {
        this.traitNActorPlay = traitNActorPlay;
        this.actionPoint = actionPoint;
    }
    
    public override void Enter()
    {
        // Stays -1 when no point's end equals actionPoint, so the lookup below requires that a
        // match exists.
        int index = -1;
        for (int i = 0; i < traitNActorPlay.actionPoint.points.Length; ++i)
        {
            if (traitNActorPlay.actionPoint.points[i].end == actionPoint)
            {
                index = i;
                break;
            }
        }
        actorPlaySet = traitNActorPlay.actorPlaySets[index];
        character.GetEndActionPoint(traitNActorPlay.actionPoint, actionPoint, out endPos, out endEulerAngles);
    }
    
    public override void Leave()
    {
        character.UnoccupyProp();
        // Drops the actor's animation set only when a set name is given.
        if (!String.IsNullOrEmpty(actorPlaySet.animSet))
            character.RemoveAnimSet(actorPlaySet.animSet);
        // Same placement as the lie end state: the end position is converted to logic coordinates,
        // the yaw is applied, physics is forced and the network dirty state is cleared.
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, endPos);
        character.SetPosition(logicPos);
        character.SetAngle(endEulerAngles.y);
        character.ForceUpdatePhysics();
        CharacterNetSync netSync = character.GetComponent<CharacterNetSync>();
        if (netSync != null)
            netSync.ClearDirty();
    }
    
    public override IEnumerator Run()
    {
        // If the prop is inactive, the end clip is skipped, but the shadow and the switch to idle
        // still happen.
        if (GOHelper.IsActive(traitNActorPlay))
        {
            if (!String.IsNullOrEmpty(actorPlaySet.endClip))
            {
                if (traitNActorPlay.EnsureActorAnimationLoaded(character, actorPlaySet.animSet, actorPlaySet.endClip))
                {
                    float duration = character.ChangeCharacterAnimation(actorPlaySet.animSet, actorPlaySet.endClip) + 0.3f;
                    yield return new StateWaitForSeconds(duration);
                }
            }
        }
        character.GetComponent<CharacterShadow>().ShowShadow();
        character.ChangeState(new CharacterStateIdle(), true);
    }

    private TraitPropFXNActorPlay traitNActorPlay;
    private Transform actionPoint;

    private TraitPropFXNActorPlay.ActorPlay actorPlaySet;
    
    private Vector3 endPos;
    private Vector3 endEulerAngles;
}
