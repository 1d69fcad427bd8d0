/*
 * Makes selecting a ranch the default action and tells the beginner guide about the tap. When run,
 * it either plays the select effect, asks the server to complete a build whose time has passed, or
 * shows the remaining build time.
 */
using Core;
using UnityEngine;

/// <summary>
/// 목장 선택 액션
/// </summary>
public class RanchActionSelect : TargetActionBase
{
    public RanchActionSelect() : base(ActionButtonID.RanchSelect)
    {
    }

    public override ITargetAction New()
    {
        return new RanchActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Ranch)
        {
            SetActionRunAsDefault();
        }

        // The beginner guide is notified here, each time a ranch target is evaluated, not in Run.
        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
            var beginner = BeginnerGuide.GetBeginnerGuide();
            if (beginner != null)
            {
                beginner.OnClickRanch(context.identity.instanceID.id);
            }
        }

        return state;
    }

    private void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var ranch = ManagerBase<DataManager>.Instance.GetRanch((int) context.identity.instanceID.id);
            // Ranches missing from local data or not in the Building state just get the touch
            // effect.
            if (ranch == null || ranch.RanchState != RanchData.State.Building)
            {
                PlayTouchVFX();
            }
            else if (ranch.BuildAt < ManagerBase<NetworkManager>.Instance.Now)
            {
                // The lock keeps repeated taps from sending the completion request twice; it is
                // released in the server callback.
                if (!ranch.IsLocked())
                {
                    PlayTouchVFX();
                    ranch.Lock(true);
                    ranch.BuildState = RanchBuildState.COMPLETECLICKED;
                    NetworkHelper.SendRanchComplete((int) ranch.RanchID, () =>
                    {
                        ranch.Lock(false);
                    });
                }
                else
                {
                    PlayTouchVFX();
                }
            }
            else
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);

                // Build not yet finished: a countdown widget follows the ranch with height 1 and
                // side -0.5, fed with the ranch's build time.
                var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("UnderConstruction Widget", context.target.transform,
                    widgetTmp =>
                    {
                        var widget2 = widgetTmp as UnderconstructionWidget;
                        widget2.SetBuildTimeData(context.identity, ranch.BuildAt);
                    }
                );
                var tFollowObject = widget.GetComponent<TFollowObject>();
                tFollowObject.target = context.target.transform;
                tFollowObject.selfTarget = widget.transform;
                tFollowObject.height = 1;
                tFollowObject.side = -0.5f;
            }
        }
        else
        {
            // Outside the player's own town a tap only plays the touch effect.
            PlayTouchVFX();
        }
    }
}
