/*
 * Keeps an idle character turned toward a target, and switches to Walk whenever the character has
 * somewhere to go. A new direction within 5 degrees of the current facing is passed straight to
 * UpdateTargetAngle. Larger changes are animated by interpolating targetAngle while the walk clip
 * plays, after which idle resumes.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateIdleLookAt : CharacterState
{
    PhysicalObject target;
    bool turning = false;
    bool walk = false;
    float initialAngle;
    float targetAngle;
    float t;

    public CharacterStateIdleLookAt(PhysicalObject target) : base(E_CHARACTER_STATE.IDLE_LOOK_AT)
    {
        this.target = target;
    }

    public override void Enter()
    {
        character.ChangeCharacterAnimation("idle01", reset, false);
        targetAngle = character.targetAngle;
    }

    public override IEnumerator Run()
    {
        while (true)
        {
            if(character.DistanceToStop > 0.0001f)
            {
                manager.ChangeState(new CharacterStateWalk(), false);
            }
            else
            {
                float angle = MathFunctions.GetTargetAngle(character, target.currentPosition);
                // The comparison is against the last committed angle rather than the current
                // facing, so new target directions are ignored while a turn is running.
                if (Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle)) > Mathf.Epsilon)
                {
                    if(!turning)
                    {
                        const float epsilonForSlideTurning = 5.0f;
                        const float slidingTurningWaitTime = 0.1f;
                        float angleDiff = Mathf.Abs(Mathf.DeltaAngle(character.currentAngle, angle));

                        if (angleDiff < epsilonForSlideTurning)
                        {
                            targetAngle = angle;
                            character.UpdateTargetAngle(target.currentPosition);
                            // During small adjustments this limits re-checks to once every 0.1
                            // seconds.
                            yield return new StateWaitForSeconds(slidingTurningWaitTime);
                            continue;
                        }

                        turning = true;
                        t = 0.0f;
                        initialAngle = character.currentAngle;
                        targetAngle = angle;

                        // The walk flag keeps the walk clip from being restarted within a single
                        // turn.
                        if (!walk)
                        {
                            walk = true;
                            character.ChangeCharacterAnimation("walk01", false, false);
                        }
                    }
                }
            }

            if (turning)
            {
                // t gains 2.5 per second, so a turn finishes in 0.4 seconds; a 90 degree turn is
                // at 45 degrees after 0.2 seconds.
                t += Time.deltaTime * 2.5f;
                float currentAngle = Mathf.LerpAngle(initialAngle, targetAngle, t);
                character.targetAngle = currentAngle;
                if (t >= 1.0f)
                {
                    character.ChangeCharacterAnimation("idle01", false, false);
                    turning = false;
                    walk = false;
                }
            }

            yield return null;
        }
    }
}
