/*
 * Lets the player enter a shop that has an interior. The player character walks to the building's
 * spawn point and, on arrival, opens the door and visits the building.
 */
using Core;
using UnityEngine;

/// <summary>
/// 상점 입장 액션
/// </summary>
public class ShopActionEnter : TargetActionBase
{
    public ShopActionEnter() : base(ActionButtonID.BuildingEnter)
    {
    }

    public override ITargetAction New()
    {
        return new ShopActionEnter();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        // A town ID of -1 blocks entering; unlike the other shop actions this does not require
        // being in the player's own town.
        if (inputTarget.idType == IdentifierType.Shop &&
            ManagerBase<DataManager>.Instance.GetTown().ID != -1)
        {
            var blueprint = BlueprintStorage.Instance.Tables.Shop[inputTarget.identity.refID];
            if (!string.IsNullOrEmpty(blueprint.Interior))
            {
                var controller = ManagerBase<BuildingManager>.Instance.FindController(inputTarget.identity.instanceID) as ShopController;

                ShopData shopData = null;
                if (controller != null)
                    shopData = controller.GetData();

                // Locked shops, dummy shops and targets without a ShopController all leave the
                // action unavailable.
                if (shopData != null && !shopData.IsLocked() && !shopData.ShopRef.Dummy)
                {
                    SetActionActive();
                }
            }
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    public override void Run()
    {
        var jake = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // 상점으로 걸어가서 닿으면...

        jake.MoveToTransform(SceneHelper.GetBuildingSpawnPoint(context.target), true, () =>
        {
            ManagerBase<UIManager>.Instance.DeselectObject();

            // The door is optional: the sound, the open-door character state and the visit happen
            // even when no Door child exists.
            var targetDoor = context.target.GetComponentInChildren<Door>();
            if (targetDoor != null)
            {
                targetDoor.OpenTheDoor(null);
            }
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Door-Open", 0.8f, false, context.target);
            jake.ChangeState(new CharacterStateOpenDoor(targetDoor));
            SceneHelper.VisitBuilding(context.identity.instanceID);
        }, null);
    }
}
