/*
 * Draws a marker that points toward an attached world object while that object is out of view and
 * the player drags the camera. Each LateUpdate checks the preconditions and projects the object
 * into UI screen space. It clamps that point into a safe rectangle and casts a circle from the UI
 * origin toward it against HUD colliders to keep the marker clear of them. It then turns the
 * background to face the object. UpdateVisibility owns the show and hide tween and its id, and the
 * marker moves only while it reports visible.
 */
using UnityEngine;

using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class TalkTreeLocatorWidget : WidgetBase {

	public Transform attachTo;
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
		// Marker half-size used for bounds and offsets: the collider radius plus 10 UI units, so a
		// radius of 40 gives 50.
		circleRadius = bg.GetComponent<CircleCollider2D>().radius + 10;
		cachedTransform = transform;
		isVisible = false;
		// Starts hidden at zero scale, so the first show tween grows the marker from nothing.
		child.localScale = Vector3.zero;
		child.gameObject.SetActive(false);
	}

	private bool ShouldShowWidget() {
		if (attachTo == null || !attachTo.gameObject.activeSelf) {
			return false;
		}

		// Looked up every frame because attachTo is public and can change; LateUpdate reads
		// traitVisible right after this returns true.
		traitVisible = attachTo.GetComponentInChildren<TraitVisibility>();
		if (traitVisible == null || !ManagerBase<UIManager>.Instance.IsAllowCameraMove()) {
			return false;
		}

		return true;
	}

	private void LateUpdate() {
		if (!ShouldShowWidget()) {
			UpdateVisibility(false);
			return;
		}

		bool visible = false;
		Vector2 uiScreenPos = Vector2.zero;
		float targetAngle = 0;

		if (!traitVisible.isVisible && PlayerHelper.GetPlayer().IsCameraDragging()) {
			Vector3 attachPos3d = attachTo.position + Vector3.up * 1.5f;
			Vector2 attachPos = GUIUtil.TownWorldToUIScreenPoint(attachPos3d);
			// Square of side 2*circleRadius centred on the projected point; the widget manager
			// turns it into the rectangle used for clamping.
			Rect normalBound = new Rect(attachPos.x - circleRadius, attachPos.y - circleRadius, circleRadius*2, circleRadius*2);
			Rect bound = ManagerBase<WidgetManager>.Instance.GetSafeRect(normalBound);

			attachPos3d.x = Mathf.Clamp(attachPos3d.x, bound.xMin, bound.xMax);
			attachPos3d.y = Mathf.Clamp(attachPos3d.y, bound.yMin, bound.yMax);

			uiScreenPos.x = Mathf.Clamp(attachPos.x, bound.xMin, bound.xMax);
			uiScreenPos.y = Mathf.Clamp(attachPos.y, bound.yMin, bound.yMax);

			Vector2 uiPoint = GUIUtil.UIScreenPointToScreen(manualWidth, uiScreenPos.x, uiScreenPos.y);
			Vector2 uiOrigin = GUIUtil.UIScreenPointToScreen(manualWidth, 0, 0);
			Camera cam = ManagerBase<WidgetManager>.Instance.GetCamera();
			Vector3 uiPos = cam.ScreenToWorldPoint(uiPoint);
			Vector3 uiOriginPos = cam.ScreenToWorldPoint(uiOrigin);

			// Raycast
			float scale = ManagerBase<WidgetManager>.Instance.GetUIRoot().transform.localScale.x;
			// Radius and distance are multiplied by the UI root scale so they match the UI
			// camera's world units; the cast radius is 20 units smaller than circleRadius.
			var hit = Physics2D.CircleCast(uiOriginPos, (circleRadius - 20)*scale, (uiPos- uiOriginPos).normalized, 1600 * scale, LayerDef.maskForHUD);
			if (hit.collider != null) {
				uiScreenPos = GUIUtil.UIWorldToUIScreenPoint(hit.point) + -uiScreenPos.normalized * circleRadius;
				uiScreenPos.x = Mathf.Clamp(uiScreenPos.x, bound.xMin, bound.xMax);
				uiScreenPos.y = Mathf.Clamp(uiScreenPos.y, bound.yMin, bound.yMax);
			}
			// Angle from the marker toward the object, measured against straight down; it rotates
			// the background.
			targetAngle = MathFunctions.GetTargetAngle2D(uiScreenPos,attachPos,new Vector2(0,-1));
			
			visible = true;
		}
		
		if (UpdateVisibility(visible)) {
			bg.localRotation = Quaternion.Euler(0, 0, targetAngle);
			var newLocalPosition = new Vector3(uiScreenPos.x, uiScreenPos.y, 0);
			if (cachedTransform.localPosition != newLocalPosition)
			{
				cachedTransform.localPosition = newLocalPosition;
			}
		}
	}

	private bool UpdateVisibility(bool visible) {
		// Returns early when nothing changed, so a running tween keeps going instead of restarting
		// every frame.
		if (isVisible == visible) {
			return isVisible;
		}
		isVisible = visible;
		// Cancels any running tween so that a half-finished hide cannot complete after a new show
		// and deactivate the child.
		if (tweenID != 0) {
			LeanTween.cancel(tweenID);
			tweenID = 0;
		}

		if (visible) {
			child.gameObject.SetActive(true);
			tweenID = LeanTween.scale(child.gameObject, Vector3.one, 0.5f)
				.setEase(LeanTweenType.easeOutExpo)
				.setOnComplete(() => {
					tweenID = 0;
				}).id;

		} else {
			tweenID = LeanTween.scale(child.gameObject, Vector3.zero, 0.3f)
				.setEase(LeanTweenType.easeInExpo)
				.setOnComplete(() => {
					tweenID = 0;
					// The child is deactivated only after the 0.3 s shrink finishes, so the hide
					// animation stays visible.
					child.gameObject.SetActive(false);
				}).id;
		}
		return isVisible;
	}

	public void OnClick()
	{
		// Ignored in tutorial mode; otherwise the camera is told to look at the object's current
		// position.
		if (ManagerBase<UIManager>.Instance.IsTutorialMode()) return;
		CameraController cameraCtrl = GameManager.Scene.CameraController;
        cameraCtrl.SetLookAtTarget(attachTo.position);	
	}
}
