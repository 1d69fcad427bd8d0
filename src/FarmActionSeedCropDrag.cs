/*
 * Builds a seeding action for one item and one farm target, and drives the drag that plants it.
 * The constructor looks up the item's Stuff row, stores the item ID and type in the context, and
 * marks the action Inactive if the avatar's level is too low. While the seed state runs, each drag
 * move refreshes the quantity shown on the dragged button.
 */
using System;
using QuavaRix.Blueprint;
using Core;
using UnityEngine;


public class FarmActionSeedCropDrag : TargetActionBase, ITargetActionDraggable
{
    private Stuff stuffRef;

    public FarmActionSeedCropDrag(InputTarget inputTarget, int itemRefID)
        : base(ActionButtonID.FarmSeed)
    {
        stuffRef = BlueprintStorage.Instance.Tables.Stuff[itemRefID];

        context = new UIContextItemChooseButton(inputTarget)
        {
            itemRefID = itemRefID,
            stuffType = stuffRef.Type
        };

        // Example: with LevLimit 8 and avatar level 7 the state becomes Inactive with
        // NotEnoughLevel and levLimit 8. Otherwise the state is left as the base constructor set
        // it.
        bool isLevelSatisfied = ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= stuffRef.LevLimit;
        if (isLevelSatisfied == false)
        {
            state = ActionState.Inactive;
            inactiveReason = ActionInactiveReason.NotEnoughLevel;
            levLimit = stuffRef.LevLimit;
        }
    }

    public override ITargetActionDraggable GetDraggable()
    {
        // No draggable is returned while the state is Active; any other state, including Inactive,
        // can be dragged.
        if (state == ActionState.Active)
            return null;

        return this;
    }

    public void DragStart()
    {
        // This local hides the field of the same name so that the item-specific fields can be
        // read.
        UIContextItemChooseButton context = this.context as UIContextItemChooseButton;

        ManagerBase<UIManager>.Instance.ChangeState(new UIStateCropSeed(context.target, context.itemRefID));

        ManagerBase<UIManager>.Instance.ItemDragStart();
    }

    public void DragMove(Transform handle)
    {
        UIContextItemChooseButton context = this.context as UIContextItemChooseButton;

        ManagerBase<UIManager>.Instance.ItemDragMove(handle);

        // Each move asks the handle's choose button to update its in-progress quantity for this
        // item and type.
        handle.GetComponent<StorageItemChooseButton>().UpdateQty1InProgress(
            context.itemRefID,
            context.stuffType
        );
    }

    public void DragRelease(GameObject surface)
    {
        ManagerBase<UIManager>.Instance.ItemDragRelease();
    }
}
