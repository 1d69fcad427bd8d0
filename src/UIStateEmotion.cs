/*
 * Emotion mode shrinks the bottom of the HUD, switches to the emotion camera and starts the given
 * coroutine through JobHelper. Update first waits for the player to reach the emotion idle state.
 * Once the player leaves that state, it changes to a normal UI state and selects the player.
 */
using System.Collections;
using UnityEngine;

public class UIStateEmotion : UIStateBase
{
	private IEnumerator routine;
	private PlayerCharacter playerCharacter;
	private bool emotionState;

	public UIStateEmotion( IEnumerator routine ) : base( UIState.Emotion )
	{
		this.routine = routine;
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Enter()
	{
		base.Enter();
		ManagerBase<WidgetManager>.Instance.HideWidget( "Dialog Widget" );
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>( "Main HUD Widget" ).ShrinkBottom( false );
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
		playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState( new CameraStateEmotion() );
		JobHelper.Run( routine );
	}

	public override void Update()
	{
		base.Update();
		// Update runs in two phases. emotionState latches true on the first frame the player is in
		// emotion idle, so the state is not ended before the emote has begun.
		if ( !emotionState )
		{
			emotionState = playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE_FOR_EMOTION;
			return;
		}
		if ( playerCharacter.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE_FOR_EMOTION )
		{
			ManagerBase<UIManager>.Instance.ChangeState( new UIStateNormal( true ) );
			ManagerBase<UIManager>.Instance.SelectTarget( playerCharacter.gameObject );
		}
	}

	public override void Leave()
	{
		base.Leave();
	}
}
