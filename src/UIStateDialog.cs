/*
 * Dialog mode shows the dialog widget for a talker and a speaker ID. It hides the HUD, the side
 * widgets and several notification widgets, and switches the town camera to the talk state. It
 * saves the camera yaw on Enter and restores it on Leave. When a Talk is given, the open and close
 * events carry it. Leave always sends a dialogue-finished event, or the cutscene variant while a
 * cutscene is playing. Zoom and rotate return Override.
 */
using UnityEngine;


public class UIStateDialog : UIStateBase
{
	private Identity talkerIdentify;
	private Talk talk;
	private float cameraYaw;
	private int speakerId;

	public UIStateDialog( Talk talk, Identity talkerIdentify, int speakerId = 0 )
        : base( UIState.Dialog )
	{
		this.talk = talk;
		this.talkerIdentify = talkerIdentify;
		this.speakerId = speakerId;
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Enter()
	{
		base.Enter();

		// Saved so that Leave can put the yaw back after the talk camera state.
		cameraYaw = GameManager.Scene.CameraController.currentSetting.yaw.value;

		MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>( "Main HUD Widget" );
		if ( hud != null )
		{
			hud.ShrinkAll();
		}
		ManagerBase<UIManager>.Instance.HideSideWidgets( false, false );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Line Noti Chat Widget" );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Line Noti Gacha Widget" );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Line Special Noti Chat Widget" );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Line Noti Posy Widget" );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Line Noti Specialty Widget" );
		DialogWidget dialogWidget = ManagerBase<WidgetManager>.Instance.ShowWidget( "Dialog Widget" ) as DialogWidget;

		// The talker and speaker ID are set on the widget right after it is shown, before the open
		// event is sent.
		dialogWidget.talker = talkerIdentify;
		dialogWidget.speakerRefID = speakerId;
		ManagerBase<UIManager>.Instance.DeselectObject();
		if ( talk != null )
		{
			ManagerBase<WorldEventManager>.Instance.SendEvent( E_WIDGET_EVENT.NPC_DIALOG_OPEN, talk );
		}

		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState( new CameraStateTalk() );
	}

	public override void Leave()
	{
		// Unlike most states here, Leave does all its own work first and calls base.Leave last.
		GameManager.Scene.CameraController.currentSetting.yaw.value = cameraYaw;
		ManagerBase<WidgetManager>.Instance.HideWidget( "Dialog Widget" );

		if ( talk != null )
		{
			ManagerBase<WorldEventManager>.Instance.SendEvent( E_WIDGET_EVENT.NPC_DIALOG_CLOSE, talk );
		}
		// The dialogue has ended: a cutscene's talk (NTAgentHelper.TalkAndWait) or a speech waits for this.
		ManagerBase<WorldEventManager>.Instance.SendEvent( ManagerBase<CutsceneManager>.Instance.IsPlaying ? E_WIDGET_EVENT.CUTSCENE_DIALOGUE_FINISHED : E_WIDGET_EVENT.DIALOGUE_FINISHED );
		base.Leave();
	}

	public override InputResult OnZoom( float zoom_rate )
	{
		return InputResult.Override;
	}

	public override InputResult OnRotate( float delta_angle )
	{
		return InputResult.Override;
	}
}
