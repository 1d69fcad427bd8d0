/*
 * Fires the slingshot at a wild animal. If the animal is gone, it shows a sold-out alert, goes
 * idle and resets the UI. Otherwise it makes sure the required equipment is held, plays the tool
 * model's animation and the fire animation, then reports the kick for the animal's habitat site.
 */
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateKickWildAnimal : CharacterState {
	private AnimalController animalCtrl;
	private int equipmentRefID;
	/// <summary>
	/// Set to DoAction for the local player and SyncAction for others, and stays None on an early
	/// exit. Only DoAction makes Leave unequip the tool.
	/// </summary>
	private ActionState actionState;
	public CharacterStateKickWildAnimal(AnimalController animalCtrl, int equipmentRefID) : base(E_CHARACTER_STATE.KICK_WILDANIMAL) {
		this.animalCtrl = animalCtrl;
		this.equipmentRefID = equipmentRefID;
	}
	
	public override void Leave() {
		if (actionState == ActionState.DoAction) {
			CharacterHelper.UnequipTool(character, false);
		}
	}
	
	public override IEnumerator Run() {
		if (animalCtrl == null || animalCtrl.AnimalObject == null) {
			WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_AlreadySoldOut");
			manager.ChangeState(new CharacterStateIdle());
			UIManager.Instance.ChangeToBasicState();
			yield break;
		}
		
		character.UpdateTargetAngle(animalCtrl.AnimalObject.transform.position);
		CharacterBase.EquipmentResource tool = character.GetEquippedTool();
		if (tool == null || tool.equipmentRef.ID != equipmentRefID) {
			CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[equipmentRefID]);
		}
		
		// Read again after a possible equip so the proxy comes from the tool now held.
		tool = character.GetEquippedTool();
		CharacterPartProxy itemProxy = tool.gameObject.GetComponent<CharacterPartProxy>();
		itemProxy.GetModelObject().GetComponent<Animation>().Play();
		
		if (character is PlayerCharacter) {
			UIManager.Instance.DeselectTarget(animalCtrl.AnimalObject);
			
			actionState = ActionState.DoAction;
			
			SoundManager.Instance.PlayGameObject(0, "3D-SlingShot-Trigger", 0.8f, false, character.gameObject);
			float length = character.ChangeCharacterAnimation("slingshot_fire", false, false);
			yield return new StateWaitForSeconds(1.0f);
			SoundManager.Instance.PlayGameObject(0, "3D-SlingShot-Fire", 0.8f, false, character.gameObject);
			// Clamped at zero so a clip shorter than one second never gives a negative wait; for
			// example, a 2.5-second clip waits 1.0 seconds, then 1.5 seconds.
			yield return new StateWaitForSeconds(Mathf.Max(length - 1.0f, 0f));
		}
		else {
			actionState = ActionState.SyncAction;
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("slingshot_fire", false, false));
		}
		// Checked again after the waits, since the animal may be gone by now.
		if (animalCtrl == null || animalCtrl.AnimalObject == null) {
			WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_AlreadySoldOut");
			manager.ChangeState(new CharacterStateIdle());
			UIManager.Instance.ChangeToBasicState();
			yield break;
		}
		SiteController siteCtrl = SiteManager.Instance.FindController(animalCtrl.GetData().HabitatID);
		// 킥이 성공했으면 해당 동물에 대한 강제회수룰 얻는다.
		if (siteCtrl != null) {
			// Only the local player sends the kick to the server, but every character tells the
			// animal group controller.
			if (character is PlayerCharacter)
				NetworkHelper.SendAnimalKick(animalCtrl.GetData().InstanceID.id, animalCtrl.AnimalObject.transform.position);
			AnimalManager.Instance.GetAnimalGroupController().KickSuccess(siteCtrl.ID, animalCtrl.ID);
		}
		else {
			// If no site is found for the habitat, the kick is not reported and the sold-out alert
			// is shown instead.
			WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_AlreadySoldOut");
		}
		manager.ChangeState(new CharacterStateIdle());
		UIManager.Instance.ChangeToBasicState();
	}
	
	private enum ActionState {
		None,
		DoAction,
		SyncAction,
	}
}
