/*
 * Plays the shake animation on the rod only and leaves the character animation unchanged. It waits
 * a fixed one second, logs that timeout, then moves to the fight state.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateFishingShake : CharacterState
{
    public CharacterStateFishingShake() : base(E_CHARACTER_STATE.FISHING_SHAKE)
    {
    }
    
    public override IEnumerator Run()
    {
        const float length = 1f;
        Debug.Log("FishingShake Timeout=" + length);
        character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishshake01");
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateFishingFight());
    }
}
