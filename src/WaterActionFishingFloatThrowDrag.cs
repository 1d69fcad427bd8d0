/*
 * Drags a fishing float item onto a water target. The constructor sets up the item context and
 * level gate, the drag enters the float-throw UI state, and the first drag movement over the
 * target starts fishing.
 */
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public class WaterActionFishingFloatThrowDrag : TargetActionBase, ITargetActionDraggable
{
    private readonly Stuff stuffRef;
    private bool dragged;

    public WaterActionFishingFloatThrowDrag(InputTarget inputTarget, int itemRefID) : base(ActionButtonID.FloatThrow)
    {
        context = new UIContextItemChooseButton(inputTarget)
        {
            itemRefID = itemRefID
        };

        stuffRef = BlueprintStorage.Instance.Tables.Stuff[itemRefID];
        // Below the item's level limit the action becomes inactive, with the reason and required
        // level stored for display.
        var levelCheck = ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= stuffRef.LevLimit;
        if (!levelCheck)
        {
            state = ActionState.Inactive;
            inactiveReason = ActionInactiveReason.NotEnoughLevel;
            levLimit = stuffRef.LevLimit;
        }
    }

    public override ITargetActionDraggable GetDraggable()
    {
        // Only a non-active state returns this object as draggable; an active one returns null.
        if (state == ActionState.Active)
        {
            return null;
        }

        return this;
    }

    public void DragStart()
    {
        var c = context as UIContextItemChooseButton;
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateFishingFloatThrow(c.target, c.itemRefID));
        ManagerBase<UIManager>.Instance.ItemDragStart();
    }

    public void DragMove(Transform handle)
    {
        GameObject hitted = ManagerBase<UIManager>.Instance.ItemDragMove(handle);
        // The dragged flag makes fishing start at most once per drag, on the first move whose hit
        // object is the target.
        if (!dragged && hitted != null && hitted == context.target)
        {
            dragged = true;
            var uistate = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStateFishingFloatThrow;
            if (uistate != null)
            {
                uistate.TryFishing(hitted);
            }
        }
    }

    public void DragRelease(GameObject surface)
    {
        ManagerBase<UIManager>.Instance.ItemDragRelease();
        // A release that never reached the target returns the UI to its basic state.
        if (!dragged)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
    }
}
