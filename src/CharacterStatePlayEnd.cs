using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Ends a single-person prop play: the prop plays its end, the actor its end clip, and on leave
/// the character is put at the given end point and the prop is freed.
/// </summary>
public class CharacterStatePlayEnd : CharacterState
{
    public CharacterStatePlayEnd(TraitPropFXActorPlay traitActorPlay, Transform actionPoint, Core.Action endHandler = null)
        : base(E_CHARACTER_STATE.PLAY_END)
    {
        this.traitActorPlay = traitActorPlay;
        this.actionPoint = actionPoint;
        this.endHandler = endHandler;
    }

    public override void Enter()
    {
        endPos = actionPoint.position;
        endAngle = actionPoint.eulerAngles.y;
    }

    public override void Leave()
    {
        character.UnoccupyProp();
        if (!String.IsNullOrEmpty(traitActorPlay.actorAnimSet))
            character.RemoveAnimSet(traitActorPlay.actorAnimSet);
        character.SetPosition(MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, endPos));
        character.SetAngle(endAngle);
        character.ForceUpdatePhysics();
        CharacterNetSync netSync = character.GetComponent<CharacterNetSync>();
        if (netSync != null)
            netSync.ClearDirty();
        if (endHandler != null)
            endHandler();
    }

    public override IEnumerator Run()
    {
        if (GOHelper.IsActive(traitActorPlay))
        {
            // A prop that does not loop its idle stops by itself after the idle.
            if (traitActorPlay.loopIdle)
                traitActorPlay.Stop();
            if (!String.IsNullOrEmpty(traitActorPlay.actorEndClip)
                && traitActorPlay.EnsureActorAnimationLoaded(character, traitActorPlay.actorEndClip))
            {
                float duration = character.ChangeCharacterAnimation(traitActorPlay.actorAnimSet, traitActorPlay.actorEndClip, true) + 0.3f;
                yield return new StateWaitForSeconds(duration);
            }
        }
        character.GetComponent<CharacterShadow>().ShowShadow();
        character.ChangeState(new CharacterStateIdle(), true);
    }

    private TraitPropFXActorPlay traitActorPlay;
    private Transform actionPoint;
    private Core.Action endHandler;

    private Vector3 endPos;
    private float endAngle;
}
