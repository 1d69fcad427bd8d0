/*
 * Plays the strike sound and the strike animations on the character and rod, puts the target fish
 * into its caught state, then moves to the nice state with the same fish.
 */
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateFishingStrike : CharacterState
{
    private FishObject target;
    public CharacterStateFishingStrike(FishObject target) : base(E_CHARACTER_STATE.FISHING_STRIKE)
    {
        this.target = target;
    }

    public override IEnumerator Run()
    {
        SoundManager.Instance.PlayPosition(0, "3D-Fish-Strike", 0.8f, false, character.transform.position);
        character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishstrike01");
        float length = character.ChangeCharacterAnimation("fish_strike01", false, false);
        // The fish changes state when the strike begins, before the wait, not when the animation
        // ends.
        target.ChangeState(new FishStateCatched());
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateFishingNice(target));
    }
}
