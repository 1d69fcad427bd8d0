/*
 * Runs the beauty-shop mode. Enter switches the town camera to the beauty-shop camera state and
 * hides the dialog widget, the side widgets and the bottom of the HUD while it shows the shop
 * widget. It also records the camera yaw, the player's facing angle and the chair mesh under the
 * shop's BeautyShopChair. Horizontal drags turn the player and a target chair angle together, and
 * Update eases the chair mesh toward that target each frame. Leave restores the saved yaw and
 * player angle and zeroes the chair's rotation. When the world scene's interior controller exists,
 * it also resets the shop walls, the camera and the widget.
 */
using UnityEngine;

public class UIStateBeautyShop : UIStateBase
{
	private float currentYaw;
	private Vector3 lastTouchPos;

	private PlayerCharacter playerCharacter;
	private float playerAngle;
	/// <summary>
	/// Child object named "m" under the chair; Update rotates it and Leave zeroes its local
	/// rotation.
	/// </summary>
	private Transform chairMesh;
	/// <summary>
	/// Target yaw for the chair mesh in degrees. Touch moves push it past 0 or 360 freely, and
	/// Update wraps it back into range.
	/// </summary>
	private float chairMeshAngle;

	public UIStateBeautyShop()
        : base( UIState.BeautyShop )
	{
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Enter()
	{
		base.Enter();

		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState( new CameraStateBeautyShop() );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Dialog Widget" );
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>( "Main HUD Widget" ).ShrinkBottom( true );
		ManagerBase<UIManager>.Instance.HideSideWidgets( false, false );
        ManagerBase<WidgetManager>.Instance.ShowWidget("Beauty Shop Widget");
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
		ManagerBase<WorldEventManager>.Instance.SendEvent( E_WORLD_EVENT.UI_STATE_BEAUTYSHOP_ENTER );

		// Saved so that Leave can put the camera yaw back when the shop mode ends.
		currentYaw = GameManager.Scene.CameraController.currentSetting.yaw.value;

		playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		playerAngle = playerCharacter.targetAngle;

		BeautyShopInteriorController beautyShopCtrl = ManagerBase<InteriorManager>.Instance.FindController<BeautyShopInteriorController>();
		BeautyShopChair beautyShopChair = beautyShopCtrl.GetGameObject().transform.GetComponentInChildren<BeautyShopChair>();
		chairMesh = GOHelper.FindChild( beautyShopChair.gameObject, "m" ).transform;
		chairMeshAngle = chairMesh.localEulerAngles.y;
	}

	public override void Leave()
	{
		base.Leave();
		GameManager.Scene.CameraController.currentSetting.yaw.value = currentYaw;
		chairMesh.localEulerAngles = Vector3.zero;
		playerCharacter.SetAngle( playerAngle );
		playerCharacter.ForceUpdatePhysics();

		// The walls, widget, camera, prop release and leave event are handled only when a
		// controller for the world scene's interior is found; otherwise Leave skips all of them.
		InteriorController indoorBeautyShopCtrl = ManagerBase<InteriorManager>.Instance.FindController( ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID );
		if ( indoorBeautyShopCtrl != null )
		{
			IndoorBeautyShop indoorBeautyShop = indoorBeautyShopCtrl.GetGameObject().GetComponent<IndoorBeautyShop>();
			indoorBeautyShop.frontWall.gameObject.SetActive( true );
			indoorBeautyShop.rearWall.gameObject.SetActive( false );
			ManagerBase<WidgetManager>.Instance.HideWidget("Beauty Shop Widget");
			GameManager.Scene.MainCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStateIndoor());
			GameManager.Scene.CameraController.FlushCamera();
			ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
			ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().ReleasePropAndDoAction( Vector3.zero );
			ManagerBase<WorldEventManager>.Instance.SendEvent( E_WORLD_EVENT.UI_STATE_BEAUTYSHOP_LEAVE );
		}
	}

	public override InputResult OnTouchBegin( GameObject hitObject, Ray ray, Vector3 screenPos )
	{
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchMove( Ray ray, Vector3 screenPos )
	{
		// Dragging right turns left: a 30-pixel move right gives deltaX -10 degrees. The same
		// delta goes to both the player and the chair target, so they turn together.
		float deltaX = -( screenPos.x - lastTouchPos.x ) / 3f;
		playerCharacter.targetAngle += deltaX;
		chairMeshAngle += deltaX;
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
	{
		return InputResult.OverrideAndReturn;
	}

	public override InputResult OnRotate( float delta_angle )
	{
		return InputResult.OverrideAndReturn;
	}

	public override void Update()
	{
		base.Update();
		float beautyShopChairAngle = chairMesh.localEulerAngles.y;
		// This is an exact float comparison, so the easing block runs every frame until the mesh
		// angle equals the target.
		if ( chairMeshAngle != beautyShopChairAngle )
		{
			// Both angles are wrapped into 0..360 before easing; for example, a target of -30
			// becomes 330.
			beautyShopChairAngle = ( beautyShopChairAngle + 360 ) % 360;
			chairMeshAngle = ( chairMeshAngle + 360 ) % 360;
			// At 60 fps t is about 0.17, so the chair covers about a sixth of the remaining angle
			// each frame. LerpAngle takes the shorter way round the circle.
			float t = Time.deltaTime * 10f;
			beautyShopChairAngle = Mathf.LerpAngle( beautyShopChairAngle, chairMeshAngle, t );
			chairMesh.localEulerAngles = new Vector3( chairMesh.localEulerAngles.x, beautyShopChairAngle, chairMesh.localEulerAngles.z );
		}
	}
}
