/*
 * Handles a plain tap on a beauty shop: the select action is the default whenever the target is a
 * beauty shop, and Run decides what the tap means. Outside the player's town, or for a shop not
 * under construction, the tap only plays selection feedback. For a shop under construction, a
 * build time that has passed sends a completion request once, and one that has not passed shows a
 * countdown widget that follows the building.
 */
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class BeautyShopActionSelect : TargetActionBase
{
    public BeautyShopActionSelect()
        : base(ActionButtonID.BeautyShopSelect)
    {
    }

    public override ITargetAction New()
    {
        return new BeautyShopActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.BeautyShop)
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
            BeautyShopData beautyShopDataTmp = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as BeautyShopData;
            if (beautyShopDataTmp == null || BuildingStateType.BUILDPREPARE != beautyShopDataTmp.BuildingState)
            {
                PlayTouchVFX();
                return;
            }

            // A BuildAt earlier than server time means construction has finished.
            if (beautyShopDataTmp.BuildAt < ManagerBase<NetworkManager>.Instance.Now)
            {
                // The lock and COMPLETECLICKED are set before the request, so a repeated tap while
                // it is pending only deselects. The callback passed to the request releases the
                // lock.
                if (beautyShopDataTmp.IsLocked() == false)
                {
                    PlayTouchVFX();
                    beautyShopDataTmp.Lock();
                    beautyShopDataTmp.BuildState = BuildingBuildState.COMPLETECLICKED;
                    NetworkHelper.SendBeautyShopComplete
                    (
                        delegate
                        {
                            beautyShopDataTmp.Lock(false);
                        }
                    );
                }
                else
                {
                    ManagerBase<UIManager>.Instance.DeselectObject();
                }
                return;
            }

            // Construction is still running: show the timer widget with the shop's BuildAt, then
            // pin it to follow the building at height 1 and side offset -0.5.
            SceneHelper.SelectVFX.Play(context.target);

            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);
			WidgetBaseEx widget = ManagerBase<WidgetManager>.Instance.ShowWidget("UnderConstruction Widget", context.target.transform, delegate(WidgetBaseEx widgetTmp)
			{
				(widgetTmp as UnderconstructionWidget).SetBuildTimeData(context.identity, beautyShopDataTmp.BuildAt);
			});

            TFollowObject follower = widget.GetComponent<TFollowObject>();
            follower.target = context.target.transform;
            follower.selfTarget = widget.transform;
            follower.height = 1.0f;
            follower.side = -0.5f;
        }
        else
        {
            PlayTouchVFX();
        }
    }
}
