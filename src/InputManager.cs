/*
 * Dispatches touch and mouse input each frame. It picks a device implementation by platform and
 * polls it for begin, zoom, rotate, move and end, in that order, passing each event to listeners
 * in list order. A result flagged Override stops the listener loop for that event;
 * OverrideAndReturn is tested next and either suppresses the rest of the gesture or leaves Update.
 * Gesture state is set on begin, accumulated on move and cleared by ResetTouch. A touch that
 * begins over a GUI collider disables move and end for that gesture. On end, the object that
 * stayed under the pointer since begin receives an OnTouch message.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : ManagerBase<InputManager>, IUpdatable
{
    #region AUX.ETC
    private InputBase currentDevice = null;
    private Ray ray = new Ray();

    private GameObject raycastTarget = null;
    private float raycastDistance = 100f;
    private int raycastLayerMask = LayerDef.maskForTouch;

    private List<InputListener> listeners = new List<InputListener>();

    private GameObject selectedObject = null;

    private Vector3 touchDragPos;
    private Vector3 lastTouchDragPos;
    private float touchDragDistance;	// 한 플레임 시간동안 발생하는 거리
    private float touchDragDeltaDistance;	// 전체적으로 드레그 쳤을때 발생하는 거리
    private float touchBeginAt = 0;     // 터치 시작했을 때의 시간
    private bool touchBeginValid = false;   // 터치 이벤트 유호성 _ OnTouchBegin 이벤트가 발생해도 여전히 false임에 주의
    private bool ignoreTouchEvent = false; // 연이어 발생하는 터치 이벤트를 무시함

    private float lastGUIInputTime = Time.realtimeSinceStartup;
    private float lastInputTime = Time.realtimeSinceStartup;
    #endregion

    #region Accessor
    public float TouchDragDistance { get { return touchDragDistance; } }
    public float TouchDragDeltaDistance { get { return touchDragDeltaDistance; } }
    public float TouchBeginAt { get { return touchBeginAt; } }
    public Vector3 LastTouchDragPos { get { return lastTouchDragPos; } }
    #endregion

    public InputManager()
    {
        Init();
    }

    /// <summary>
    /// Desktop and editor builds get mouse input; mobile builds get touch input.
    /// </summary>
    void Init()
    {
        if(Application.isMobilePlatform == false)
            this.currentDevice = new InputMouse();
        else
            this.currentDevice = new InputTouch();
    }

	/// <summary>
	/// Besides clearing gesture state, marking the begin invalid stops move and end handling until
	/// a fresh touch begins.
	/// </summary>
	public override void UnloadTown () {
		ResetTouch();
        touchBeginValid = false;
	}

    public InputBase GetCurrentDeveice() { return this.currentDevice; }
	public GameObject GetSelectedObject() { return this.selectedObject; }

    public void SetParams(GameObject target, float distance, int layerMask)
    {
        raycastTarget = target;
        raycastDistance = distance;
        raycastLayerMask = layerMask;
    }

    /// <summary>
    /// A listener added with high = true goes to the front, so it sees events before all others and
    /// can override them; adding a duplicate returns false and changes nothing.
    /// </summary>
    public bool AddInputListener(InputListener listener, bool high = false)
    {
        if (listeners.Contains(listener) == false)
        {
            if (high == true)
                listeners.Insert(0, listener);
            else
                listeners.Add(listener);

            return true;
        }

        return false;
    }

    public void RemoveInputListener(InputListener listener)
    {
        listeners.Remove(listener);
    }

    /// <summary>
    /// Casts through the UI camera and tests the ray origin against GUI 2D colliders; a hit also
    /// stamps the GUI input time that IsIdle checks.
    /// </summary>
    bool CheckOverUI()
    {
        Camera current_camera = UICamera.currentCamera;
        if (current_camera == null) return false;

        Vector3 screenPos = Vector3.zero;
        Ray ray = new Ray();
        if (currentDevice.TouchInputRay(current_camera, ref ray, ref screenPos))
        {
            if (Physics2D.OverlapPoint(ray.origin, LayerDef.maskForGUI) != null)
            {
                lastGUIInputTime = Time.realtimeSinceStartup;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Idle requires both GUI and world input to be older than idlePeriod. Example: idlePeriod 30,
    /// last input at 100 s, now 131 s gives true, provided the last GUI touch is also before 101 s.
    /// </summary>
    public bool IsIdle(float idlePeriod)
    {
        return lastGUIInputTime + idlePeriod < Time.realtimeSinceStartup && lastInputTime + idlePeriod < Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Turns move and end handling back on for the current gesture, whatever the UI check at begin
    /// decided.
    /// </summary>
    public void SetTouchBeginValid()
    {
        // FingerGestures에 의한 이벤트는 OnTouchBegin보다 먼저 이벤트가 전송됨 - 유호성을 검사해야 하므로 무시함
        touchBeginValid = true;
        ignoreTouchEvent = false;
    }

    void ResetTouch()
    {
        selectedObject = null;
        touchDragDeltaDistance = touchDragDistance = 0;
        lastTouchDragPos = touchDragPos = Vector3.zero;
        touchBeginAt = 0;
    }

    public void Update()
    {
        // During cinematic mode no device events are polled or dispatched, and any gesture state
        // is left as it was.
        if (ManagerBase<UIManager>.Instance.IsCinematicMode()) return;

        Camera camera = GameManager.Scene.MainCamera;
        if (camera == null) return;

        Vector3 screenPos = Vector3.zero;

        if (currentDevice.TouchBegin(camera, ref ray, ref screenPos))
        {
            // A begin over the UI returns at once, which also skips zoom and rotate polling for
            // this frame.
            touchBeginValid = !CheckOverUI();
            if (touchBeginValid == false)
                return;

            lastInputTime = Time.realtimeSinceStartup;
            ignoreTouchEvent = false;
            touchBeginAt = Time.realtimeSinceStartup;
            touchDragPos = screenPos;
            touchDragDistance = 0;
            lastTouchDragPos = screenPos;

            // The object hit at begin is remembered as the tap candidate for the end of the touch.
            GameObject selObj = GetRaycastHitObject(ray);
            selectedObject = selObj;

            foreach (InputListener listener in listeners)
            {
                InputResult result = listener.OnTouchBegin(selObj, ray, screenPos);
                if((result & InputResult.Override) == InputResult.Override)
                    break;
                if ((result & InputResult.OverrideAndReturn) == InputResult.OverrideAndReturn)
                {
                    ignoreTouchEvent = true;
                    break;
                }
            }
        }

        // 터치 리스너들은 독점이 가능하며 이 경우 가장 최근 추가한 리스너가 무조건 처리함
        // Check zoom value
        float zoom_rate = 1f;
        // After listeners see a zoom, the gesture is reset and ignored, so a pinch never ends as a
        // tap or a drag; OverrideAndReturn leaves Update without that reset.
        if (currentDevice.TouchZoom(ref zoom_rate))
        {
            lastInputTime = Time.realtimeSinceStartup;

            foreach (InputListener listener in listeners)
            {
                InputResult result = listener.OnZoom(zoom_rate);
                if((result & InputResult.Override) == InputResult.Override)
                    break;
                if ((result & InputResult.OverrideAndReturn) == InputResult.OverrideAndReturn)
                    return;
            }

			ResetTouch();
            ignoreTouchEvent = true;
        }

        // Check rotation value
        float angle = 0;
        // Rotation follows the same rule as zoom: listeners first, then reset and ignore the rest
        // of the gesture.
        if (currentDevice.TouchRotate(ref angle))
        {
            lastInputTime = Time.realtimeSinceStartup;

			foreach (InputListener listener in listeners)
            {
                InputResult result = listener.OnRotate(angle);
                if ((result & InputResult.Override) == InputResult.Override)
                    break;
                if ((result & InputResult.OverrideAndReturn) == InputResult.OverrideAndReturn)
                    return;
            }

			ResetTouch();
            ignoreTouchEvent = true;
		}

        // Check multiple touch moves after touch begins
        if (touchBeginValid && currentDevice.TouchMove(camera, ref ray, ref screenPos) && ignoreTouchEvent == false)
        {
            // This runs only for a touch that began off the UI and that no listener or pinch has
            // taken over.
            lastInputTime = Time.realtimeSinceStartup;
            // touchDragPos는 이동하면서 안쓰는 변수가 되므로 외부(ex. 워터 드랍 이펙트)에서 사용가능하게 lastTouchDragPos에 복사
            lastTouchDragPos = touchDragPos;
            // Example: begin at (0,0), then moves to (3,4) and (3,10): the deltas are 5 then 6,
            // for a total drag of 11.
            touchDragDeltaDistance = Vector3.Distance(touchDragPos, screenPos);
            touchDragDistance += touchDragDeltaDistance;
            touchDragPos = screenPos;

            // 범위를 넘어서서 이동하면 더이상 선택되지 않음 Failure
            GameObject selObj = GetRaycastHitObject(ray);
            // The candidate must stay under the pointer on every move; once lost, it is not
            // restored even if the pointer returns.
            if (selObj != selectedObject)
                selectedObject = null;

            foreach (InputListener listener in listeners)
            {
                InputResult result = listener.OnTouchMove(ray, screenPos);
                if ((result & InputResult.Override) == InputResult.Override)
                    break ;
                if ((result & InputResult.OverrideAndReturn) == InputResult.OverrideAndReturn)
                {
                    ignoreTouchEvent = true;
                    break ;
                }
            }
        }

        // Check endpoint after touch begins
        if (touchBeginValid && currentDevice.TouchEnd(camera, ref ray, ref screenPos))
        {
            // The camera speed boost is released on every valid end, even when the gesture was
            // being ignored.
            lastInputTime = Time.realtimeSinceStartup;

            var cameraController = GameManager.Scene.CameraController;
            if (cameraController != null) cameraController.UnboostSpeed();

            // For an ignored gesture, listeners, OnTouch and ResetTouch are all skipped, so its
            // state stays until the next begin.
            if (ignoreTouchEvent == false)
            {
                lastTouchDragPos = touchDragPos;
                touchDragDeltaDistance = Vector3.Distance(touchDragPos, screenPos);
                touchDragDistance += touchDragDeltaDistance;
                touchDragPos = screenPos;

                foreach (InputListener listener in listeners)
                {
                    InputResult result = listener.OnTouchEnd(ray, screenPos);
                    if ((result & InputResult.Override) == InputResult.Override)
                        break;
                    if ((result & InputResult.OverrideAndReturn) == InputResult.OverrideAndReturn)
                        return ;
                }

                if (selectedObject != null)
                {
                    // DontRequireReceiver lets the tap go to objects that have no OnTouch handler
                    // without raising an error.
                    selectedObject.SendMessage("OnTouch", SendMessageOptions.DontRequireReceiver);
                    selectedObject = null;
                }

                ResetTouch();
			}
        }
    }

    /// <summary>
    /// Raycast마스크는 SceneLayer로 구현하지만 나중에 마우스가 움직임에 따라 원하지 않는 곳이 마우스 밑으로 지나가는 문제가 발생할 수도 있어서 마우스로 클릭하는 특별한 상황에서는 IgnoreRaycast 레이어를 사용
    /// </summary>
    public GameObject GetRaycastHitObject(Ray ray)
    {
        return GetRaycastHitObject(ray, raycastDistance);
    }

    /// <summary>
    /// raycastTarget's own colliders are tested first, ignoring the layer mask. Otherwise a
    /// 0.1-radius sphere cast uses the mask. A hidden transparent hit, or a hit with no touchable
    /// object, re-casts from one unit past the hit point with the remaining distance. Example:
    /// distance 100 and a hit 40 units out give a new cast of 59 units starting 41 units out.
    /// </summary>
    public GameObject GetRaycastHitObject(Ray ray, float distance)
    {
        RaycastHit hitInfo;

        GameObject hitObject = null;
        if (raycastTarget != null)
        {
            Collider[] colliders = raycastTarget.GetComponentsInChildren<Collider>();
            if (colliders != null)
            {
                for (int i = 0; i < colliders.Length; ++i)
                {
                    Collider collider = colliders[i];
                    if (collider.Raycast(ray, out hitInfo, distance))
                    {
                        hitObject = raycastTarget;
                        break;
                    }
                }
            }
        }

        if (hitObject == null)
        {
            if (Physics.SphereCast(ray, 0.1f, out hitInfo, distance, raycastLayerMask) == false)
                return null;

            hitObject = hitInfo.collider.gameObject;

            // CHECK hidden behind transparent
            VFXTransparent vfxTransparent = hitObject.GetComponent<VFXTransparent>();
            if (vfxTransparent != null && vfxTransparent.IsHidden())
            {
                Ray newRay = new Ray(hitInfo.point + ray.direction, ray.direction);
                float newDist = distance - Vector3.Distance(ray.origin, newRay.origin);
                return GetRaycastHitObject(newRay, newDist);
            }

			hitObject = GOHelper.FindTouchableObject(hitObject);
            if (hitObject == null)
            {
                // 터치할 수 없는 곳을 건드림 -> touchable 객체를 찾을때까지 계속 ray cast 함
                Ray newRay = new Ray(hitInfo.point + ray.direction, ray.direction);
                float newDist = distance - Vector3.Distance(ray.origin, newRay.origin);
                return GetRaycastHitObject(newRay, newDist);
            }
        }

        // A touchable component reporting false yields null outright, without casting further.
        if (hitObject != null)
        {
            TraitTouchable touchable = hitObject.GetComponent<TraitTouchable>();
            if (touchable != null && touchable.IsTouchable() == false)
                return null;
        }

        return hitObject;
    }

    /// <summary>
    /// Switches every UI camera to accept controller, mouse, keyboard and touch input.
    /// </summary>
    public void Enable2DInput()
    {
        foreach (UICamera cam in UICamera.list)
        {
            cam.useController = true;
            cam.useMouse = true;
            cam.useKeyboard = true;
            cam.useTouch = true;
        }
    }

    public void Disable2DInput()
    {
        foreach (UICamera cam in UICamera.list)
        {
            cam.useController = false;
            cam.useMouse = false;
            cam.useKeyboard = false;
            cam.useTouch = false;
        }
    }

    /// <summary>
    /// Enabling all input currently means only re-enabling UI camera input.
    /// </summary>
    public void EnableAllInput()
    {
        Enable2DInput();
    }
}
