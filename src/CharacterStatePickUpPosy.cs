/*
 * Plays the pick animation at a posy. For the local player it deselects and faces the posy first,
 * and after the animation ends it reports the posy as read, using the PosyID from its data cast to
 * int. Every character goes idle.
 */
using System.Collections;
using UnityEngine;

public class CharacterStatePickUpPosy : CharacterState {
	private PosyController posyCtrl;
	public CharacterStatePickUpPosy(PosyController posyCtrl) : base(E_CHARACTER_STATE.PICK_UP) {
		this.posyCtrl = posyCtrl;
	}

	public override IEnumerator Run() {
		if (character is PlayerCharacter) {
			GameObject go = posyCtrl.GetGameObject();
			UIManager.Instance.DeselectTarget(go);
			character.UpdateTargetAngle(go.transform.position);
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
			NetworkHelper.SendPosyRead((int)posyCtrl.GetData().PosyID ); ///< 포지를 읽었다고 알려줘야함
		}
		else {
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
		}
		manager.ChangeState(new CharacterStateIdle());
	}
}
