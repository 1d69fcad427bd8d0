/*
 * Handles a plain tap on a slot building. In the player's own town, a finished construction sends
 * a completion request once under a lock, an unfinished one shows a countdown that follows the
 * building, and anything else plays tap feedback. In another player's town, a building still under
 * construction triggers the no-dock alert before the feedback.
 */
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class SlotBuildingActionSelect : TargetActionBase
{
    public SlotBuildingActionSelect()
        : base(ActionButtonID.SlotBuildingSelect)
    {
    }

    public override ITargetAction New()
    {
        return new SlotBuildingActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.SlotBuilding)
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    /// <summary>
    /// Shared feedback for taps that open nothing: clear the selection, then play the one-shot
    /// highlight.
    /// </summary>
    private void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            SlotBuildingData slotBuildingData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as SlotBuildingData;
            if (slotBuildingData == null || BuildingStateType.BUILDPREPARE != slotBuildingData.BuildingState)
            {
                PlayTouchVFX();
                return;
            }

            // A BuildAt earlier than server time means the build is done.
            if (slotBuildingData.BuildAt < ManagerBase<NetworkManager>.Instance.Now)
            {
                if (slotBuildingData.IsLocked() == false)
                {
                    // 건설이 끝남
                    PlayTouchVFX();
                    // Locking and marking COMPLETECLICKED before the request, which carries the
                    // building ID, stops repeated taps from sending it again; a tap while locked
                    // only deselects. The callback clears the lock.
                    slotBuildingData.Lock();
                    slotBuildingData.BuildState = BuildingBuildState.COMPLETECLICKED;
                    NetworkHelper.SendSlotBuildingComplete
                    (
                        (int)slotBuildingData.BuildingId.id,
                        delegate
                        {
                            slotBuildingData.Lock(false);
                        }
                    );
                }
                else
                {
                    ManagerBase<UIManager>.Instance.DeselectObject();
                }
                return;
            }

            // Still building: show the timer with BuildAt, then pin the widget to follow the
            // building at height 1 and side offset -0.5.
            SceneHelper.SelectVFX.Play(context.target);

            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);
			WidgetBaseEx widget = ManagerBase<WidgetManager>.Instance.ShowWidget("UnderConstruction Widget", context.target.transform, delegate(WidgetBaseEx widgetTmp)
			{
				(widgetTmp as UnderconstructionWidget).SetBuildTimeData(context.identity, slotBuildingData.BuildAt);
			});

            TFollowObject follower = widget.GetComponent<TFollowObject>();
            follower.target = context.target.transform;
            follower.selfTarget = widget.transform;
            follower.height = 1.0f;
            follower.side = -0.5f;
        }
        else
        {
            SlotBuildingData slotBuildingData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as SlotBuildingData;
            // Visitors get the no-dock alert for a building still in BUILDPREPARE, and every
            // visitor tap ends with the feedback.
            if (slotBuildingData != null && BuildingStateType.BUILDPREPARE == slotBuildingData.BuildingState)
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Shipping_NoDock");
            }
            PlayTouchVFX();
        }
    }
}
