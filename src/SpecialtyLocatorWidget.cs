/*
 * Shows a pointer toward an attached object that is out of view while the player drags the camera.
 * Each LateUpdate checks the target, projects it into UI space and clamps it into the safe rect.
 * It then casts a circle from the UI centre toward the target against HUD colliders and pulls the
 * pointer in front of any hit. UpdateVisibility tweens the Child scale in or out only when the
 * wanted state changes, and the background is turned to face the target. Clicking points the
 * camera at the target.
 */
using UnityEngine;

public class SpecialtyLocatorWidget : WidgetBase
{
    public Transform attachTo;
    public UISprite icon;
    public Transform bg;

    private Transform cachedTransform;
    private Transform child;
    private TraitVisibility traitVisible;

    private int manualWidth;
    private float circleRadius;

	private int tweenID = 0;
	private bool isVisible = false;

	private const string normalBG = "Social_ProfBgLine2";

    protected override void Start()
    {
        base.Start();   

        child = transform.Find("Child");
        manualWidth = ManagerBase<WidgetManager>.Instance.GetWidth();
        // Collider radius plus a 10-unit margin, used as half the size of the bound passed to
        // GetSafeRect; a radius of 40 gives a 100 by 100 rect.
        circleRadius = bg.GetComponent<CircleCollider2D>().radius + 10;
        cachedTransform = transform;

		isVisible = false;

		// Starts at zero scale so that the first show tween grows from nothing.
		child.localScale = Vector3.zero;
		child.gameObject.SetActive (false);
    }
    
    /// <summary>
    /// Requires an active target with a TraitVisibility child while camera movement is allowed. The
    /// component found here is cached for LateUpdate.
    /// </summary>
    private bool ShouldShowWidget()
    {
        if (attachTo == null || !attachTo.gameObject.activeSelf)
            return false;

        traitVisible = attachTo.GetComponentInChildren<TraitVisibility>();
        if (traitVisible == null || !ManagerBase<UIManager>.Instance.IsAllowCameraMove())
            return false;

        return true;
    }

    private void LateUpdate()
    {
        if (!ShouldShowWidget())
        {
            UpdateVisibility(false);
            return;
        }

        bool isVisible = false;
        Vector2 uiScreenPos = Vector2.zero;
        float angle = 0f;

		// This local isVisible only becomes true while the target is off view and the camera is
		// dragging; otherwise UpdateVisibility hides the pointer.
		if (!traitVisible.isVisible && PlayerHelper.GetPlayer().IsCameraDragging())
        {
            // Find attach position in UI screen space
            Vector3 worldPos = attachTo.position + Vector3.up * 1.5f;
            Vector2 rootPos = GUIUtil.TownWorldToUIScreenPoint(worldPos);
            Rect bound = new Rect(rootPos.x - circleRadius, rootPos.y - circleRadius, circleRadius * 2, circleRadius * 2);
            Rect safe = ManagerBase<WidgetManager>.Instance.GetSafeRect(bound);

            worldPos.x = UnityEngine.Mathf.Clamp(worldPos.x, safe.xMin, safe.xMax);
            worldPos.y = UnityEngine.Mathf.Clamp(worldPos.y, safe.yMin, safe.yMax);

            uiScreenPos.x = UnityEngine.Mathf.Clamp(rootPos.x, safe.xMin, safe.xMax);
            uiScreenPos.y = UnityEngine.Mathf.Clamp(rootPos.y, safe.yMin, safe.yMax);

            Vector2 uiPos = GUIUtil.UIScreenPointToScreen(manualWidth, uiScreenPos.x, uiScreenPos.y);
            Vector2 centerPos = GUIUtil.UIScreenPointToScreen(manualWidth, 0, 0);
            
            Camera uiCam = ManagerBase<WidgetManager>.Instance.GetCamera();
            Vector3 uiWorldPos = uiCam.ScreenToWorldPoint(uiPos);
            Vector3 cpWorldPos = uiCam.ScreenToWorldPoint(centerPos);

            float scale = ManagerBase<WidgetManager>.Instance.GetUIRoot().transform.localScale.x;
            // The cast radius is circleRadius minus 20 and the distance is 1600, both in UI units
            // scaled by the root scale.
            RaycastHit2D heading = Physics2D.CircleCast(cpWorldPos, (circleRadius - 20f) * scale,
                (uiWorldPos - cpWorldPos).normalized, 1600f * scale,
                LayerDef.maskForHUD);

            if (heading.collider != null)
            {
                // intersection
                uiScreenPos = GUIUtil.UIWorldToUIScreenPoint(heading.point) + (-uiScreenPos.normalized * circleRadius);
                uiScreenPos.x = UnityEngine.Mathf.Clamp(uiScreenPos.x, safe.xMin, safe.xMax);
                uiScreenPos.y = UnityEngine.Mathf.Clamp(uiScreenPos.y, safe.yMin, safe.yMax);
            }   

			angle = MathFunctions.GetTargetAngle2D(uiScreenPos, rootPos, new Vector2(0, -1));
            isVisible = true;
        }        

        if (UpdateVisibility(isVisible))
        {
            bg.localRotation = Quaternion.Euler(0, 0, angle);

            Vector3 cureentPos = new Vector3(uiScreenPos.x, uiScreenPos.y, 0);
            if (cachedTransform.localPosition != cureentPos)
            {
                cachedTransform.localPosition = cureentPos;
            }
        }
            
    }

	// Show / Hide widget with animation
	private bool UpdateVisibility(bool visible)
	{
		// Returns early when unchanged, so a running tween is not restarted every frame; the
		// result tells LateUpdate whether to place the pointer.
		if (isVisible == visible)
			return isVisible;
		
		isVisible = visible;
		
		// A pending tween is cancelled so that its completion, such as the hide tween deactivating
		// Child, cannot override the new state.
		if (tweenID != 0)
		{
			LeanTween.cancel (tweenID);
			tweenID = 0;
		}
		
		if (visible)
		{
			child.gameObject.SetActive (true);
			
			tweenID = LeanTween.scale (child.gameObject, Vector3.one, 0.5f)
				.setEase (LeanTweenType.easeOutExpo)
					.setOnComplete (()=>
					{
						tweenID = 0;
					})
						.id;
		}
		else
		{
			tweenID = LeanTween.scale (child.gameObject, Vector3.zero, 0.3f)
				.setEase (LeanTweenType.easeInExpo)
					.setOnComplete (()=>
					{
						tweenID = 0;
						child.gameObject.SetActive (false);
					})
						.id;
		}
		
		return isVisible;
	}


    public void OnClick()
    {
        // Clicks are ignored in tutorial mode.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
            return;

        CameraController camera = GameManager.Scene.CameraController;
        camera.SetLookAtTarget(attachTo.position);
    }
}
