/*
 * Offers a drag-to-harvest action on trees in the player's own town and enters the tree-harvest UI
 * state when dragging starts.
 */
using Core;
using UnityEngine;

/// <summary>
/// 나무 수확 액션
/// </summary>
public class TreeActionHarvest : TargetActionBase, ITargetActionDraggable
{
    public TreeActionHarvest() : base(ActionButtonID.TreeHarvest)
    {
    }

    public override ITargetAction New()
    {
        return new TreeActionHarvest();
    }

    public override ITargetActionDraggable GetDraggable()
    {
        return this;
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Tree &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var controller = ManagerBase<TreeManager>.Instance.FindController(inputTarget.identity.instanceID);
            // A growing tree shows the action as inactive, even when locked; a tree with fruit is
            // active only when unlocked, and any other state or a locked fruit tree leaves it
            // unavailable.
            if (controller.GetData().State == TreeData.TreeState.Growing)
            {
                SetActionInactive(ActionInactiveReason.None);
            }
            else if (!controller.Locked && controller.GetData().State == TreeData.TreeState.HasFruit)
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

    public void DragStart()
    {
        // Only starts the harvest UI state and the item drag; the release just ends the drag.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateTreeHarvest(context.target));
        ManagerBase<UIManager>.Instance.ItemDragStart();
    }

    public void DragMove(Transform handle)
    {
        ManagerBase<UIManager>.Instance.ItemDragMove(handle);
    }

    public void DragRelease(GameObject surface)
    {
        ManagerBase<UIManager>.Instance.ItemDragRelease();
    }
}
