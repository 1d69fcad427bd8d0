/*
 * Places an edge-of-screen marker that points toward attachTo while the camera is being dragged
 * and the target is off view. Each LateUpdate, the widget first checks whether the marker may
 * show. If so, it clamps the target's UI point into a safe rect and pulls it back from HUD
 * colliders found by a circle cast. It then rotates bg toward the target. UpdateVisibility tweens
 * the child's scale only when visibility changes. Clicking the marker moves the camera to the
 * target.
 */
using UnityEngine;

public class RaftLocatorWidget : WidgetBase {
	public Transform attachTo;
	public UISprite icon;
	public Transform bg;
	
	private Transform cachedTransform;
	private Transform child;
	private TraitVisibility traitVisible;
	
	private int manualWidth;
	private float circleRadius;
	
	
	private int tweenID;
	private bool isVisible;
	
	private const string normalBG = "Social_ProfBgLine2";
	
	protected override void Start() {
		base.Start();
		
		child = transform.Find("Child");
		manualWidth = ManagerBase<WidgetManager>.Instance.GetWidth();
		// Marker half-size plus a 10-unit margin. It sizes the safe-rect query and the circle
		// cast.
		circleRadius = bg.GetComponent<CircleCollider2D>().radius + 10;
		cachedTransform = transform;
		
		isVisible = false;
		
		// Starts hidden at zero scale, matching isVisible = false, so the first show tween grows
		// from nothing.
		child.localScale = Vector3.zero;
		child.gameObject.SetActive(false);
	}
	
	private bool ShouldShowWidget() {
		if(attachTo == null || !attachTo.gameObject.activeSelf) {
			return false;
		}
		
		// TraitVisibility
		traitVisible = attachTo.GetComponentInChildren<TraitVisibility>();
		if(traitVisible == null || !ManagerBase<UIManager>.Instance.IsAllowCameraMove()) {
			return false;
		}
		
		return true;
	}
	
	private void LateUpdate() {
		if (!ShouldShowWidget())
		{
			UpdateVisibility(false);
			return;
		}
		
		bool visible = false;
		Vector2 uiPoint = Vector2.zero;
		float angle = 0;
		// The marker shows only while the target's trait reports it off view and the player is
		// dragging the camera.
		if (!traitVisible.isVisible && PlayerHelper.GetPlayer().IsCameraDragging())
		{
			Vector3 searchFrom = attachTo.position + Vector3.up*1.5f;
			Vector2 normalPoint = GUIUtil.TownWorldToUIScreenPoint(searchFrom);
			// A square of side 2 × circleRadius centred on the target's UI point is passed in to
			// obtain the area the marker may occupy.
			Rect wholeRect = new Rect(normalPoint.x - circleRadius, normalPoint.y - circleRadius, circleRadius * 2, circleRadius * 2);
			Rect safeRect = ManagerBase<WidgetManager>.Instance.GetSafeRect(wholeRect);
			
			{
				Vector3 pivot = searchFrom;
				
				pivot.x = Mathf.Clamp(pivot.x, safeRect.xMin, safeRect.xMax);
				pivot.y = Mathf.Clamp(pivot.y, safeRect.yMin, safeRect.yMax);
				
				
				uiPoint.x = Mathf.Clamp(normalPoint.x, safeRect.xMin, safeRect.xMax);
				uiPoint.y = Mathf.Clamp(normalPoint.y, safeRect.yMin, safeRect.yMax);
				
				Vector2 screenPos = GUIUtil.UIScreenPointToScreen(manualWidth, uiPoint.x, uiPoint.y);
				// The cast runs from UI point (0,0) toward the clamped marker point, over 1600 UI
				// units scaled into world space. Its radius is 20 units smaller than circleRadius.
				Vector2 pivotScreenPos = GUIUtil.UIScreenPointToScreen(manualWidth, 0, 0);
				
				Camera cam = ManagerBase<WidgetManager>.Instance.GetCamera();
				Vector3 point1 = cam.ScreenToWorldPoint((Vector3)screenPos);
				Vector3 point2 = cam.ScreenToWorldPoint((Vector3)pivotScreenPos);
				
				float scale = ManagerBase<WidgetManager>.Instance.GetUIRoot().transform.localScale.x;
				RaycastHit2D raycastHit2D = Physics2D.CircleCast(point2, (circleRadius - 20) * scale, (point1 - point2).normalized, 1600 * scale, LayerDef.maskForHUD);
				if(raycastHit2D.collider != null) {
					// On a hit, the marker moves to the hit point, shifted circleRadius toward the
					// UI origin, and is then clamped again into the safe rect.
					Vector2 a = GUIUtil.UIWorldToUIScreenPoint((Vector3)raycastHit2D.point) + -uiPoint.normalized*circleRadius;
					a.x = Mathf.Clamp(a.x, safeRect.xMin, safeRect.xMax);
					a.y = Mathf.Clamp(a.y, safeRect.yMin, safeRect.yMax);
					uiPoint = a;
				}
			}
			// The angle is measured from the marker to the target's own UI point, against straight
			// down, and drives bg's rotation.
			angle = MathFunctions.GetTargetAngle2D((Vector3)uiPoint, (Vector3)normalPoint, new Vector2(0,-1));
			visible = true;
		}
		
		
		// Position and rotation update only while visible, so a hiding marker shrinks in place.
		if (UpdateVisibility(visible))
		{
			bg.localRotation = Quaternion.Euler(0, 0, angle);
			Vector3 newPos = new Vector3(uiPoint.x, uiPoint.y, 0);
			if (cachedTransform.localPosition != newPos)
			{
				cachedTransform.localPosition = newPos;
			}
		}
	}
	
	private bool UpdateVisibility(bool visible)
	{
		// An unchanged state returns at once, so the tweens start only on a transition.
		if (isVisible == visible)
			return isVisible;
		
		isVisible = visible;
		
		// Cancels any running tween so that a grow and a shrink never run at once.
		if (tweenID != 0)
		{
			LeanTween.cancel(tweenID);
			tweenID = 0;
		}
		
		if (visible)
		{
			child.gameObject.SetActive(true);
			tweenID = LeanTween.scale(child.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(()=>{
				tweenID = 0;
			}).id;
		}
		else
		{
			// The child is deactivated only after the shrink tween finishes.
			tweenID = LeanTween.scale(child.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInExpo)
			.setOnComplete(()=>{
				tweenID = 0;
				child.gameObject.SetActive(false);
			}).id;
		}
		
		return isVisible;
	}
	
	public void OnClick() {
		// Clicks are ignored in tutorial mode. Otherwise the camera looks at the target's
		// position.
		if (ManagerBase<UIManager>.Instance.IsTutorialMode()) {
			return;
		}
		
		CameraController cameraController = GameManager.Scene.CameraController;
		cameraController.SetLookAtTarget(attachTo.position);
	}
}
