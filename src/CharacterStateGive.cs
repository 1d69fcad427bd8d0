/*
 * Plays the sell animation while facing the target and sends the approach-to-give world event half
 * a second in. It returns to Idle after the rest of the animation.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateGive : CharacterState
{
    GameObject target;

    public CharacterStateGive(GameObject target) : base(E_CHARACTER_STATE.GIVE)
    {
        this.target = target;
    }

    public override IEnumerator Run()
    {
        float length = character.ChangeCharacterAnimation("sell01", false, false);
        if (target != null)
        {
            character.UpdateTargetAngle(target.transform.position);
        }
        yield return new StateWaitForSeconds(0.5f);
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_APPROACH_TO_GIVE, target, character.gameObject);
        // The first 0.5 second wait is subtracted here, so the total time matches the animation
        // length.
        yield return new StateWaitForSeconds(length - 0.5f);
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
