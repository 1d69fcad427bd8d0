/*
 * Moves a camera smoothly toward a look-at point, using named presets that can inherit from each
 * other. Each Update applies a requested preset, advances any preset blend, then runs
 * UpdateCamera. UpdateCamera eases the zoom, rebuilds the target position and look-at from
 * currentSetting, and moves the smoothed current values a fraction of the way toward them.
 * currentSetting is the shared state: UpdatePreset writes it at once, BlendPreset writes it
 * gradually, and SetYaw/SetZoomRate write it from input. FlushCamera skips the smoothing and snaps
 * the camera to its target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//CameraState ApplyPreset

[ExecuteInEditMode]
public class CameraController : MonoBehaviour
{
    public Camera targetCamera;
    public Transform cameraTransform;
    public Transform audioListenerTransform;
    public bool playerCameraEnabled;
    /// <summary>
    /// Set only by DisableCamera. UpdateCamera combines it with currentSetting.turnOffCamera to
    /// decide targetCamera.enabled.
    /// </summary>
    bool cameraDisabled;

    public CameraSetting currentSetting;
    /// <summary>
    /// Preset being blended in. While it is non-null, Update lerps currentSetting toward it and
    /// clears it once blendTime reaches 1.
    /// </summary>
    CameraSetting nextSetting;
    /// <summary>
    /// blendTime grows by deltaTime * blendSpeed. At the default speed of 1, a blend takes about
    /// one second.
    /// </summary>
    float blendSpeed;
    float blendTime;

    [HideInInspector]
    public float currentOutdoorYaw;
    public float currentOutdoorZoomRate;

    [HideInInspector]
    public float currentIndoorYaw;
    [HideInInspector]
    public float currentIndoorZoomRate;

    public Transform lookAtTarget;
    public Vector3 lookAtPos;
    public float lookAtGroundHeight = 0;

    //애초에 lookAtGround일떈 LookAt이 아무 의미 없음.
    public bool lookAtGround = false;
    /// <summary>
    /// Cached PhysicalObject of lookAtTarget. When active, GetLookAtPos prefers it over the raw
    /// transform.
    /// </summary>
    PhysicalObject lookAtPhysical;

    public E_CAMERA_STATE currentPreset;
    public bool updateNow = false;

    public List<CameraSetting> presets;
    /// <summary>
    /// Snapshot written by SaveControlParams and copied back by RestoreControlParams.
    /// </summary>
    CameraSetting savedSetting = new CameraSetting();

    [HideInInspector]
    public Vector3 currentPosition;
    [HideInInspector]
    public Vector3 currentLookAt;

    [HideInInspector]
    public float currentZoomRate;
    [HideInInspector]
    public float currentDistance;

    [HideInInspector]
    public Vector3 targetPosition;
    [HideInInspector]
    public Vector3 targetLookAt;

    [HideInInspector]
    public bool ignoreRotateInput = false;

    /// <summary>
    /// Eased movement speed. With boost it is pulled toward 5x the preset speed.
    /// </summary>
    float currentSpeed = 0.0f;
    bool boostSpeed = false;

    /// <summary>
    /// Last look-at travel speed and direction. UnboostSpeed turns them into momentum.
    /// </summary>
    float prevTranslationSpeed = 0;
    Vector3 prevTranslationDirection = Vector3.zero;

    public float heightMoveSpeed = 0.5f;
    public float zoomMoveSpeed = 1.0f;

    [HideInInspector]
    public float userControlledZoomRate = 1.5f;
    
    public bool isIdle = false;
    public bool isOutdoor = false;

    /// <summary>
    /// Seeds the remembered outdoor yaw and zoom from the OutdoorInit preset when that preset is
    /// marked as the default source.
    /// </summary>
    void Start()
    {
        CameraSetting st = GetCameraSetting(E_CAMERA_STATE.OutdoorInit);
        if (st.defaultYaw)
        {
            currentOutdoorYaw = st.yaw.value;
        }

        if (st.defaultZoomRate)
        {
            currentOutdoorZoomRate = st.zoomRate.value;
        }
    }

    /// <summary>
    /// Returns a copy of the preset named cameraState, or null if none exists, so callers may
    /// change it freely. When overrideFrom is set, the copy merges in each ancestor through
    /// InheritFrom, nearest parent first. The walk stops at a name that isn't found (with a
    /// warning) or at a preset with no overrideFrom, so overrideFrom chains must not form a cycle.
    /// </summary>
    public CameraSetting GetCameraSetting(E_CAMERA_STATE cameraState)
    {
        CameraSetting baseSetting = presets.Find(preset => preset.state == cameraState.ToString());

        if (baseSetting == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(baseSetting.overrideFrom) == false)
        {
            CameraSetting finalSetting = new CameraSetting(baseSetting);

            do
            {
                string overrideName = baseSetting.overrideFrom;
                baseSetting = presets.Find(preset => preset.state == overrideName);

                if (baseSetting != null)
                {
                    finalSetting.InheritFrom(baseSetting);
                }
                else
                {
                    DCon.LogWarning("Camera preset not found: " + overrideName);
                }
            } while (baseSetting != null && string.IsNullOrEmpty(baseSetting.overrideFrom) == false);

            baseSetting = finalSetting;
        }
        else {
            baseSetting = new CameraSetting(baseSetting);
        }

        // The Outdoor pan limits depend on the resident's level. At or above the RailroadCrossing
        // permit level they are rangeY.min -70 and rangeX.max 60; below it they are -35 and 20.
        if (cameraState == E_CAMERA_STATE.Outdoor)
        {
            bool hasRailroad = ManagerBase<DataManager>.Instance.GetResident().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RailroadCrossing);

            baseSetting.rangeY.min = hasRailroad ? -70f : -35f;
            baseSetting.rangeX.max = hasRailroad ? 60f : 20f;
        }

        return baseSetting;
    }

    /// <summary>
    /// Clamps to 1..2, so for example 2.7 becomes 2. The value is remembered per indoor/outdoor
    /// only when the preset doesn't fix the zoom (zoomRate.enable false), so UpdatePreset can
    /// restore it on the next preset change.
    /// </summary>
    public void SetZoomRate(float rate)
    {
        currentSetting.zoomRate.value = Mathf.Clamp(rate, 1f, 2f);

        if (!currentSetting.zoomRate.enable)
        {
            if (isOutdoor)
            {
                currentOutdoorZoomRate = currentSetting.zoomRate.value;
            }
            else
            {
                currentIndoorZoomRate = currentSetting.zoomRate.value;
            }
        }
    }

    public void InitZoomRate()
    {
        SetZoomRate(userControlledZoomRate);
    }

    public void SetYaw(float angle)
    {
        // C# % keeps the sign, so 370 becomes 10 while -30 stays -30.
        currentSetting.yaw.value = angle % 360f;

        // A yawRange with min == max counts as no limit.
        if (currentSetting.yawRange.enable && currentSetting.yawRange.min != currentSetting.yawRange.max)
        {
            currentSetting.yaw.value = Mathf.Clamp(currentSetting.yaw.value, currentSetting.yawRange.min, currentSetting.yawRange.max);
        }

        // Same rule as SetZoomRate: only yaw that the user controls is remembered for later
        // presets.
        if (!currentSetting.yaw.enable)
        {
            if (isOutdoor)
            {
                currentOutdoorYaw = currentSetting.yaw.value;
            }
            else
            {
                currentIndoorYaw = currentSetting.yaw.value;
            }
        }
    }

    public void SaveControlParams()
    {
        savedSetting.CopyFrom(currentSetting);
    }

    public void RestoreControlParams()
    {
        currentSetting.CopyFrom(savedSetting);
    }

    /// <summary>
    /// The order matters: a pending preset is applied first, the blend then moves currentSetting,
    /// and only then does the camera move from the updated setting.
    /// </summary>
    void Update()
    {
        if (updateNow) {
            if (currentPreset != E_CAMERA_STATE.None) {
                CameraSetting st = GetCameraSetting(currentPreset);
                if (st != null) {
                    ApplyPreset(st);
                }
            }
            updateNow = false;
        }

        if (nextSetting != null) {
            blendTime += Time.deltaTime * blendSpeed;
            BlendPreset(nextSetting, null, blendTime);
            // The BlendPreset call above with t >= 1 has already committed the discrete fields.
            // nextSetting is cleared before ResetPresetBlending, so that call does not re-run
            // UpdatePreset.
            if (blendTime >= 1f) {
                nextSetting = null;
                ResetPresetBlending();
            }
        }

        UpdateCamera(Time.deltaTime);
    }

    public void BoostSpeed()
    {
        boostSpeed = true;
    }

    /// <summary>
    /// Called when a boosted drag ends. It keeps the last measured speed and pushes the look-at by
    /// twice the last translation so the view glides on. The push goes through SetLookAtGround, so
    /// it is clamped and ground-following.
    /// </summary>
    public void UnboostSpeed()
    {
        if (boostSpeed == false)
            return;

        boostSpeed = false;
        currentSpeed = prevTranslationSpeed;

        AddLookAtMomentum(prevTranslationDirection * prevTranslationSpeed * 2.0f);
    }

    /// <summary>
    /// Order of preference: active PhysicalObject, then active transform, then the stored
    /// lookAtPos.
    /// </summary>
    public Vector3 GetLookAtPos()
    {
        if (lookAtPhysical != null && lookAtPhysical.gameObject.activeSelf)
        {
            return lookAtPhysical.GetCameraLookAtPosition();
        }
        else
        if (lookAtTarget != null && lookAtTarget.gameObject.activeSelf)
        {
            return lookAtTarget.position;
        }

        return lookAtPos;
    }

    public void SetLookAtTarget(Transform target)
    {
        lookAtTarget = target;
        // target must be non-null. lookAtPhysical stays null when the target has no
        // PhysicalObject.
        lookAtPhysical = target.GetComponent<PhysicalObject>();
        lookAtGround = false;
    }

    /// <summary>
    /// Keeps the point inside the rectangle set by rangeX (world x) and rangeY (world z) when both
    /// are enabled; y passes through. Trace with rangeX [-35, 20] and x = -50: offsetX becomes -15
    /// and x becomes -35, adding the offset back gives -50, and the final clamp returns -35.
    /// </summary>
    Vector3 ClampLookAtPos(Vector3 pos)
    {
        if (currentSetting.rangeX.enable && currentSetting.rangeY.enable)
        {
            float pos_y = pos.y;
            float x = pos.x;
            float z = pos.z;

            Rect rangeRect = new Rect(currentSetting.rangeX.min, currentSetting.rangeY.min, currentSetting.rangeX.max - currentSetting.rangeX.min, currentSetting.rangeY.max - currentSetting.rangeY.min);

            float offsetX = 0;
            float offsetY = 0;

            if (rangeRect.xMin > x) {
                offsetX = x - rangeRect.xMin;
                x = rangeRect.xMin;
            }

            if (rangeRect.xMax < x) {
                offsetX = x - rangeRect.xMax; 
                x = rangeRect.xMax;
            }

            if (rangeRect.yMin > z) {
                offsetY = z - rangeRect.yMin; 
                z = rangeRect.yMin;
            }

            if (rangeRect.yMax < z) {
                offsetY = z - rangeRect.yMax;
                z = rangeRect.yMax;
            }

            Vector2 ignoredMovement = new Vector2(offsetX, offsetY);
            x += Vector2.Dot(ignoredMovement, Vector2.right);
            z += Vector2.Dot(ignoredMovement, Vector2.up);

            x = Mathf.Clamp(x, rangeRect.xMin, rangeRect.xMax);
            z = Mathf.Clamp(z, rangeRect.yMin, rangeRect.yMax);

            return new Vector3(x, pos_y, z);
        }
        return pos;
    }

    /// <summary>
    /// Does nothing in cinematic mode. Otherwise it fixes the look-at to a clamped point and drops
    /// any followed target. Ground mode is off, so pos.y is kept.
    /// </summary>
    public void SetLookAtTarget(Vector3 pos)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return;
        }

        pos = ClampLookAtPos(pos);

        lookAtPos = pos;
        lookAtTarget = null;
        lookAtPhysical = null;
        lookAtGround = false;
    }

    /// <summary>
    /// Unlike the overload above, this one also runs in cinematic mode. It enables ground mode, so
    /// UpdateLookAtHeight eases y toward the raycast ground height, floored at 0.
    /// </summary>
    public void SetLookAtGround(Vector3 pos)
    {
        pos = ClampLookAtPos(pos);

        lookAtPos = pos;
        lookAtTarget = null;
        lookAtPhysical = null;
        lookAtGround = true;
        lookAtGroundHeight = Mathf.Max(MathFunctions.GetRaycastHeightByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), pos, LayerDef.maskForGround), 0);
    }

    /// <summary>
    /// Freezes the current resolved look-at so dropping a target doesn't make the view jump.
    /// </summary>
    public void ReleaseLookAtTarget()
    {
        lookAtPos = GetLookAtPos();
        lookAtTarget = null;
        lookAtPhysical = null;
        lookAtGround = false;
    }

    void CalcZoomRate(float deltaTime)
    {
        // The 1.5 factor and zoomMoveSpeed scale how fast the zoom catches up. FlushCamera passes
        // 10000, which is large enough to make the lerp snap.
        currentZoomRate = Mathf.Lerp(currentZoomRate, currentSetting.zoomRate.value, deltaTime * currentSetting.speed.value * zoomMoveSpeed * 1.5f);
        // Worked example: fovRange (30, 50) with zoom 1.5 gives 45, while zoom 2 gives 60, capped
        // to 50.
        targetCamera.fieldOfView = Mathf.Min(currentZoomRate * currentSetting.fovRange.min, currentSetting.fovRange.max);

        if (Screen.width <= Screen.height)
        {
            targetCamera.fieldOfView *= 1.5f;
        }

        // zoom 1 maps to distanceRange.min and zoom 2 to its max; 1.5 gives the midpoint.
        currentDistance = Mathf.Lerp(currentSetting.distanceRange.min, currentSetting.distanceRange.max, Mathf.Clamp01(currentZoomRate - 1f));
    }

    /// <summary>
    /// Builds the target camera pose from yaw, zoom-based height and distance, and the look-at
    /// point. At yaw 0 the camera sits on the -z side of the look-at, raised by currentHeight.
    /// </summary>
    void UpdateTarget()
    {
        float currentHeight = Mathf.Lerp(currentSetting.heightRange.min, currentSetting.heightRange.max, Mathf.Clamp01(currentZoomRate - 1f));

        Vector3 unitX = Vector3.right;
        Vector3 unitZ = -Vector3.forward;

        float yaw = currentSetting.yaw.value;

        Quaternion yawRotation = Quaternion.AngleAxis(yaw, Vector3.up);
        Vector3 zoomUnit = yawRotation * unitZ;
        Vector3 translationUnit = yawRotation * unitX;

        Vector3 lookAtPos = GetLookAtPos();

        targetPosition = lookAtPos + Vector3.up * currentHeight + zoomUnit * currentDistance;
        // The aimed point is raised by lookUp. StopCamera subtracts the same amount when it
        // re-anchors.
        targetLookAt = lookAtPos + Vector3.up * currentSetting.lookUp.value;

        // Shifts the look-at on screen by viewportOffset in NDC units. It projects the aimed
        // point, adds the offset, and unprojects to view space. The view-space difference then
        // moves both camera and look-at along world up and the yaw-rotated right axis, so the
        // framing slides without changing the angle.
        if (currentSetting.viewportOffset.value != Vector2.zero)
        {
            //view matrix&projection matrix of the camera
            var viewMatrix = Matrix4x4.TRS(targetPosition, Quaternion.LookRotation(Vector3.Normalize(targetLookAt - targetPosition)), new Vector3(1, 1, -1)).inverse;

            // This fov comes from the preset zoomRate, not the eased currentZoomRate, and has no
            // portrait factor.
            float fov = Mathf.Min(currentSetting.zoomRate.value * currentSetting.fovRange.min, currentSetting.fovRange.max);
            var projectionMatrix = Matrix4x4.Perspective(fov, targetCamera.aspect, targetCamera.nearClipPlane, targetCamera.farClipPlane);

            var vp = projectionMatrix * viewMatrix;

            //get viewport position of the target look at position
            Vector4 viewportPos = new Vector4(targetLookAt.x, targetLookAt.y, targetLookAt.z, 1);
            Vector4 clipspacePos = vp * viewportPos;
            Vector4 NDCSpacePos = clipspacePos / clipspacePos.w;

            //add offset
            NDCSpacePos += new Vector4(currentSetting.viewportOffset.value.x, currentSetting.viewportOffset.value.y, 0, 0);

            //reverse assignment
            NDCSpacePos *= clipspacePos.w;
            Vector4 targetViewportPosWithOffset = projectionMatrix.inverse * NDCSpacePos;

            //get offsets
            Vector4 originViewportPos = viewMatrix * viewportPos;
            Vector3 viewportOffset = targetViewportPosWithOffset - originViewportPos;
            // The view matrix mirrors z with scale (1, 1, -1). The x sign is flipped before the
            // offset is applied along translationUnit.
            viewportOffset.x = -viewportOffset.x;

            //update target camera position, target look at position with offsets
            targetPosition = lookAtPos + Vector3.up * (currentHeight + viewportOffset.y) + (translationUnit * viewportOffset.x) + zoomUnit * currentDistance;
            targetLookAt = lookAtPos + Vector3.up * (currentSetting.lookUp.value + viewportOffset.y)+ (translationUnit * viewportOffset.x);
        }
    }

    void AddLookAtMomentum(Vector3 momentum)
    {
        SetLookAtGround(lookAtPos + momentum);
    }

    /// <summary>
    /// At 60 fps the factor is about 0.083, so each frame closes about 8% of the remaining height
    /// gap.
    /// </summary>
    void UpdateLookAtHeight(float deltaTime)
    {
        float h = Mathf.Lerp(lookAtPos.y, lookAtGroundHeight, deltaTime * 5.0f);
        lookAtPos = new Vector3(lookAtPos.x, h, lookAtPos.z);
    }

    void UpdateCamera(float deltaTime)
    {
        if(lookAtGround) {
            UpdateLookAtHeight(deltaTime);
        }

        // At 60 fps deltaRate is about 0.167. The lower clamp keeps later divisions by deltaRate
        // finite.
        float deltaRate = Mathf.Clamp(deltaTime * 10.0f, 0.0001f, 1.5f);
        CalcZoomRate(deltaTime);
        UpdateTarget();
        
        Vector3 currentCamDir = (currentPosition - currentLookAt);
        Vector3 targetCamDir = (targetPosition - targetLookAt);
        
        // A zero offset, such as both vectors still at their default, leaves no direction to
        // rotate from, so the camera snaps instead.
        if (currentCamDir == Vector3.zero)
        {
            FlushCamera();
            return;
        }

        float currDist = currentCamDir.magnitude;
        float targetDist = targetCamDir.magnitude;

        currentCamDir.Normalize();
        targetCamDir.Normalize();

        //원하는 각도가 너무 차이가 크면 회전을 제한(= 너무 급격하게 회전하면 멀미남)
        float rotateAngle = Mathf.Abs(Mathf.Acos(Vector3.Dot(currentCamDir, targetCamDir))) * Mathf.Rad2Deg;
        float rotateSpeedRate = 1.0f;

        if (rotateAngle != float.NaN)
        {
            //45도 이하는 원하는 정도로 지속적으로 회전
            //45도 이상이면 속도를 줄여서 지속적으로 회전(속도 최소 1/8)
            rotateSpeedRate = 1.0f / Mathf.Max(rotateAngle / 45.0f, 1.0f);
        }

        // Other code can read this to hold off rotation input while a large turn is in progress.
        ignoreRotateInput = rotateSpeedRate < 1.0f;

        //원하는 카메라 이동 속도도 픽셀당 이동 거리이므로 이에 따른 이동 거리가 변하지 않게 하기 위해서 deltaTime을 곱한다
        if (boostSpeed)
        {
            currentSpeed = Mathf.Lerp(currentSpeed, currentSetting.speed.value * 5.0f, deltaRate * 3.0f);
        }
        else
        {
            currentSpeed = Mathf.Lerp(currentSpeed, currentSetting.speed.value, deltaRate * 10.0f);
        }

        // Example: deltaRate 0.167, speed 3 and no slowdown give a moveRate of 0.05, so 5% of the
        // gap is covered this frame.
        float moveRate = Mathf.Clamp01(deltaRate * currentSpeed * rotateSpeedRate / 10.0f);

        //이동 중심 위치 움직임
        Vector3 lookAtPos = Vector3.Lerp(currentLookAt, targetLookAt, moveRate);

        //등속으로 움직이정도가 되는 목표로 이동량을 clamp해줌
        float translationSpeed = Vector3.Distance(lookAtPos, currentLookAt) / deltaRate;
        lookAtPos = Vector3.MoveTowards(currentLookAt, targetLookAt, translationSpeed * deltaRate);

        prevTranslationSpeed = translationSpeed;
        prevTranslationDirection = (targetLookAt - currentLookAt).normalized;

        currentLookAt = lookAtPos;

        //회전
        Quaternion midQuat = Quaternion.Slerp(Quaternion.LookRotation(currentCamDir, Vector3.up), Quaternion.LookRotation(targetCamDir, Vector3.up), moveRate);
        float midDist = Mathf.Lerp(currDist, targetDist, moveRate);
        currentPosition = currentLookAt + midDist * (midQuat * Vector3.forward);

        // Idle means the turn is within 1 degree and the camera moved less than about 0.71 units
        // (squared distance 0.5) this frame.
        isIdle = (float.IsNaN(rotateAngle) || rotateAngle <= 1.0f) && ((cameraTransform.position - currentPosition).sqrMagnitude < 0.5f);
        cameraTransform.position = currentPosition;

        // LookAt needs a non-zero direction.
        if (cameraTransform.position != currentLookAt)
        {
            cameraTransform.LookAt(currentLookAt, Vector3.up);
        }

        // The listener follows the look-at point, not the camera.
        if(audioListenerTransform != null && audioListenerTransform.position != currentLookAt) {
            audioListenerTransform.position = currentLookAt;        
        }

        bool newEnabled = !cameraDisabled && !currentSetting.turnOffCamera;
        if (targetCamera.enabled != newEnabled)
        {
            targetCamera.enabled = newEnabled;
        }
    }

    /// <summary>
    /// Runs UpdateCamera(0) so the camera is switched off at once. deltaRate clamps to 0.0001, so
    /// the camera barely moves.
    /// </summary>
    public void DisableCamera()
    {
        cameraDisabled = true;

        UpdateCamera(0);
    }

    /// <summary>
    /// Finishes any blend, saturates the zoom, and places the camera exactly on its target with no
    /// easing.
    /// </summary>
    public void FlushCamera()
    {
        if (nextSetting != null)
        {
            BlendPreset(nextSetting, null, 1);
            nextSetting = null;
            ResetPresetBlending();
        }

        CalcZoomRate(10000.0f);
        UpdateTarget();

        currentPosition = targetPosition;
        currentLookAt = targetLookAt;

        cameraTransform.position = currentPosition;
        cameraTransform.LookAt(currentLookAt, Vector3.up);
    }

    /// <summary>
    /// Does nothing while a blend is in progress. It anchors the look-at at the current smoothed
    /// point minus lookUp, because UpdateTarget adds lookUp back. The viewport offset is replaced
    /// with a disabled option.
    /// </summary>
    public void StopCamera()
    {
        if (nextSetting != null)
        {
            return;
        }

        ReleaseLookAtTarget();
        SetLookAtTarget(currentLookAt - Vector3.up * currentSetting.lookUp.value);

        targetPosition = currentPosition;
        targetLookAt = currentLookAt;

        currentSetting.viewportOffset = new CameraOptionVector2() { enable = false };
    }

    public void ApplyPreset(E_CAMERA_STATE state)
    {
        ApplyPreset(GetCameraSetting(state));
    }

    public void ApplyPreset(CameraSetting setting)
    {
        if (setting != null)
            ApplyPreset(setting, null);
    }

    /// <summary>
    /// setting must be non-null. A flush preset is applied, aimed and snapped in the same call; any
    /// other preset is blended over the following frames.
    /// </summary>
    public void ApplyPreset(CameraSetting setting, TraitIndoorCamera traitCamera)
    {
        if (setting.flush)
        {
            ResetPresetBlending();
            UpdatePreset(setting, traitCamera);
            ApplyCameraLookAt(currentSetting);
            FlushCamera();
        }
        else
        {
            ApplyPresetSmoothly(setting);
        }
    }

    /// <summary>
    /// ResetPresetBlending first commits any unfinished blend in full, so the new blend starts from
    /// its end state. The look-at switches at once; only the numeric settings blend.
    /// </summary>
    void ApplyPresetSmoothly(CameraSetting setting, float speed = 1.0f)
    {
        ResetPresetBlending();
        nextSetting = setting;
        blendSpeed = speed;
        blendTime = 0;
        ApplyCameraLookAt(nextSetting);
        BlendPreset(nextSetting, null, blendTime);
    }

    public void ResetPresetBlending()
    {
        if (nextSetting != null)
        {
            UpdatePreset(nextSetting, null);
        }
        nextSetting = null;
        blendSpeed = 0f;
    }

    /// <summary>
    /// Copies each enabled field of setting into currentSetting. A non-null traitCamera takes
    /// priority for yawRange, yaw, zoomRate and lookAtPos. Yaw and zoom left disabled fall back to
    /// the remembered indoor/outdoor values with enable false, so later SetYaw/SetZoomRate input is
    /// remembered again. Look-at priority is trait position, preset position, preset transform,
    /// then lookAtPlayer.
    /// </summary>
    void UpdatePreset(CameraSetting setting, TraitIndoorCamera traitCamera)
    {
        if (setting.fovRange.enable)
            currentSetting.fovRange.Set(setting.fovRange);

        if (setting.distanceRange.enable)
            currentSetting.distanceRange.Set(setting.distanceRange);
        
        if (setting.heightRange.enable)
            currentSetting.heightRange.Set(setting.heightRange);
        
        if (setting.lookUp.enable)
            currentSetting.lookUp.Set(setting.lookUp);

        if (traitCamera != null && traitCamera.yawRange.enable)
            currentSetting.yawRange.Set(traitCamera.yawRange);
        else
        if (setting.yawRange.enable)
            currentSetting.yawRange.Set(setting.yawRange);

        if (traitCamera != null && traitCamera.yaw.enable)
            currentSetting.yaw.Set(traitCamera.yaw);
        else
        if (setting.yaw.enable)
            currentSetting.yaw.Set(setting.yaw);
        else
            currentSetting.yaw.Set(new CameraOptionFloat() { enable= false, value = isOutdoor ? currentOutdoorYaw : currentIndoorYaw});

        if (setting.viewportOffset.enable)
            currentSetting.viewportOffset.Set(setting.viewportOffset);

        if (setting.speed.enable)
            currentSetting.speed.Set(setting.speed);

        if (traitCamera != null && traitCamera.zoomRate.enable)
            currentSetting.zoomRate.Set(traitCamera.zoomRate);
        else
        if (setting.zoomRate.enable)
            currentSetting.zoomRate.Set(setting.zoomRate);
        else
            currentSetting.zoomRate.Set(new CameraOptionFloat() { enable = false, value = isOutdoor ? currentOutdoorZoomRate : currentIndoorZoomRate });
        
        if (setting.translateSpeed.enable)
            currentSetting.translateSpeed.Set(setting.translateSpeed);

        if (setting.rangeX.enable)
            currentSetting.rangeX.Set(setting.rangeX);

        if (setting.rangeY.enable)
            currentSetting.rangeY.Set(setting.rangeY);

        currentSetting.lookAtPlayer = false;

        if (traitCamera != null && traitCamera.lookAtPos.enable)
            currentSetting.lookAtPos.Set(traitCamera.lookAtPos);
        else
        if (setting.lookAtPos.enable)
            currentSetting.lookAtPos.Set(setting.lookAtPos);
        else
        if (setting.lookAtTransform.enable)
            currentSetting.lookAtTransform.Set(setting.lookAtTransform);
        else
            currentSetting.lookAtPlayer = setting.lookAtPlayer;

        currentSetting.flush = setting.flush;
        currentSetting.turnOffCamera = setting.turnOffCamera;
        currentSetting.zoomEnabled = setting.zoomEnabled;
        currentSetting.defaultYaw = setting.defaultYaw;
        currentSetting.defaultZoomRate = setting.defaultZoomRate;

        //
        // Apply camera setting to this script's variables
        //

        if (currentSetting.defaultYaw)
        {
            if (isOutdoor)
            {
                currentOutdoorYaw = currentSetting.yaw.value;
            }
            else
            {
                currentIndoorYaw = currentSetting.yaw.value;
            }
        }

        if (currentSetting.defaultZoomRate)
        {
            if (isOutdoor)
            {
                currentOutdoorZoomRate = currentSetting.zoomRate.value;
            }
            else
            {
                currentIndoorZoomRate = currentSetting.zoomRate.value;
            }
        }


        if (string.IsNullOrEmpty(currentSetting.state))
        {
            currentPreset = E_CAMERA_STATE.None;
        }
        else
        {
            // Enum.Parse throws if state isn't an E_CAMERA_STATE name.
            currentPreset = (E_CAMERA_STATE)Enum.Parse(typeof(E_CAMERA_STATE), currentSetting.state);
        }
    }

    /// <summary>
    /// Picks the look-at target in the same order UpdatePreset uses. lookAtPos is a Vector2 mapped
    /// to world x/z at y 0. If nothing applies, or the player is missing, the look-at stays
    /// unchanged.
    /// </summary>
    void ApplyCameraLookAt(CameraSetting setting)
    {
        if (setting.lookAtPlayer)
        {
            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            if (player != null)
            {
                SetLookAtTarget(player.transform);
            }
        }
        else
        if (setting.lookAtPos.enable)
        {
            SetLookAtTarget(new Vector3(setting.lookAtPos.value.x, 0, setting.lookAtPos.value.y));
        }
        else
        if (setting.lookAtTransform.enable)
        {
            SetLookAtTarget(setting.lookAtTransform.value);
        }
    }

    /// <summary>
    /// Lerps currentSetting toward setting by t; angles use LerpAngle so they wrap across 360.
    /// Ranges, look-at choice, flags and currentPreset change only once t &gt;= 1. Returns true
    /// when that final step has run.
    /// </summary>
    bool BlendPreset(CameraSetting setting, TraitIndoorCamera traitCamera, float t)
    {
        if (setting.fovRange.enable)
            currentSetting.fovRange.Lerp(setting.fovRange, t);

        if (setting.distanceRange.enable)
            currentSetting.distanceRange.Lerp(setting.distanceRange, t);
        
        if (setting.heightRange.enable)
            currentSetting.heightRange.Lerp(setting.heightRange, t);
        
        if (setting.lookUp.enable)
            currentSetting.lookUp.Lerp(setting.lookUp, t);

        if (traitCamera != null && traitCamera.yawRange.enable)
            currentSetting.yawRange.LerpAngle(traitCamera.yawRange, t);
        else
        if (setting.yawRange.enable)
            currentSetting.yawRange.LerpAngle(setting.yawRange, t);

        if (traitCamera != null && traitCamera.yaw.enable)
            currentSetting.yaw.LerpAngle(traitCamera.yaw, t);
        else
        if (setting.yaw.enable)
            currentSetting.yaw.LerpAngle(setting.yaw, t);
        else
            currentSetting.yaw.LerpAngle(new CameraOptionFloat() { enable = false, value = isOutdoor ? currentOutdoorYaw : currentIndoorYaw }, t);

        // Unlike the other fields, viewportOffset is blended whether or not it is enabled.
        currentSetting.viewportOffset.Lerp(setting.viewportOffset, t);

        if (setting.speed.enable)
            currentSetting.speed.Lerp(setting.speed, t);

        if (traitCamera != null && traitCamera.zoomRate.enable)
            currentSetting.zoomRate.Lerp(traitCamera.zoomRate, t);
        else
        if (setting.zoomRate.enable)
            currentSetting.zoomRate.Lerp(setting.zoomRate, t);
        else
            currentSetting.zoomRate.Lerp(new CameraOptionFloat() { enable = false, value = isOutdoor ? currentOutdoorZoomRate : currentIndoorZoomRate }, 1.0f);

        if (setting.translateSpeed.enable)
            currentSetting.translateSpeed.Lerp(setting.translateSpeed, t);

        if (t >= 1f)
        {
            if (setting.rangeX.enable)
                currentSetting.rangeX.Set(setting.rangeX);

            if (setting.rangeY.enable)
                currentSetting.rangeY.Set(setting.rangeY);

            currentSetting.lookAtPlayer = false;

            if (traitCamera != null && traitCamera.lookAtPos.enable)
                currentSetting.lookAtPos.Set(traitCamera.lookAtPos);
            else
            if (setting.lookAtPos.enable)
                currentSetting.lookAtPos.Set(setting.lookAtPos);
            else
                currentSetting.lookAtPlayer = setting.lookAtPlayer;

            currentSetting.flush = setting.flush;
            currentSetting.turnOffCamera = setting.turnOffCamera;
            currentSetting.zoomEnabled = setting.zoomEnabled; 
            currentSetting.defaultYaw = setting.defaultYaw;
            currentSetting.defaultZoomRate = setting.defaultZoomRate;

            //
            // Apply camera setting to this script's variables
            //

            if (currentSetting.defaultYaw)
            {
                if (isOutdoor)
                {
                    currentOutdoorYaw = currentSetting.yaw.value;
                }
                else
                {
                    currentIndoorYaw = currentSetting.yaw.value;
                }
            }

            if (currentSetting.defaultZoomRate)
            {
                if (isOutdoor)
                {
                    currentOutdoorZoomRate = currentSetting.zoomRate.value;
                }
                else
                {
                    currentIndoorZoomRate = currentSetting.zoomRate.value;
                }
            }
            
            if (string.IsNullOrEmpty(setting.state))
            {
                currentPreset = E_CAMERA_STATE.None;
            }
            else
            {
                currentPreset = (E_CAMERA_STATE)Enum.Parse(typeof(E_CAMERA_STATE), setting.state);
            }
        }

        return t >= 1f;
    }
}
