/*
 * Offers a drag-to-cut action on a dead, unlocked tree in the player's own town. Dragging enters
 * the tree-cut UI state, and releasing the drag starts the cut if that state is still current.
 */
using Core;
using UnityEngine;

/// <summary>
/// 나무 베기 액션
/// </summary>
public class TreeActionCut : TargetActionBase, ITargetActionDraggable
{
    public TreeActionCut() : base(ActionButtonID.TreeCut)
    {
    }

    public override ITargetAction New()
    {
        return new TreeActionCut();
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
            // This local named state holds the tree's state and hides the action state field,
            // which is why the check below uses this.state.
            var state = controller.GetData().State;

            if (!controller.Locked && state == TreeData.TreeState.Dead)
            {
                SetActionActive();
            }

            if (this.state != ActionState.Unavailable)
            {
                context = new UIContextActionButton(inputTarget);
            }
        }

        // Outside the block the local is out of scope, so this returns the action state.
        return state;
    }

    public void DragStart()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateTreeCut(context.target));
        ManagerBase<UIManager>.Instance.ItemDragStart();
    }

    public void DragMove(Transform handle)
    {
        ManagerBase<UIManager>.Instance.ItemDragMove(handle);
    }

    public void DragRelease(GameObject surface)
    {
        ManagerBase<UIManager>.Instance.ItemDragRelease();
        // The cut starts only if the UI is still in the tree-cut state after the drag ends.
        var uistate = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStateTreeCut;
        if (uistate != null)
        {
            uistate.StartTagetAction();
        }
    }
}
