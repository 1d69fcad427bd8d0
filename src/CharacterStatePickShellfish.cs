/*
 * Picks up shellfish with equipment 21001, equipping it first unless it is already held. The local
 * player deselects and faces the target, triggers its pick-up, and plays the hoe animation. Other
 * characters only play the animation, then unequip. Run always goes idle, and Leave calls the
 * optional callback.
 */
using System.Collections;
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStatePickShellfish : CharacterState {
    private ShellfishController shellfishCtrl;
    private Core.Action afterActionHandler;

    public CharacterStatePickShellfish(ShellfishController shellfishCtrl, Core.Action afterActionHandler) : base(E_CHARACTER_STATE.PICK_UP)
    {
        this.shellfishCtrl = shellfishCtrl;
        this.afterActionHandler = afterActionHandler;
    }

	public override void Leave() {
		if (afterActionHandler != null) {
			afterActionHandler();
		}
	}

	public override IEnumerator Run() {
		CharacterBase.EquipmentResource tool = character.GetEquippedTool();
		if (tool == null || tool.equipmentRef.ID != 21001) {
			CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[21001]);
		}
		if (character is PlayerCharacter) {
			UIManager.Instance.DeselectTarget(shellfishCtrl.GetGameObject());
			character.UpdateTargetAngle(shellfishCtrl.GetGameObject().transform.position);
			shellfishCtrl.OnPickUpBeach();
			float length = character.ChangeCharacterAnimation("clamhoe", false, false);
			// The dig sound plays twice, once at the start and once a second in, both on the
			// shellfish object.
			SoundManager.Instance.PlayGameObject(0, "3D-Ground-Dig", 0.7f, false, shellfishCtrl.GetGameObject());
			yield return new StateWaitForSeconds(1.0f);
			SoundManager.Instance.PlayGameObject(0, "3D-Ground-Dig", 0.7f, false, shellfishCtrl.GetGameObject());
			// The two waits together cover the clip; for example, a 2.4-second clip waits 1.0
			// seconds, then 1.4 seconds.
			yield return new StateWaitForSeconds(length - 1.0f);
		} else {
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("clamhoe", false, false));
			CharacterHelper.UnequipTool(character);
		}

		manager.ChangeState(new CharacterStateIdle());
	}

}
