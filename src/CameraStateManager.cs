/*
 * Camera state machine. CameraStateManager gives each state the PlayerCamera and the scene's
 * CameraController when the state is set up. A state's Enter applies the controller preset
 * matching its own E_CAMERA_STATE ID, and most subclasses only bind an ID. The indoor-init state
 * adds per-interior overrides. The town-arrival state snaps to a far shot and then sets nearer
 * values for the camera to ease toward.
 */
using UnityEngine;

public class CameraStateManager : StateManager
{
    PlayerCamera playerCamera;

    public CameraStateManager(PlayerCamera camera)
    {
        playerCamera = camera;
    }

    public bool ChangeState(StateBase nextState)
    {
        return ChangeState(nextState, false);
    }

    /// <summary>
    /// The cast assumes every managed state is a CameraState. Setup must run before Enter, which
    /// uses controller.
    /// </summary>
    protected override void OnSetupState(StateBase state, bool reset)
    {
        (state as CameraState).Setup(playerCamera, GameManager.Scene.CameraController);
    }

    protected override void OnChangeState(StateBase prevState, StateBase nextState)
    {
    }
}

public class CameraState : StateBaseEx
{
    protected PlayerCamera camera;
    protected CameraController controller;
    protected Transform cameraTransform;

    /// <summary>
    /// The enum is stored as the int ID and cast back in Enter.
    /// </summary>
    protected CameraState(E_CAMERA_STATE state) : base((int)state) { }

    public void Setup(PlayerCamera camera, CameraController controller)
    {
        this.camera = camera;
        this.cameraTransform = camera.transform;
        this.controller = controller;
    }

    public override void Enter()
    {
        E_CAMERA_STATE state = (E_CAMERA_STATE)ID;
        controller.ApplyPreset(state);
    }

    public override void Leave()
    {
    }

    public virtual void UpdateTargetPos()
    {
    }

    public virtual void UpdateZoomRate(float deltaTime)
    {
    }

    /// <summary>
    /// Intersects the screen ray with the y = 0 plane. Example: origin y 10 and direction y -0.5
    /// give a scale of 20, landing at y 0. This assumes the ray points downward; a horizontal ray
    /// divides by zero.
    /// </summary>
    Vector3 GetPosOnPlane(Vector2 screenPos)
    {
        Vector3 screenPosOnNearClipPlane = new Vector3(screenPos.x, screenPos.y, controller.targetCamera.nearClipPlane);
        Ray rayOnScreenCursor = controller.targetCamera.ScreenPointToRay(screenPosOnNearClipPlane);
        return rayOnScreenCursor.origin + rayOnScreenCursor.direction * (rayOnScreenCursor.origin.y / Mathf.Abs(rayOnScreenCursor.direction.y));
    }

    /// <summary>
    /// Moves the look-at by the opposite of the finger's ground-plane travel, so the ground appears
    /// to follow the finger. Boost makes the camera keep up during the drag.
    /// </summary>
    public virtual void OnTouchMove(Vector3 screenFrom, Vector3 screenTo)
    {
        Vector3 posFrom = GetPosOnPlane(screenFrom);
        Vector3 posTo = GetPosOnPlane(screenTo);

        Vector3 translation = posTo - posFrom;
        Vector3 lookAt = controller.GetLookAtPos() - new Vector3(translation.x, 0, translation.z);

        controller.BoostSpeed();
        controller.SetLookAtGround(lookAt);
    }

    public virtual void Flush()
    {
        controller.FlushCamera();
    }
}

public class CameraStateSceneChange : CameraState
{
    public CameraStateSceneChange() : base(E_CAMERA_STATE.SceneChange) { }
}

public class CameraStateOutdoorInit : CameraState
{
    public CameraStateOutdoorInit() : base(E_CAMERA_STATE.OutdoorInit) { }
}

public class CameraStateOutdoor : CameraState
{
    public CameraStateOutdoor() : base(E_CAMERA_STATE.Outdoor) { }
}

public class CameraStateOutdoorEnter : CameraState
{
    public CameraStateOutdoorEnter() : base(E_CAMERA_STATE.OutdoorEnter) { }
}

public class CameraStateIndoorInit : CameraState
{
    public CameraStateIndoorInit() : base(E_CAMERA_STATE.IndoorInit) { }

    /// <summary>
    /// Uses the current interior's TraitIndoorCamera, if it has one, to override yaw, yaw range,
    /// zoom and look-at on top of the IndoorInit preset.
    /// </summary>
    public override void Enter()
    {
        TraitIndoorCamera traitCamera = null;

        InteriorController ic = ManagerBase<InteriorManager>.Instance.FindController(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);

        if (ic != null)
        {
            traitCamera = ic.GetGameObject().GetComponent<TraitIndoorCamera>();
        }

		E_CAMERA_STATE state = (E_CAMERA_STATE)ID;

		CameraSetting setting = controller.GetCameraSetting(state);
		


        if (setting != null)
            controller.ApplyPreset(setting, traitCamera);
    }
}

public class CameraStateIndoor : CameraState
{
    public CameraStateIndoor() : base(E_CAMERA_STATE.Indoor) { }
}

public class CameraStateTownArrive : CameraState
{
	public CameraStateTownArrive() : base(E_CAMERA_STATE.TownArrive) { }

	/// <summary>
	/// base.Enter applies the preset, then the view is pinned to the player. The far framing
	/// (height 50, distance 100, yaw 135) is forced and snapped to with Flush. The nearer values
	/// written afterwards are what the camera then eases toward on later frames.
	/// </summary>
	public override void Enter()
	{
		base.Enter();
		
		// 카메라 설정 임시로 바꾸기
		controller.SetLookAtTarget(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().transform);
		controller.currentSetting.heightRange.min = 50;
		controller.currentSetting.heightRange.max = 50;
		controller.currentSetting.distanceRange.min = 100;
		controller.currentSetting.distanceRange.max = 100;
		controller.currentSetting.yaw.value = 135;
		Update();
		Flush();
		// 카메라 설정 원래대로 돌리기
		controller.currentSetting.heightRange.min = 10;
		controller.currentSetting.heightRange.max = 10;
		controller.currentSetting.distanceRange.min = 18;
		controller.currentSetting.distanceRange.max = 18;
		controller.currentSetting.speed.value = 3;
		controller.currentSetting.yaw.value = 145;
	}
}
