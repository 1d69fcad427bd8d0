/*
 * Plays the pick animation at a package. For the local player it deselects and faces the package
 * first, and after the animation ends it tells the server the package was read, sending its ID
 * cast to int. Every character ends in idle.
 */
using System.Collections;
using UnityEngine;

public class CharacterStatePickUpPackage : CharacterState {
	private PackageController packageCtrl;
	public CharacterStatePickUpPackage(PackageController packageCtrl) : base(E_CHARACTER_STATE.PICK_UP) {
		this.packageCtrl = packageCtrl;
	}

	public override IEnumerator Run() {
		if (character is PlayerCharacter) {
			GameObject go = packageCtrl.GetGameObject();
			UIManager.Instance.DeselectTarget(go);
			character.UpdateTargetAngle(go.transform.position);
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
			NetworkHelper.SendPackageRead((int)packageCtrl.ID.id); ///< 패키지를 읽었다고 알려줘야함
		}
		else {
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
		}
		manager.ChangeState(new CharacterStateIdle());
	}
}
