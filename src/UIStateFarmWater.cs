/*
 * Walks the player to a farm plot, puts the character into a crop-watering state and sends the
 * farm's water message to the server when that state's callback runs. Enter saves the camera zoom
 * before switching to a work camera, and Leave restores it, so Leave relies on Enter having run
 * first.
 */
using UnityEngine;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;

public class UIStateFarmWater : UIStateBase
{
    FarmController farmCtrl;
    float currentZoomRate;

    public UIStateFarmWater( FarmController farmCtrl )
        : base(UIState.FarmWater)
    {
        this.farmCtrl = farmCtrl;
    }

    public override bool HasCameraStateControl()
    {
        return true;
    }

    public override void Enter()
    {
        base.Enter();

        ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);

        var playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        // The move is queued through JobHelper rather than started inline, and MoveTo stops within
        // 1.0 of the plot.
        JobHelper.Push(() => {

            playerCharacter.MoveTo(farmCtrl.GetObject().transform.position, 1.0f, () => {

                // The watering state's completion callback sends the farm ID as an int together
                // with the plot's current world position.
                playerCharacter.ChangeState(new CharacterStateWateringCrop(farmCtrl, 21016, () => {

                    // send farm plant water message
                    NetworkHelper.SendFarmCropWater((int)farmCtrl.ID.id, farmCtrl.GetObject().transform.position);

                }));
            });
        });

        ManagerBase<DialogManager>.Instance.ResetRangeEvents();
        ManagerBase<UIManager>.Instance.DeselectObject();

        currentZoomRate = GameManager.Scene.CameraController.currentZoomRate;
        GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStatePlayerWork(farmCtrl.GetObject().transform.position));
    }

    public override void Leave()
    {
        GameManager.Scene.CameraController.SetZoomRate (currentZoomRate);

        base.Leave();
    }
}
