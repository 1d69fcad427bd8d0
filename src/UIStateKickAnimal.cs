/*
 * Walks the player to within 3 units of an animal and switches the character into a kick state
 * with a tool taken from a fixed reference. Enter shrinks the HUD, forces the animal's idle state,
 * queues the move through JobHelper and saves the zoom before switching to the kick camera; Leave
 * restores that zoom. All touch input is swallowed, and GetViewTarget exposes the animal's
 * transform.
 */
using System;
using Core;
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class UIStateKickAnimal : UIStateBase
{
    AnimalController animalCtrl;
    float currentZoomRate;

    public UIStateKickAnimal( AnimalController wildAnimal )
        : base(UIState.KickAnimal)
    {
        animalCtrl = wildAnimal;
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

        // for disable not-in-wander's animation.
        animalCtrl.UpdateIdleStateForce();

        var playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        JobHelper.Push(() => {

            Core.Action kickWildAnimal = () => {

                CharacterHelper.PlayActionTryEquipTool(22002);

                playerCharacter.ChangeState( new CharacterStateKickWildAnimal( animalCtrl, 22002 ) );
            };

            // kickWildAnimal is passed for both arrival and failure, so the kick runs even if the
            // move does not finish.
            playerCharacter.MoveTo(animalCtrl.AnimalObject.transform.position, 3f, kickWildAnimal, kickWildAnimal);
        });

        ManagerBase<DialogManager>.Instance.ResetRangeEvents();
        ManagerBase<UIManager>.Instance.DeselectObject();

        // Saved before the camera change so Leave can put the zoom back.
        currentZoomRate = GameManager.Scene.CameraController.currentZoomRate;
        GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStateKickAnimal());
    }

    public override void Leave()
    {
        GameManager.Scene.CameraController.SetZoomRate (currentZoomRate);

        base.Leave();
    }

    public override InputResult OnTouchBegin( GameObject hitObject, Ray ray, Vector3 screenPos )
    {
        return InputResult.OverrideAndReturn;
    }

    public override InputResult OnTouchMove( Ray ray, Vector3 screenPos )
    {
        return InputResult.OverrideAndReturn;
    }

    public override InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
    {
        return InputResult.OverrideAndReturn;
    }

    public Transform GetViewTarget()
    {
        return animalCtrl.AnimalObject.transform;
    }
}
