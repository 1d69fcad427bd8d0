/*
 * Lets the player harvest a farm plot in their own town by dragging from its action button.
 * UpdateTarget activates the action when the plot's controller is unlocked and its data has a crop
 * ready to harvest, and it stores that controller in a field. The drag methods then use that
 * field, so UpdateTarget must run before DragStart.
 */
using QuavaRix.Blueprint;
using Core;
using UnityEngine;


public class FarmActionHarvestCrop : TargetActionBase, ITargetActionDraggable
{
    /// <summary>
    /// Set by UpdateTarget for the last farm checked in the player's town, and read by DragStart.
    /// </summary>
    private FarmController farmCtrl;

    public FarmActionHarvestCrop()
        : base(ActionButtonID.FarmHarvest)
    {
    }

    public override ITargetAction New()
    {
        return new FarmActionHarvestCrop();
    }

    public override ITargetActionDraggable GetDraggable()
    {
        return this;
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Farm)
        {
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                farmCtrl = ManagerBase<FarmManager>.Instance.FindController(inputTarget.identity.instanceID);
                FarmData farmData = farmCtrl.GetData();

                // CanHavest is checked only after HasCrop, so an empty plot never reaches it.
                if (!farmCtrl.Locked && farmData.HasCrop() && farmData.CanHavest())
                {
                    SetActionActive();
                }
            }
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);

            // Whenever the harvest button is shown, the beginner guide, if there is one, is told
            // that a farm was clicked.
            BeginnerGuide guideComp = BeginnerGuide.GetBeginnerGuide();
            if (guideComp != null)
            {
                guideComp.OnClickFarm();
            }
        }

        return state;
    }

    public void DragStart()
    {
        // The harvest UI state is entered for the stored farm's object before the item drag
        // starts.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateCropHarvest(farmCtrl.GetGameObject()));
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
