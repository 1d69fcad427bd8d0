/*
 * Shows the player's own costume screen: it frees the avatar, switches to a costume camera, hides
 * or shrinks the usual HUD, and opens the equip widget for the player's avatar. Horizontal touch
 * drags turn the avatar, and every touch handler returns Fallback.
 */
using UnityEngine;

public class UIStateMyCostume : UIStateBase
{
    private Vector3 lastTouchPos = Vector3.zero;
    
    public UIStateMyCostume() : base(UIState.MyCostume)
    {
    }

    public override bool HasCameraStateControl()
    {
        return true;
    }

    public override void Enter()
    {
        base.Enter();

        PlayerCharacter avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // Releases any held prop with sync and forced release; the path move is stopped in the
        // release callback.
        avatar.ReleasePropAndDoAction(Vector3.zero, ()=>
        {
            avatar.StopPathMove(false);
        }, ReleasePropOptions.SendSync | ReleasePropOptions.MandatoryRelease );
        
        GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStateMyCostume());

        ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
        
        // Targets the equip widget at the player's own avatar ID.
        InstanceID ID = new InstanceID(IdentifierType.Avatar, ManagerBase<DataManager>.Instance.GetMyAvatar().ID);
        AvatarEquipWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Avatar Equip Widget") as AvatarEquipWidget;
        widget.SetTargetID(ID);
        
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
        
        ManagerBase<DialogManager>.Instance.ResetRangeEvents();
    }

    public override void Leave()
    {
        base.Leave();

        // On leaving, the HUD's new icon is marked dirty before the equip widget is hidden.
        MainHUDWidget.SetDirtyNewIcon();
        ManagerBase<WidgetManager>.Instance.HideWidget("Avatar Equip Widget");
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
    }


    public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        // Stores the touch start point so that the first move measures its delta from here.
        lastTouchPos = screenPos;
        return InputResult.Fallback;
    }

    public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
    {
        // Angle
        float deltaX = (screenPos.x - lastTouchPos.x);

        PlayerCharacter avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        if (avatar != null)
        {
            // Each 3 pixels of horizontal drag turn the avatar by one unit, in the opposite
            // direction. For example, a 30-pixel drag to the right lowers targetAngle by 10.
            avatar.targetAngle -= deltaX / 3.0f;
        }

        // The delta is measured per move event, not from the start of the touch.
        lastTouchPos = screenPos;
        return InputResult.Fallback;
    }

    public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
    {
        return InputResult.Fallback;
    }
}
