/*
 * Runs the avatar-change mode. On Enter the player releases any held prop with the mandatory and
 * sync flags, and the release callback stops path movement. The camera then switches to the
 * costume state, the HUD and side widgets are hidden, and the avatar change widget is shown.
 * Horizontal drags turn the player in place at one degree per three pixels. Leave hides the widget
 * and plays the pop sound.
 */
using UnityEngine;


public class UIStateChangeAvatar : UIStateBase
{
	private Vector3 lastTouchPos;

	public UIStateChangeAvatar()
        : base( UIState.ChangeAvatar )
	{
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Enter()
	{
		base.Enter();
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		player.ReleasePropAndDoAction( Vector3.zero, new Core.Action( () => player.StopPathMove( false ) ),
		                               ReleasePropOptions.MandatoryRelease | ReleasePropOptions.SendSync );

		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState( new CameraStateMyCostume() );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Dialog Widget" );
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>( "Main HUD Widget" ).ShrinkAll();
		ManagerBase<UIManager>.Instance.HideSideWidgets( false, false );
        ManagerBase<WidgetManager>.Instance.ShowWidget("Avatar Change Widget");
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
	}

	public override void Leave()
	{
		base.Leave();
        ManagerBase<WidgetManager>.Instance.HideWidget("Avatar Change Widget");
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
	}

	public override InputResult OnTouchBegin( GameObject hitObject, Ray ray, Vector3 screenPos )
	{
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchMove( Ray ray, Vector3 screenPos )
	{
		// A 30-pixel drag to the right lowers targetAngle by 10. The player is looked up on every
		// move and skipped if null, but lastTouchPos is updated either way.
		float deltaX = screenPos.x - lastTouchPos.x;
		PlayerCharacter playerChar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		if ( playerChar != null )
		{
			playerChar.targetAngle -= deltaX / 3;
		}
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
	{
		return InputResult.Fallback;
	}
}
