/*
 * Ends a lying action at a prop action point. Enter works out the approach direction and the end
 * position and rotation. Run picks the left, right or front get-up clip from that direction, waits
 * its length plus 0.3 seconds, shows the shadow again and switches to idle. Leave frees the prop,
 * places the character at the end point and forces a physics update. It then clears pending
 * network sync and calls the optional handler.
 */
using QuavaRix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class CharacterStateLieEnd : CharacterState
{
    public CharacterStateLieEnd(TraitPropActionPoint traitActionPoint, Transform actionPoint, Core.Action unlieHandler = null)
        : base(E_CHARACTER_STATE.LIE_END)
    {
        this.traitActionPoint = traitActionPoint;
        this.actionPoint = actionPoint;
        this.unlieHandler = unlieHandler;
    }
    
    public override void Enter()
    {
        endDir = traitActionPoint.GetDirection(actionPoint);
        character.GetEndActionPoint(traitActionPoint, actionPoint, out endPos, out endEulerAngles);
    }
    
    public override void Leave()
    {
        character.UnoccupyProp();
        // endPos is a physic position, so it is converted to a logic position for the indoor or
        // outdoor space before SetPosition.
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, endPos);
        character.SetPosition(logicPos);
        character.SetAngle(endEulerAngles.y);
        character.ForceUpdatePhysics();
        CharacterNetSync netSync = character.GetComponent<CharacterNetSync>();
        if (netSync != null)
            netSync.ClearDirty();
        if(unlieHandler != null)
            unlieHandler();
    }
    
    public override IEnumerator Run()
    {
        string animName = string.Empty;
        // Any direction other than these three leaves animName empty.
        switch (endDir)
        {
        case PropActionPointDirection.Left:
            animName = "lie_l_end01";
            break;
        case PropActionPointDirection.Right:
            animName = "lie_r_end01";
            break;
        case PropActionPointDirection.Front:
            animName = "lie_end01";
            break;
        }
        // The returned clip length is padded by 0.3 seconds, so a 1.2-second clip waits 1.5
        // seconds.
        float waitTime = character.ChangeCharacterAnimation(animName) + 0.3f;
        yield return new StateWaitForSeconds(waitTime);
        character.GetComponent<CharacterShadow>().ShowShadow();
        character.ChangeState(new CharacterStateIdle());
    }
    
    private TraitPropActionPoint traitActionPoint;
    private Transform actionPoint;

    Core.Action unlieHandler;
    
    private PropActionPointDirection endDir;
    private Vector3 endPos;
    private Vector3 endEulerAngles;
}
