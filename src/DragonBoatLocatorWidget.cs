/*
 * Shows an edge-of-screen marker pointing at a target in the town. Each LateUpdate, when the
 * target's TraitVisibility reports it as not visible and the camera is being dragged, the marker
 * does four things: it projects the target into UI space, clamps it inside a safe rect,
 * circle-casts from the UI origin toward it to place the marker, and rotates bg to face the
 * target. In every other frame it hides. UpdateVisibility scales the Child object in or out with
 * LeanTween, cancelling any tween still running. Clicking recentres the camera on the target,
 * except in tutorial mode.
 */
using UnityEngine;

public class DragonBoatLocatorWidget : WidgetBase
{
	public Transform attachTo;
	public UISprite icon;
	public Transform bg;
	
	Transform cachedTransform;
	Transform child;
    TraitVisibility traitVisible;

    int manualWidth;
    /// <summary>
    /// Collider radius plus a 10-unit margin. It is the half-size of the clamping rect and the
    /// distance the marker is pulled back from the hit point.
    /// </summary>
    float circleRadius;
    /// <summary>
    /// Id of the running LeanTween scale tween, or 0 when none is running.
    /// </summary>
    int tweenID;
    bool isVisible;

    const string normalBG = "Social_ProfBgLine2";

    protected override void Start()
    {
		base.Start();
		child = transform.Find("Child");
        manualWidth = WidgetManager.Instance.GetWidth();
        circleRadius = bg.GetComponent<CircleCollider2D>().radius + 10f;
        cachedTransform = transform;

        isVisible = false;
        // Starts hidden at zero scale, so the first show tween grows the child from nothing.
        child.localScale = Vector3.zero;
        child.gameObject.SetActive(false);
    }

    bool ShouldShowWidget()
    {
        if (attachTo == null || !attachTo.gameObject.activeSelf) {
			return false;
		}

		// The visibility component is fetched every frame and kept in a field for LateUpdate to
		// read.
		traitVisible = attachTo.GetComponentInChildren<TraitVisibility>();
		if (traitVisible == null || !UIManager.Instance.IsAllowCameraMove()) {
			return false;
		}
        return true;
    }

	void LateUpdate()
    {
        if (!ShouldShowWidget()) {
            UpdateVisibility(false);
            return;
        }

        // This local shadows the field. It holds this frame's wanted state, and UpdateVisibility
        // applies it to the field.
        bool isVisible = false;
        Vector2 targetPoint = Vector2.zero;
        float angle = 0f;

        if (!traitVisible.isVisible && PlayerHelper.GetPlayer().IsCameraDragging()) {
            // Aims 1.5 world units above the target's position.
            Vector3 position = attachTo.position + Vector3.up * 1.5f;
            Vector2 screenPoint = GUIUtil.TownWorldToUIScreenPoint(position);
            // A square of side 2*circleRadius centred on the target's UI point. For example, a
            // radius of 50 gives a 100x100 rect.
            Rect targetScreenRect = new Rect(screenPoint.x - circleRadius, screenPoint.y - circleRadius, circleRadius * 2f, circleRadius * 2f);
            Rect safeTargetRect = WidgetManager.Instance.GetSafeRect(targetScreenRect);

            position.x = Mathf.Clamp(position.x, safeTargetRect.xMin, safeTargetRect.xMax);
            position.y = Mathf.Clamp(position.y, safeTargetRect.yMin, safeTargetRect.yMax);

            // 우선 타겟을 화면 내부로 옮김. 실제 ui 표시는 target circle과 광장 미니맵 중심에서 쏜 ray가 만나는 곳에 표시
            targetPoint.x = Mathf.Clamp(screenPoint.x, safeTargetRect.xMin, safeTargetRect.xMax);
            targetPoint.y = Mathf.Clamp(screenPoint.y, safeTargetRect.yMin, safeTargetRect.yMax);

            // Converts the clamped point and the UI origin to screen pixels, then to UI-camera
            // world points, which form the cast's start and direction.
            Vector2 screenPosition = GUIUtil.UIScreenPointToScreen(manualWidth, targetPoint.x, targetPoint.y);
            Vector2 screenCenter = GUIUtil.UIScreenPointToScreen(manualWidth, 0, 0);
            Camera camera = WidgetManager.Instance.GetCamera();
            Vector3 startRayPoint = camera.ScreenToWorldPoint(screenPosition);
            Vector3 rayOrigin = camera.ScreenToWorldPoint(screenCenter);
            float scale = WidgetManager.Instance.GetUIRoot().transform.localScale.x;

            // 광장 미니맵 중심 (rayOrigin) 에서 쏜 ray 와 target circle 이 만나는 곳을 찾음
            // 목표 gameobject 의 위치가 화면 끝에 닿는지와 상관없이 광장 미니맵 원의 가장자리를 기준으로 방향이 결정되서
            // 목표와 화면 끝이 잘 이어지지 않는 경우가 있었음
            RaycastHit2D hit = Physics2D.CircleCast(rayOrigin, (circleRadius - 20) * scale, (startRayPoint - rayOrigin).normalized, 1600 * scale, LayerDef.maskForHUD);
            if (hit.collider != null) {
                // The hit point is converted back to UI space and moved by circleRadius toward the
                // UI origin, then clamped again.
                targetPoint = GUIUtil.UIWorldToUIScreenPoint(hit.point) + (-targetPoint.normalized * circleRadius);
                targetPoint.x = Mathf.Clamp(targetPoint.x, safeTargetRect.xMin, safeTargetRect.xMax);
                targetPoint.y = Mathf.Clamp(targetPoint.y, safeTargetRect.yMin, safeTargetRect.yMax);
            }

            // The angle is measured from the marker point to the target's screen point, relative
            // to straight down (0, -1).
            angle = MathFunctions.GetTargetAngle2D(targetPoint, screenPoint, new Vector2(0, -1));
            isVisible = true;
        }

        // Rotation and position are applied only while the marker is meant to be visible. They are
        // not updated while the hide tween runs.
        if (UpdateVisibility(isVisible)) {
            bg.localRotation = Quaternion.Euler(0f, 0f, angle);
            Vector3 pos = new Vector3(targetPoint.x, targetPoint.y, 0f);
            if (cachedTransform.localPosition != pos) {
                cachedTransform.localPosition = pos;
            }
        }
    }

    bool UpdateVisibility(bool visible)
    {
        // Only a change of state starts a tween. Any previous tween is cancelled first, so a show
        // and a hide never run at once.
        if (isVisible != visible) {
            isVisible = visible;

            if (tweenID != 0) {
                LeanTween.cancel(tweenID);
                tweenID = 0;
            }

            if (visible) {
                child.gameObject.SetActive(true);
                // Shows by growing to full scale over 0.5 seconds. The hide tween shrinks over 0.3
                // seconds and deactivates the child only when it finishes.
                tweenID = LeanTween.scale(child.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(()=>{
                    tweenID = 0;
                }).id;
            } else {
                tweenID = LeanTween.scale(child.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(()=>{
                    tweenID = 0;
                    child.gameObject.SetActive(false);
                }).id;
            }
        }

        // The return value tells LateUpdate whether to place and rotate the marker.
        return isVisible;
    }

	public void OnClick() {
		if (UIManager.Instance.IsTutorialMode()) {
			return;
		}
		
		CameraController cameraController = GameManager.Scene.CameraController;
		// Points the town camera at the target's world position.
		cameraController.SetLookAtTarget(attachTo.position);
	}
}
