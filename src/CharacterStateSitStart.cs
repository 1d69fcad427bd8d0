/*
 * Runs the sit-down start as a coroutine. It picks a start clip by the side the seat is approached
 * from and waits out the clip plus 0.3 seconds. It then places the character on the seat's socket
 * and hands over to CharacterStateSitIdle with both handlers. The canceled flag is cleared only
 * just before that hand-off, so Leave reports a cancel only when the character leaves before being
 * seated.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sit-down start: plays the animation for the side the character comes from, then snaps the
/// character onto the seat and goes on to sitting idle.
/// </summary>
public class CharacterStateSitStart : CharacterState
{
    public CharacterStateSitStart(TraitPropActionPoint traitActionPoint, Transform actionPoint, Core.Action sitHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.SIT_START)
    {
        this.traitActionPoint = traitActionPoint;
        this.actionPoint = actionPoint;
        this.sitHandler = sitHandler;
        this.cancelHandler = cancelHandler;
    }

    public override void Leave()
    {
        // Leaving before the character is seated frees the seat and reports a cancel.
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
        string animName = "sit_start01";
        // Left and Right pick their side clips, and any other direction keeps the default
        // sit_start01.
        switch (traitActionPoint.GetDirection(actionPoint))
        {
        case QuavaRix.PropActionPointDirection.Left:
            animName = "sit_l_start01";
            break;
        case QuavaRix.PropActionPointDirection.Right:
            animName = "sit_r_start01";
            break;
        }
        float waitTime = character.ChangeCharacterAnimation(animName, true) + 0.3f;
        yield return new StateWaitForSeconds(waitTime);

        Transform seatPoint = traitActionPoint.GetSocketPoint(actionPoint);
        // The socket's world position is turned into a logic position for the indoor or outdoor
        // grid the character is on. Height comes from the prop's own transform instead.
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, seatPoint.position);
        character.SetPosition(logicPos);
        character.SetHeight(traitActionPoint.transform.position.y);
        character.SetAngle(seatPoint.eulerAngles.y);
        character.ForceUpdatePhysics();

        TraitPropActionPointSit seat = traitActionPoint as TraitPropActionPointSit;
        canceled = false;
        // An action point that is not a TraitPropActionPointSit seats the character as if on a
        // Chair.
        character.ChangeState(new CharacterStateSitIdle(seat != null ? seat.sitType : SitType.Chair, sitHandler, cancelHandler), true);
    }

    private TraitPropActionPoint traitActionPoint;
    private Transform actionPoint;

    private Core.Action sitHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}
