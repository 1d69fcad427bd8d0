/*
 * Turns the character to a given angle, then calls an optional completion handler and returns to
 * Idle. Leaving early calls the cancel handler instead.
 */
using Core;
using System.Collections;
using UnityEngine;

public class CharacterStateTurn : CharacterState
{
    float initialAngle;
    float targetAngle;
    float t;
    Core.Action completeHandler;
    Core.Action cancelHandler;

    public CharacterStateTurn(float targetAngle) : base(E_CHARACTER_STATE.TURN)
    {
        this.targetAngle = targetAngle;
    }

    public CharacterStateTurn(float targetAngle, Core.Action completeHandler, Core.Action cancelHandler) : base(E_CHARACTER_STATE.TURN)
    {
        this.targetAngle = targetAngle;
        this.completeHandler = completeHandler;
        this.cancelHandler = cancelHandler;
    }

    public override IEnumerator Run()
    {
        initialAngle = character.currentAngle;
        t = 0.0f;

        // Turns larger than 25 degrees play the walk clip while turning.
        if (Mathf.Abs(Mathf.DeltaAngle(initialAngle, targetAngle)) > 25.0f)
        {
            character.ChangeCharacterAnimation("walk01", false, false);
        }

        while (true)
        {
            // t gains 2.5 per second and the turn ends at 0.7, after 0.28 seconds; a turn from 0
            // to 90 reaches 63 degrees and then snaps to 90.
            t += Time.deltaTime * 2.5f;
            float currentAngle = Mathf.LerpAngle(initialAngle, targetAngle, t) % 360.0f;
            character.targetAngle = currentAngle;

            if (t >= 0.7f)
            {
                // Setting t to 1 marks the turn as complete, so Leave does not call the cancel
                // handler.
                t = 1.0f;
                character.targetAngle = targetAngle;

                if (completeHandler != null)
                {
                    completeHandler();
                }

				// The switch to Idle is skipped when Invalid is set.
				if(!Invalid){
                	manager.ChangeState(new CharacterStateIdle(), false);
				}
                break;
            }

            yield return null;
        }
    }

    public override void Leave()
    {
        if (t < 1.0f && cancelHandler != null)
            cancelHandler();
    }
}
