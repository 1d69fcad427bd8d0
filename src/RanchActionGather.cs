/*
 * Offers a drag-to-collect action on a ranch in the player's own town, active when any animal has
 * a product ready. When dragging starts, it hands the ranch object to the gather UI state.
 * UpdateTarget stores the ranch data that UpdateState later reads, so UpdateState needs at least
 * one UpdateTarget call on a ranch first.
 */
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

/// <summary>
/// 축사 수집 액션
/// </summary>
public class RanchActionGather : TargetActionBase, ITargetActionDraggable
{
    /// <summary>
    /// Kept from the last ranch target so the state can be recomputed without a new target.
    /// </summary>
    private RanchData ranchData;

    public RanchActionGather() : base(ActionButtonID.RanchGather)
    {
    }

    public override ITargetAction New()
    {
        return new RanchActionGather();
    }

    public override ITargetActionDraggable GetDraggable()
    {
        return this;
    }

    /// <summary>
    /// Same redirection as feeding: a tapped animal is swapped for its ranch's object and Identity
    /// when both can be found.
    /// </summary>
    public override void FilterTarget(ref GameObject target, ref Identity identity)
    {
        if (identity != null && identity.instanceID.idType == IdentifierType.Livestock)
        {
            var livestock = target.GetComponent<LivestockObject>();
            if (livestock != null)
            {
                var controller = ManagerBase<RanchManager>.Instance.FindController(livestock.ranchNo);
                if (controller != null)
                {
                    target = controller.GetGameObject();
                    identity = target.GetComponent<Identity>();
                }
            }
        }
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Ranch &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var controller = ManagerBase<RanchManager>.Instance.FindController(inputTarget.identity.instanceID);
            ranchData = controller.GetData();
            if (ranchData.IsWaitForBuild() || ranchData.IsWaitForBuildComplete()) return state;

            UpdateState();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    public override void UpdateState()
    {
        // Active when at least one animal has a product, otherwise Inactive; this never sets the
        // action back to Unavailable.
        state = ranchData.CalcLivestockCountHasProduct() > 0 ? ActionState.Active : ActionState.Inactive;
    }

    public void DragStart()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateLivestockGather(context.target));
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
