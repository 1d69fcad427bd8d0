using System.Collections;
using UnityEngine;

/// <summary>
/// Stand-up from a seat towards the given end point: animates, then puts the character at the end
/// point on leave.
/// </summary>
public class CharacterStateSitEnd : CharacterState
{
    public CharacterStateSitEnd(TraitPropActionPoint traitActionPoint, Transform actionPoint, Core.Action unsitHandler = null)
        : base(E_CHARACTER_STATE.SIT_END)
    {
        this.traitActionPoint = traitActionPoint;
        this.actionPoint = actionPoint;
        this.unsitHandler = unsitHandler;
    }

    public override void Enter()
    {
        endDir = traitActionPoint.GetDirection(actionPoint);
        // Taken on Enter, so Leave can place the character even if Run is interrupted.
        endPos = actionPoint.position;
        endAngle = actionPoint.eulerAngles.y;
    }

    public override void Leave()
    {
        character.UnoccupyProp();
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, endPos);
        character.SetPosition(logicPos);
        character.SetAngle(endAngle);
        character.ForceUpdatePhysics();
        CharacterNetSync netSync = character.GetComponent<CharacterNetSync>();
        // The snap is not sent as movement.
        if (netSync != null)
            netSync.ClearDirty();
        if (unsitHandler != null)
            unsitHandler();
    }

    public override IEnumerator Run()
    {
        string animName = "sit_end01";
        switch (endDir)
        {
        case QuavaRix.PropActionPointDirection.Left:
            animName = "sit_l_end01";
            break;
        case QuavaRix.PropActionPointDirection.Right:
            animName = "sit_r_end01";
            break;
        }
        float waitTime = character.ChangeCharacterAnimation(animName, true) + 0.3f;
        yield return new StateWaitForSeconds(waitTime);
        character.GetComponent<CharacterShadow>().ShowShadow();
        character.ChangeState(new CharacterStateIdle());
    }

    private TraitPropActionPoint traitActionPoint;
    private Transform actionPoint;

    private Core.Action unsitHandler;

    private QuavaRix.PropActionPointDirection endDir;
    private Vector3 endPos;
    private float endAngle;
}
