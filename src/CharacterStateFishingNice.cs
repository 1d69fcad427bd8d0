/*
 * A character state for landing a fish. On entry it plays the prize sound and the catch clips,
 * stops movement, and moves the caught fish to the left-hand socket, remembering the fish's old
 * parent so Leave can restore it. Run acts only for the player character: it frames the player and
 * zooms the camera for three seconds, then restores the zoom. It then opens the fishing result UI
 * for the first keepnet entry, waits until that UI state ends, and moves on to the storage state.
 * Other characters stay here until something else changes the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class CharacterStateFishingNice : CharacterState
{
    public CharacterStateFishingNice(FishObject target)
        : base(E_CHARACTER_STATE.FISHING_NICE)
    {
        this.target = target;
    }
    
    public override void Enter()
    {
        ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Prize", 1.0f, false, character.transform.position);
        character.ChangeItemAnimation(Socket.RightHand, "fishnice01");
		character.ChangeCharacterAnimation("fish_nice01");
		character.StopMove(true);
        if (target != null)
        {
            // Saved so Leave can hand the fish back to the parent it had before being held.
            targetParent = target.transform.parent;
            target.transform.parent = character.GetSocket(Socket.LeftHand);
            // Zeroing local position and rotation puts the fish exactly at the hand socket.
            target.transform.localPosition = Vector3.zero;
            target.transform.localEulerAngles = Vector3.zero;
            target.ChangeAnimation("catch01");
        }
    }
    
    public override void Leave()
    {
        character.ChangeItemAnimation(Socket.RightHand, "fishidle01");
        if (target != null)
        {
            target.transform.parent = targetParent;
        }
    }
    
    public override IEnumerator Run()
    {
        if (character is PlayerCharacter)
		{
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
			// The zoom is captured before the 1.2 zoom so it can be restored after the
			// three-second wait.
			float oldZoomRate = GameManager.Scene.CameraController.currentZoomRate;
            GameManager.Scene.CameraController.SetZoomRate(1.2f);
			yield return new StateWaitForSeconds(3);
            GameManager.Scene.CameraController.SetZoomRate(oldZoomRate);
			// Reads index 0 of the keepnet, so this assumes at least one entry is present when the
			// wait ends.
			FishKeepnet ret = ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet[0];
            ManagerBase<UIManager>.Instance.ChangeState(new UIStateFishingResult(ret.FishRef, ret.FishGrade, ret.FishSize));
            // Polls once per frame until the UI has moved to some state other than the fishing
            // result.
            while (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.FishingResult)
            {
                yield return null;
            }
			manager.ChangeState(new CharacterStateFishingStorage());
		}
    }
    
    private Transform targetParent;
    private FishObject target;
}
