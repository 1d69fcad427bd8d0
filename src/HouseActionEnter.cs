/*
 * Offers the enter action on a house and walks the player inside. UpdateTarget marks the action
 * inactive with a level limit when the avatar is below the HouseEnter permit level, and active
 * when house data exists and is unlocked; otherwise it stays unavailable and no context is stored.
 * Run moves the player to the building's spawn point. On arrival it opens the door if the building
 * has one, plays the door sound, switches the character state and calls SceneHelper.VisitHouse.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class HouseActionEnter : TargetActionBase
{
	public HouseActionEnter () : base (ActionButtonID.BuildingEnter)
	{
	}

	public override ITargetAction New ()
	{
		return new HouseActionEnter();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.House)
		{
			int levHouseEnter = BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.HouseEnter);
			HouseData houseData = ManagerBase<DataManager>.Instance.GetHouse();
			
			if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < levHouseEnter)
			{
				levLimit = levHouseEnter;
				SetActionInactive (ActionInactiveReason.NotEnoughLevel);
			}
			else if (houseData != null && !houseData.IsLocked())
			{
				SetActionActive();
			}
		}
		if (state != ActionState.Unavailable)
		{
			context = new UIContextActionButton(inputTarget);
		}
		return state;
	}

	public override void Run ()
	{
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

		player.MoveToTransform(SceneHelper.GetBuildingSpawnPoint(context.target), true, delegate {
			Door door = context.target.GetComponentInChildren<Door>();
			if (door != null)
			{
				door.OpenTheDoor();	
			}
			ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Door-Open", 0.8f, false, context.target);
			player.ChangeState( new CharacterStateOpenDoor(door));
			SceneHelper.VisitHouse();
		});
	}
}
