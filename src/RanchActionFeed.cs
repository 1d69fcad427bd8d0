/*
 * Offers a drag-to-feed action on a ranch in the player's own town, active while any animal there
 * is hungry. When dragging starts, it passes the feed item for the ranch type on to the feeding UI
 * state. FilterTarget turns a tap on an animal into a tap on its ranch, UpdateTarget fills the
 * item-choice context, and the drag callbacks read that context.
 */
using QuavaRix.Blueprint;
using UnityEngine;

/// <summary>
/// 축사 먹이주기 액션
/// </summary>
public class RanchActionFeed : TargetActionBase, ITargetActionDraggable
{
    public RanchActionFeed() : base(ActionButtonID.RanchFeed)
    {
    }

    public override ITargetAction New()
    {
        return new RanchActionFeed();
    }

    public override ITargetActionDraggable GetDraggable()
    {
        return this;
    }

    /// <summary>
    /// Replaces a livestock target and its Identity with those of the ranch controller it belongs
    /// to, so the checks below see a ranch; if the animal has no LivestockObject or no controller
    /// is found, both stay as given.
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

        RanchController controller = null;

        if (inputTarget.idType == IdentifierType.Ranch &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            controller = ManagerBase<RanchManager>.Instance.FindController(inputTarget.identity.instanceID);
            var data = controller.GetData();
            // Ranches still waiting for construction, or for its completion, leave the action
            // unavailable.
            if (data.IsWaitForBuild() || data.IsWaitForBuildComplete()) return state;

            if (data.CalcHungryLivestockCount() > 0)
            {
                SetActionActive();
            }
            else
            {
                SetActionInactive(ActionInactiveReason.None);
            }
        }

        // Only reached with a controller set, because the state leaves Unavailable only inside the
        // ranch branch above.
        if (state != ActionState.Unavailable)
        {
            var c = new UIContextItemChooseButton(inputTarget)
            {
                reqQty = 1,
                stuffType = StuffType.Barn
            };

            var refType = controller.GetData().RanchRef.Type;
            // Picks the feed item by ranch type; any other type keeps the context's default
            // itemRefID.
            switch (refType)
            {
                case RanchType.Egg:
                    c.itemRefID = 20119;
                    break;

                case RanchType.Milk:
                    c.itemRefID = 20122;
                    break;

                case RanchType.Pork:
                    c.itemRefID = 20257;
                    break;
            }

            context = c;
        }

        return state;
    }

    public void DragStart()
    {
        var c = context as UIContextItemChooseButton;
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateLivestockFeed(c.target, c.itemRefID));
        ManagerBase<UIManager>.Instance.ItemDragStart();
    }

    public void DragMove(Transform handle)
    {
        var c = context as UIContextItemChooseButton;
        ManagerBase<UIManager>.Instance.ItemDragMove(handle);
        // Refreshes the dragged button's quantity for the chosen item and barn storage while
        // dragging.
        handle.GetComponent<StorageItemChooseButton>().UpdateQty1InProgress(c.itemRefID, c.stuffType);
    }

    public void DragRelease(GameObject surface)
    {
        ManagerBase<UIManager>.Instance.ItemDragRelease();
    }
}
