/*
 * Plays the strike sound and strike animations on the character and its right-hand item after a
 * missed catch, waits for the character clip, then goes idle.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateFishingCancel : CharacterState
{
    public CharacterStateFishingCancel() : base(E_CHARACTER_STATE.FISHING_CANCEL)
    {
    }
    /// <summary>
    /// Unequips the rod. For the local player it also speaks a random missed-catch line and returns
    /// the UI to its basic state.
    /// </summary>
    public override void Leave()
    {
        CharacterHelper.UnequipTool(character);
        if (character is PlayerCharacter) {
            // The integer overload of Random.Range excludes its maximum, so the suffix is 1, 2 or
            // 3.
            DialogManager.Instance.SpeakMessage(string.Format("MPC_FishingMissed{0}", Random.Range(1, 4)));
            UIManager.Instance.ChangeToBasicState();
        }
    }
    
    public override IEnumerator Run()
    {
        SoundManager.Instance.PlayPosition(0, "3D-Fish-Strike", 0.8f, false, character.transform.position);
        character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishstrike01");
        float length = character.ChangeCharacterAnimation("fish_strike01", false, false);
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateIdle());
    }
}
