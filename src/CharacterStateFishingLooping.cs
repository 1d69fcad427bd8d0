/*
 * Runs the reeling loop. The local player's duration comes from the fishing-grade table row for
 * their avatar's grade; other characters get a random time. The state plays the sound and the
 * looping animations, waits that long, then moves to the looping-take state.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateFishingLooping : CharacterState
{
    public CharacterStateFishingLooping() : base(E_CHARACTER_STATE.FISHING_LOOPING)
    {
    }
    
    public override IEnumerator Run()
    {
        float length = 0.0f;
        if ( character is PlayerCharacter) {
            length = BlueprintStorage.Instance.Tables.FishingGrade[DataManager.Instance.GetMyAvatar().GetFishingGrade()].FishPullTime;
        }
        else {
            // The float overload of Random.Range includes both ends, so the wait is anywhere from
            // 2.0 to 4.0 seconds.
            length = UnityEngine.Random.Range(2.0f, 4.0f);
        }
        SoundManager.Instance.PlayPosition(0, "3D-Fish-Loop", 0.7f, false, character.transform.position);
        character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishlooping01");
        character.ChangeCharacterAnimation("fish_looping01", false, false);
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateFishingLoopingTake());
    }
}
