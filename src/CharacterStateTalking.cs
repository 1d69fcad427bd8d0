/*
 * Stops the character without turning it to the camera and shows talk01 when animType is 1, idle01
 * otherwise. The character keeps facing the target every frame. Run never finishes, so only an
 * outside state change ends talking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateTalking : CharacterState
{
    CharacterBase target;
    int animType;

    public CharacterStateTalking(CharacterBase target, int animType) : base(E_CHARACTER_STATE.TALKING)
    {
        this.target = target;
        this.animType = animType;
    }

    public override void Enter()
    {
        character.ChangeCharacterAnimation(animType == 1 ? "talk01" : "idle01", reset, false);
        character.StopMove(lookAtCamera:false);
    }

    public override IEnumerator Run()
    {
        while (true)
        {
            if (target != null)
            {
                character.UpdateTargetAngle(target.transform.position);
            }
            yield return null;
        }
    }
}
