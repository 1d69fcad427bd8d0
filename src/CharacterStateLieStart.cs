/*
 * Starts lying down at a prop action point. It hides the shadow and plays the left, right or front
 * lie-down clip chosen by the point's direction, waiting the clip length plus 0.3 seconds. It then
 * snaps the character to the point's socket position, the prop's height and the socket's yaw,
 * forces a physics update, and passes both handlers on to the lie idle state. The canceled flag
 * starts true and is cleared only just before that hand-off, so leaving earlier frees the prop and
 * calls the cancel handler.
 */
using QuavaRix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class CharacterStateLieStart : CharacterState
{
    public CharacterStateLieStart(TraitPropActionPoint traitActionPoint, Transform actionPoint, Core.Action lieHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.LIE_START)
    {
        this.traitActionPoint = traitActionPoint;
        this.actionPoint = actionPoint;
        this.lieHandler = lieHandler;
        this.cancelHandler = cancelHandler;
    }
    
    public override void Leave()
    {
        if (canceled)
        {
            character.UnoccupyProp();
            if(cancelHandler != null)
                cancelHandler();
        }
        base.Leave();
    }
    
    public override IEnumerator Run()
    {
        character.GetComponent<CharacterShadow>().HideShadow();
        PropActionPointDirection actionPointType = traitActionPoint.GetDirection(actionPoint);
        string animName = string.Empty;
        switch (actionPointType)
        {
        case PropActionPointDirection.Left:
            animName = "lie_l_start01";
            break;
        case PropActionPointDirection.Right:
            animName = "lie_r_start01";
            break;
        case PropActionPointDirection.Front:
            animName = "lie_start01";
            break;
        }
        float waitTime = character.ChangeCharacterAnimation(animName) + 0.3f;
        yield return new StateWaitForSeconds(waitTime);
        
        // The socket transform, not the action point itself, gives the final lying position and
        // angle.
        Transform startPoint = traitActionPoint.GetSocketPoint(actionPoint);
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, startPoint.position);
        character.SetPosition(logicPos);
        // Height comes from the prop's own transform, not from the socket.
        character.SetHeight(traitActionPoint.transform.position.y);
        character.SetAngle(startPoint.eulerAngles.y);
		character.ForceUpdatePhysics();
		
        // Cleared before ChangeState so that leaving for the idle state is not handled as a
        // cancel.
        canceled = false;
        character.ChangeState(new CharacterStateLieIdle(lieHandler, cancelHandler), true);
    }
    
    private TraitPropActionPoint traitActionPoint;
    private Transform actionPoint;
    
    private Core.Action lieHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}
