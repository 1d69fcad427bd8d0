/*
 * Plays the pick animation at a letter. For the local player it first deselects and faces the
 * letter. Only after the animation finishes does it report the letter as read, using its ID cast
 * to int. Both branches end in idle.
 */
using System.Collections;
using UnityEngine;

public class CharacterStatePickUpLetter : CharacterState {
	private LetterController letterCtrl;
	public CharacterStatePickUpLetter(LetterController letterCtrl) : base(E_CHARACTER_STATE.PICK_UP) {
		this.letterCtrl = letterCtrl;
	}

	public override IEnumerator Run()
	{
		if (character is PlayerCharacter) {
			GameObject go = letterCtrl.GetGameObject();
			UIManager.Instance.DeselectTarget(go);
			character.UpdateTargetAngle(go.transform.position);
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
			NetworkHelper.SendLetterRead( (int)letterCtrl.ID.id ); ///< 편지를 읽었다고 알려줘야함.
		}
		else {
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
		}
		manager.ChangeState(new CharacterStateIdle());
	}
}
