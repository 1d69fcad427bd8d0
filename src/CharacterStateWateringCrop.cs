/*
 * Waters a crop. It faces the farm and makes sure the given equipment is held. The local player
 * waters only if the farm has data, a crop and a HelperId of zero; other characters always water.
 * Run always ends in idle.
 */
using System.Collections;
using Core;
using UnityEngine;
public class CharacterStateWateringCrop : CharacterState {
	private FarmController farmCtrl;
	private int equipmentRefID;
	private Action afterHandler;
	public CharacterStateWateringCrop(FarmController farmCtrl, int equipmentRefID, Action afterHandler) : base (E_CHARACTER_STATE.WATERING_CROP) {
		this.farmCtrl = farmCtrl;
		this.equipmentRefID = equipmentRefID;
		this.afterHandler = afterHandler;
	}

	private enum ActionState {
		None,
		DoAction,
		SyncAction,
	}

	/// <summary>
	/// Always unequips the tool, but calls the after-handler only for the local player.
	/// </summary>
	public override void Leave() {
        CharacterHelper.UnequipTool(character);
	    if ( character is PlayerCharacter && afterHandler != null ) {
	        afterHandler();
	    }
	}
	
	public override IEnumerator Run() {
		character.UpdateTargetAngle(farmCtrl.GetObject().transform.position);
		CharacterBase.EquipmentResource tool = character.GetEquippedTool();
		if (tool == null || tool.equipmentRef.ID != equipmentRefID) {
			CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[equipmentRefID]);
		}

		if (character is PlayerCharacter) {
            UIManager.Instance.DeselectTarget(farmCtrl.GetGameObject());
			FarmData farmData = farmCtrl.GetData();
			bool canDoAction = (farmData != null && farmData.HasCrop() && farmData.HelperId == 0);
			if (canDoAction) {
				float animTime = character.ChangeCharacterAnimation("pot_spray01", false, false);
				// The farm's watering call is given the length of the spray clip.
				farmCtrl.WateringCrop(animTime);
				SoundManager.Instance.PlayGameObject(0, "3D-Plant-Water", 0.8f, false, farmCtrl.GetObject().gameObject);
				yield return new StateWaitForSeconds(animTime);
			}
			else {
				// No wait here, so the state goes idle at once.
				UIManager.Instance.ChangeToBasicState();
			}
		}
		else {
			float animTime = character.ChangeCharacterAnimation("pot_spray01", false, false);
			farmCtrl.WateringCrop(animTime);
			yield return new StateWaitForSeconds(animTime);
		}

		manager.ChangeState(new CharacterStateIdle());
	}
}
