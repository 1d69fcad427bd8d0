/*
 * Waits a fixed one second and logs that timeout, then falls through to the fishing-cancel state,
 * which handles a missed catch.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateFishingLoopingTake : CharacterState
{
    public CharacterStateFishingLoopingTake() : base(E_CHARACTER_STATE.FISHING_LOOPING_TAKE)
    {
    }

    public override IEnumerator Run()
    {
        const float length = 1f;
        Debug.Log("FishingLoopingTake Timeout=" + length);
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateFishingCancel());
    }
}
