/*
 * Runs the idle stage of a single-actor prop performance. When the prop is active, it plays the
 * actor's idle clip if one is set and loadable, then waits 0.3 seconds. It then clears the
 * canceled flag and calls the play handler. If the prop does not loop its idle, it moves straight
 * to the play end state at the front end point. Leaving before the flag is cleared counts as a
 * cancel: the cancel handler runs and the prop is released.
 */
using QuavaRix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatePlayIdle : CharacterState
{
    public CharacterStatePlayIdle(TraitPropFXActorPlay traitActorPlay, Core.Action playHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.PLAY_IDLE)
    {
        this.traitActorPlay = traitActorPlay;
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
        // With an inactive prop nothing happens, and a later Leave still counts as a cancel.
        if (GOHelper.IsActive(traitActorPlay))
        {
            if (!String.IsNullOrEmpty(traitActorPlay.actorIdleClip))
            {
                if (traitActorPlay.EnsureActorAnimationLoaded(character, traitActorPlay.actorIdleClip))
                {
                    character.ChangeCharacterAnimation(traitActorPlay.actorAnimSet, traitActorPlay.actorIdleClip, reset, false);
                    yield return new StateWaitForSeconds(0.3f);
                }
            }
            canceled = false;
            if(playHandler != null)
                playHandler();
            if (!traitActorPlay.loopIdle)
                character.ChangeState(new CharacterStatePlayEnd(traitActorPlay, traitActorPlay.actionPoint.GetEndPoint(character, PropActionPointDirection.Front)));
        }
    }

    private TraitPropFXActorPlay traitActorPlay;
    private Core.Action playHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}
