/*
 * Picks one of two welcome animations with equal chance, because Random.Range with int bounds
 * excludes 2. It waits for that animation's length, then returns to Idle. Leave does nothing.
 */
using UnityEngine;
using System.Collections;

public class CharacterStateWelcome : CharacterState 
{
    public CharacterStateWelcome() : base(E_CHARACTER_STATE.WELCOME){ }

    public override IEnumerator Run()
    {
        float length = 0.0f;

        int welcomeType = Random.Range(0, 2);
        if(welcomeType == 0)
            length = character.ChangeCharacterAnimation("welcome01", reset, false);
        else
            length = character.ChangeCharacterAnimation("welcome02", reset, false);

        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateIdle(), false);
    }

    public override void Leave()
    {
    }
}
