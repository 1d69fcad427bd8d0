/*
 * Runs a single-actor prop start as a coroutine. The prop is told the actor's gender and started,
 * an optional start clip is played and waited out, the actor is placed on the prop's socket, and
 * control passes to CharacterStatePlayIdle along with both handlers. The canceled flag links Run
 * to Leave: it stays true until that hand-off, so leaving any earlier frees the prop and calls
 * cancelHandler.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Single-person prop start: the prop starts its play, the actor plays its start clip, is put on
/// the prop's socket and goes on to CharacterStatePlayIdle.
/// </summary>
public class CharacterStatePlayStart : CharacterState
{
    public CharacterStatePlayStart(TraitPropFXActorPlay traitActorPlay, Transform actionPoint, Core.Action playHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.PLAY_START)
    {
        this.traitActorPlay = traitActorPlay;
        this.actionPoint = actionPoint;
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
        character.GetComponent<CharacterShadow>().HideShadow();
        traitActorPlay.SetActorHint(character.Gender);
        traitActorPlay.Play();
        // The start clip is optional. With an empty name, or when the clip can't be loaded, there
        // is no wait and the actor is placed at once.
        if (!String.IsNullOrEmpty(traitActorPlay.actorStartClip)
            && traitActorPlay.EnsureActorAnimationLoaded(character, traitActorPlay.actorStartClip))
        {
            // 0.3 seconds are added to the clip length before the actor is placed, so a 1.2 s clip
            // waits 1.5 s.
            float duration = character.ChangeCharacterAnimation(traitActorPlay.actorAnimSet, traitActorPlay.actorStartClip, true) + 0.3f;
            yield return new StateWaitForSeconds(duration);
        }

        Transform socket = traitActorPlay.actionPoint.GetSocketPoint(actionPoint);
        // Without a socket, the actor keeps its current position, height and angle.
        if (socket != null)
        {
            character.SetPosition(MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, socket.position));
            // Height comes from the action point's own transform, not from the socket.
            character.SetHeight(traitActorPlay.actionPoint.transform.position.y);
            character.SetAngle(socket.eulerAngles.y);
            character.ForceUpdatePhysics();
        }

        canceled = false;
        character.ChangeState(new CharacterStatePlayIdle(traitActorPlay, playHandler, cancelHandler), true);
    }

    private TraitPropFXActorPlay traitActorPlay;
    private Transform actionPoint;
    private Core.Action playHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}
