/*
 * Offers entering a beauty shop. The action becomes Active only for a shop with an interior, in a
 * town whose ID is not -1, whose data is present, unlocked, in the Normal state and not a Dummy
 * blueprint. Run walks the player to the building's spawn point. In the callback handed to
 * MoveToTransform, it opens the door, plays the door sound, switches the character to the
 * open-door state and visits the building.
 */
using UnityEngine;

public class BeautyShopActionEnter : TargetActionBase
{
    public BeautyShopActionEnter()
        : base(ActionButtonID.BuildingEnter)
    {
    }

    public override ITargetAction New()
    {
        return new BeautyShopActionEnter();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.BeautyShop
            && ManagerBase<DataManager>.Instance.GetTown().ID != -1)
        {
            QuavaRix.Blueprint.BeautyShop beautyShopRef = BlueprintStorage.Instance.Tables.BeautyShop[inputTarget.identity.refID];
            if (!string.IsNullOrEmpty(beautyShopRef.Interior))
            {
                // A missing controller or one of another type leaves the data null, keeping the
                // action unavailable.
                BeautyShopController controller = ManagerBase<BuildingManager>.Instance.FindController(inputTarget.identity.instanceID) as BeautyShopController;
                BeautyShopData beautyShopData = null;
                if (controller != null)
                {
                    beautyShopData = controller.GetData();
                }

                // Dummy shop blueprints are refused even when every other check passes.
                if (beautyShopData != null && !beautyShopData.IsLocked() && beautyShopData.BuildingState == QuavaRix.BeautyShopState.Normal && !beautyShopData.BeautyShopRef.Dummy)
                {
                    SetActionActive();
                }
            }
        }

        if (state != ActionState.Unavailable)
        {
            // Run reads the target and instance ID from this stored context.
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    public override void Run()
    {
        PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        playerCharacter.MoveToTransform(SceneHelper.GetBuildingSpawnPoint(context.target), true, () =>
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            Door door = context.target.GetComponentInChildren<Door>();
            if (door != null)
            {
                door.OpenTheDoor(null);
            }

            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Door-Open", 0.8f, false, context.target);
            playerCharacter.ChangeState(new CharacterStateOpenDoor(door));

            SceneHelper.VisitBuilding(context.identity.instanceID);
        }, null);
    }
}
