/*
 * Lets a visitor water crops on another player's farm. UpdateTarget offers the action as the
 * default only when a town is loaded (its ID is not -1) and that town is not the player's own. Run
 * gives tap feedback and, for a plot with a crop and no helper yet, enters the watering state if
 * buckets remain.
 */
using QuavaRix.Blueprint;
using Core;
using UnityEngine;


public class FarmActionWaterCrop : TargetActionBase
{
    public FarmActionWaterCrop()
        : base(ActionButtonID.FarmWater)
    {
    }

    public override ITargetAction New()
    {
        return new FarmActionWaterCrop();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Farm)
        {
            if (ManagerBase<DataManager>.Instance.GetTown().ID != -1 && !ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                SetActionRunAsDefault();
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
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Crop-Select", 0.5f, false, context.target);

        FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController(context.inputTarget.identity.instanceID);
        // A locked plot gets only the feedback that has already played.
        if (farmCtrl.Locked)
        {
            return;
        }

        FarmData farmData = farmCtrl.GetData();
        if (farmData.HasCrop() && farmData.HelperId == 0)
        {
            // Buckets already committed to locked plots count as used. Example: with 3 buckets and
            // 3 locked plots the result is 0, so the max-count alert appears and the state does
            // not change.
            int locked = ManagerBase<FarmManager>.Instance.GetLockCount();
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().WaterBucket.FarmWaterBucketCount - locked <= 0)
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_WateringCountMax");
                return;
            }

            ManagerBase<UIManager>.Instance.ChangeState(new UIStateFarmWater(farmCtrl));
        }
    }
}
