/*
 * Turns toward the seller, plays the buy animation, and returns to Idle after it. Leave sends the
 * gave and received world events, so they fire on every exit from this state, including an early
 * one.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateReceive : CharacterState
{
    GameObject seller;

    public CharacterStateReceive(GameObject seller) : base(E_CHARACTER_STATE.RECEIVE)
    {
        this.seller = seller;
    }

    public override void Leave()
    {
        // seller must still exist at this point because GetComponent is called on it.
        CharacterBase sellerCharacterBase = seller.GetComponent<CharacterBase>();
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_GAVE, sellerCharacterBase, character);
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_RECEIVED, character, sellerCharacterBase);
    }

    public override IEnumerator Run()
    {
        character.UpdateTargetAngle(seller.transform.position);
        yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("buy01", false, false));
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
