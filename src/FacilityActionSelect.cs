/*
 * Offers the default tap action on a facility and reacts to the facility's build state when run. A
 * built facility gets the select effect, a tooltip and a quest notification. Once construction
 * time has passed, the facility view opens; while it is still being built, a countdown widget
 * appears. UpdateTarget must run first, since it builds the context that Run and the helpers read.
 */
using Core;
using UnityEngine;

/// <summary>
/// 시설물 선택 액션
/// </summary>
public class FacilityActionSelect : TargetActionBase
{
    public FacilityActionSelect() : base(ActionButtonID.FacilitySelect)
    {
    }

    public override ITargetAction New()
    {
        return new FacilityActionSelect();
    }

    /// <summary>
    /// Any facility target is enough here, with no town check; the town and build checks happen in
    /// Run.
    /// </summary>
    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Facility)
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    private void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    /// <summary>
    /// Hides any open outdoor prop tooltip before showing it again, then points it at the tapped
    /// object with the facility's blueprint ID.
    /// </summary>
    private void ShowItemToolTip(int refId, IdentifierType idType)
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Outdoor Prop");

        var outdoorProp = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Outdoor Prop") as TooltipOutdoorProp;
        outdoorProp.UpdateView(refId, context.inputTarget.target.transform, idType);
    }


    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // A facility ID missing from local data ends Run with no effect at all, not even the
            // touch effect.
            var data = ManagerBase<DataManager>.Instance.GetFacility((int) context.identity.instanceID.id);
            if (data == null) return;

            if (data.FacilityState != QuavaRix.FacilityState.Wait_For_Build)
            {
                PlayTouchVFX();
                ShowItemToolTip(data.FacilityRef.ID, context.identity.instanceID.idType);

                ManagerBase<QuestManager>.Instance.SendFacilityMainQuestAction((int) data.FacilityID, data.FacilityRef.ID, QuavaRix.Blueprint.MainQuestActionType.FacilityAction);
                return;
            }

            // Construction time has passed: this branch has no return, so after opening the
            // facility view it also falls through to PlayTouchVFX at the end of Run.
            if (data.BuildAt < ManagerBase<NetworkManager>.Instance.Now)
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);

                ManagerBase<UIManager>.Instance.ChangeToGUIView<FacilityWidget>("Facility Widget", GUIViewOption.Default,
                    a =>
                    {
                        a.target = context.target.transform;
                        a.facilityData = data;
                    }
                );
            }
            else
            {
                // Still building: the countdown widget follows the facility with height 1 and side
                // -0.5 and counts down to the BuildAt time from the data.
                var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("UnderConstruction Widget", context.target.transform, widgetTmp =>
                {
                    var widget2 = widgetTmp as UnderconstructionWidget;
                    widget2.SetBuildTimeData(context.identity, data.BuildAt);
                });
                var tFollowObject = widget.GetComponent<TFollowObject>();
                tFollowObject.target = context.target.transform;
                tFollowObject.selfTarget = widget.transform;
                tFollowObject.height = 1;
                tFollowObject.side = -0.5f;
                return;
            }
        }

        PlayTouchVFX();
    }
}
