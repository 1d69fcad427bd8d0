/*
 * Drives the player camera through a CameraStateManager created in Start. Each frame (outside the
 * town idle scene, and while the scene's controller enables the player camera) it updates the
 * current state, then picks a state to match the scene and the player's riding. About every 0.1s
 * it also hides VFXTransparent objects between the player and this object. Input callbacks change
 * zoom and yaw on the scene's CameraController and always return Fallback.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour, InputListener
{
    /// <summary>
    /// Created in Start, so public calls made before Start would find it null.
    /// </summary>
    CameraStateManager cameraStateManager;
    /// <summary>
    /// When true, CheckTransparentObject returns at once; set by the three VFX methods.
    /// </summary>
    bool disabledTransparentVfx;
    /// <summary>
    /// Accumulates frame time until it passes 0.1s, then resets to zero.
    /// </summary>
    float transparentCheckTimer = 0f;

	// Use this for initialization
	void Start ()
    {
        // Paired with the removal in OnDestroy, so the input manager stops calling this object
        // once it is destroyed.
        ManagerBase<InputManager>.Instance.AddInputListener(this, false);
		cameraStateManager = new CameraStateManager(this);
        // The first state is always the scene-change state; CheckCameraState replaces it later
        // from Update.
        cameraStateManager.ChangeState(new CameraStateSceneChange());
	}

    void OnDestroy()
    {
        ManagerBase<InputManager>.Instance.RemoveInputListener(this);
    }

    public E_CAMERA_STATE GetCurrentState()
    {
        StateBase state = cameraStateManager.GetCurrentState();
        // Before any state is set, this reports None rather than throwing.
        if(state == null)
        {
            return E_CAMERA_STATE.None;
        }

        return (E_CAMERA_STATE)state.ID;
    }

    public void ChangeState(StateBase state)
    {
        cameraStateManager.ChangeState(state);
    }

	public void Flush()
	{
        var state = cameraStateManager.GetCurrentState();
        // States that do not derive from CameraState are skipped without error.
        var cameraState = state as CameraState;
        if (cameraState != null)
        {
            cameraState.Flush();
        }
	}

    void CheckCameraState(PlayerCharacter playerCharacter)
    {
        UIStateBase currentState = ManagerBase<UIManager>.Instance.GetUIStateBase();
        // A UI state that claims camera control blocks automatic switching, so a state it set is
        // not replaced every frame.
        if (currentState != null && currentState.HasCameraStateControl())
        {
            return;
        }

        // Scenes other than Outdoor, Indoor and Avatar keep whatever state is current.
        switch (GameManager.CurrentScene)
        {
            case SceneType.Outdoor:
            case SceneType.Indoor:
                CheckCameraStateAtTownScene(playerCharacter);
                break;
            case SceneType.Avatar:
                CheckCameraStateAtAvatarScene();
                break;
        }
    }

	void Update ()
    {
        if(GameManager.IsTownScene() && GameManager.CurrentScene == SceneType.TownIdle)
        {
            return;
        }

        var scene = GameManager.Scene;
        var controller = scene.CameraController;
        // Without a controller, or with the player camera off, nothing runs, not even the state
        // update.
        if (controller != null && controller.playerCameraEnabled)
        {
            // 카메라 상태 업데이트
            cameraStateManager.Update();

            // 매 0.1초마다 오브젝트 반투명처리
            transparentCheckTimer += Time.deltaTime;
            PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

            // Runs every frame even when the player is null; the town check handles a null
            // character.
            CheckCameraState(playerCharacter);
            // At 60 fps, 7 frames (7 × 0.0167 ≈ 0.117) pass 0.1, so the check runs about every
            // seventh frame.
            if(transparentCheckTimer > 0.1f)
            {
                if(playerCharacter != null)
                    CheckTransparentObject(controller, playerCharacter);

                // Reset even with no player, and any time beyond 0.1s is dropped rather than
                // carried over.
                transparentCheckTimer = 0f;
            }
        }
    }

    public void DisableTransparentVFX()
    {
        disabledTransparentVfx = true;
    }

    public void EnableTransparentVFX()
    {
        disabledTransparentVfx = false;
    }

    public void ToggleTransparentVFX()
    {
        disabledTransparentVfx = !disabledTransparentVfx;
    }

    void CheckTransparentObject(CameraController controller, PlayerCharacter character)
    {
        if(disabledTransparentVfx)
        {
            return;
        }

        var characterTransform = character.transform;
        var startPosition = characterTransform.position;
        var cameraPosition = transform.position;
        var dir = (cameraPosition - startPosition);
        Ray ray = new Ray(startPosition, dir);
        // Stops 1 unit short of this object, with Epsilon as the floor: 5 units away gives a
        // 4-unit ray, and 0.5 away gives Epsilon.
        var distance = Mathf.Max(Vector3.Distance(transform.position, startPosition) - 1f, Mathf.Epsilon);

        // RaycastAll returns every hit, not only the nearest, so every marked object along the
        // line is hidden.
        var hits = Physics.RaycastAll(ray, distance);
        for (int i = 0; i < hits.Length; ++i)
        {
            var hit = hits[i];
            // GetComponentInParent also searches the collider's ancestors, so one VFXTransparent
            // on a parent covers its child colliders.
            var info = hit.collider.GetComponentInParent<VFXTransparent>();
            if(info != null)
            {
                info.Hide();
            }
        }
    }

    void CheckCameraStateAtAvatarScene()
    {
        E_CAMERA_STATE state = GetCurrentState();
        // Switches only on a mismatch, so the state is not rebuilt every frame.
        if (state != E_CAMERA_STATE.AvatarMaker)
        {
            cameraStateManager.ChangeState(new CameraStateAvatarMaker());
        }
    }

	public void CheckCameraStateAtTownScene(PlayerCharacter character)
    {
        E_CAMERA_STATE state = GetCurrentState();
        // Riding matters only for an existing, active character; riding states other than
        // TRAIN_RUN leave the camera as it is.
        if (character != null && character.gameObject.activeSelf && character.onRiding)
        {
            switch (character.GetCurrentCharacterState())
            {
                case E_CHARACTER_STATE.TRAIN_RUN:
                    if (state != E_CAMERA_STATE.TownArrive)
                        cameraStateManager.ChangeState(new CameraStateTownArrive());
                    break;
            }
        }
        else
        {
            if (ManagerBase<DataManager>.Instance.IsOutdoor())
            {
                // Leaving TownArrive goes to OutdoorInit; any other state that is not Outdoor goes
                // straight to Outdoor.
                if (state == E_CAMERA_STATE.TownArrive)
                {
                    cameraStateManager.ChangeState(new CameraStateOutdoorInit());
                }
                else if (state != E_CAMERA_STATE.Outdoor)
                {
                    cameraStateManager.ChangeState(new CameraStateOutdoor());
                }
            }
            else
            {
                if (state != E_CAMERA_STATE.Indoor)
                {
                    cameraStateManager.ChangeState(new CameraStateIndoor());
                }
            }
        }
    }

	/// <summary>
	/// Requires the current state to be a CameraState, because the cast result is used without a
	/// null check.
	/// </summary>
	public void TouchMoveDelta(Vector3 screenFrom, Vector3 screenTo)
	{
		(cameraStateManager.GetCurrentState() as CameraState).OnTouchMove(screenFrom, screenTo);
	}

	/// <summary>
	/// The touch callbacks take no action and return Fallback.
	/// </summary>
	public InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        return InputResult.Fallback;
    }

	public InputResult OnTouchMove(Ray ray, Vector3 screenPos)
    {
        return InputResult.Fallback;
    }

	public InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
	{
		return InputResult.Fallback;
	}

	public InputResult OnZoom(float zoomRate)
	{
		CameraController controller = GameManager.Scene.CameraController;
		// When the current preset disables zoom, the input is ignored.
		if (controller.currentSetting.zoomEnabled == false) 
		{
			return InputResult.Fallback;
		}

		// SceneType is tested as bit flags, so zoom applies only when the current scene shares a
		// bit with Town.
		if ((GameManager.CurrentScene & SceneType.Town) != 0)
		{
			if (ManagerBase<UIManager>.Instance.IsAllowZoom() == false) {
				return InputResult.Fallback;
			}

			float oldRate = controller.currentSetting.zoomRate.value;
			// zoomRate is a multiplier: a rate of 1.5 pinched by 0.9 becomes 1.35.
			float newRate = oldRate * zoomRate;
			// While BackscreenEmpty is active, zoom has a floor of 1.6 outdoors and 1.5 indoors;
			// 1.35 indoors becomes 1.5. No upper limit is applied here.
			if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("BackscreenEmpty"))
			{
				if(ManagerBase<DataManager>.Instance.IsOutdoor())
				{
					if(newRate < 1.6f)
					{
						newRate = 1.6f;
					}
				}
				else if (newRate < 1.5f)
				{
					newRate = 1.5f;
				}
			}

			controller.SetZoomRate(newRate);
			// Also recorded as the user's chosen zoom rate, next to the value applied above.
			controller.userControlledZoomRate = newRate;
		}

		// Fallback is returned even when the zoom was applied.
		return InputResult.Fallback;
	}

	public InputResult OnRotate(float deltaAngle)
	{
		if(GameManager.IsTownActive() == false)
			return InputResult.Fallback;

		if (ManagerBase<UIManager>.Instance.IsTutorialMode())
			return InputResult.Fallback;

		CameraController controller = GameManager.Scene.CameraController;
		// A preset can block rotation entirely.
		if (controller.currentSetting.rotateDisable)
		{
			return InputResult.Fallback;
		}

		// 카메라 방향 바뀔 시 컴퍼스 갱신
		if (controller.ignoreRotateInput == false)
		{
			// Adds the drag angle to the current yaw; yaw 90 with delta -15 gives 75.
			controller.SetYaw(controller.currentSetting.yaw.value + deltaAngle);
			{
				// The compass refreshes only after a yaw change, and only if the HUD widget
				// exists.
				MainHUDWidget mainHUDWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
				if (mainHUDWidget != null)
					mainHUDWidget.UpdateCompass();
			}
		}

		return InputResult.Fallback;
	}
}
