/*
 * Draws an edge-of-screen arrow for an attached world object while the camera is being dragged and
 * the object is out of view. Start caches the icon, the visibility trait, the UI width and a
 * padded collider radius, then hides the child. Each LateUpdate decides whether to show the marker
 * and projects the object into UI space. It then clamps that point into the safe area, pulls it
 * back along a circle cast against the HUD layer, and rotates the background to point at the
 * object. UpdateVisibility acts only on a change of state, and OnClick moves the camera to the
 * object unless a tutorial is running.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class ObjectLocatorWidget : WidgetBase
{
    public Transform attachTo;
    public UISprite icon;
    public Transform bg;

    private Transform cachedTransform;
    private Transform child;

    /// <summary>
    /// Found on the target or its children; if it is missing, the marker never shows.
    /// </summary>
    private TraitVisibility traitVisible;
    private int manualWidth;
    private float circleRadius;

    private int tweenID;
    private bool isVisible;

    private const string normalBG = "Social_ProfBgLine2";
    private const string specialBG = "Social_ProfBgLine2Special";

    protected override  void Start()
    {
        base.Start();
        child = transform.Find("Child");

        Identity id = attachTo.gameObject.GetComponent<Identity>();
        icon.spriteName = id.instanceID.idType.ToString();

        traitVisible = attachTo.GetComponentInChildren<TraitVisibility>();
        manualWidth = ManagerBase<WidgetManager>.Instance.GetWidth();
        // This is the collider radius plus 10 units of padding. It sizes the safe rect, the cast
        // radius and the pull-back distance.
        circleRadius = bg.GetComponent<CircleCollider2D>().radius + 10.0f;

        cachedTransform = transform;

        // The child starts hidden at zero scale, so the first show can grow it from nothing.
        isVisible = false;
        child.localScale = Vector3.zero;
        child.gameObject.SetActive(false);
    }

    bool ShouldShowWidget()
    {
        if (attachTo == null || !attachTo.gameObject.activeSelf)
            return false;

        // The marker is also hidden while the UI does not allow camera movement.
        if (traitVisible == null || !ManagerBase<UIManager>.Instance.IsAllowCameraMove())
            return false;

        return true;
    }

    void LateUpdate()
    {
        if (!ShouldShowWidget())
        {
            UpdateVisibility(false);
            return;
        }

        bool isOffScreen = false;
        Vector2 arrowPosition = Vector2.zero;
        float arrowRotation = 0.0f;

        // 부모 오브젝트가 뷰포트에 안보이고, 카메라가 드래그 중일 때만 동작 함
        if (!traitVisible.isVisible && PlayerHelper.GetPlayer().IsCameraDragging())
        {
            // Aims 1.5 units above the object's pivot.
            Vector3 worldPosition = attachTo.position + Vector3.up * 1.5f;
            Vector2 screenPosition = GUIUtil.TownWorldToUIScreenPoint(worldPosition);

            // This is a square of side 2 * circleRadius centred on the projected point.
            // GetSafeRect receives it, and the rect it returns bounds every later clamp of the
            // arrow.
            Rect SafeRect = new Rect(
                screenPosition.x - circleRadius,
                screenPosition.y - circleRadius,
                circleRadius * 2.0f,
                circleRadius * 2.0f
            );

            Rect SafeArea = ManagerBase<WidgetManager>.Instance.GetSafeRect(SafeRect);

            // 세이프 영역을 벗어나지 않도록 뷰포트 좌표를 수정 함.
            worldPosition.x = Mathf.Clamp(worldPosition.x, SafeArea.xMin, SafeArea.xMax);
            worldPosition.y = Mathf.Clamp(worldPosition.y, SafeArea.yMin, SafeArea.yMax);

            arrowPosition.x = Mathf.Clamp(screenPosition.x, SafeArea.xMin, SafeArea.xMax);
            arrowPosition.y = Mathf.Clamp(screenPosition.y, SafeArea.yMin, SafeArea.yMax);

            // The clamped arrow point and the UI origin are both converted to screen pixels so the
            // UI camera can turn them into world points. The cast then runs from the origin
            // towards the arrow.
            Vector2 raycastPosition = GUIUtil.UIScreenPointToScreen(manualWidth, arrowPosition.x, arrowPosition.y);
            Vector2 cameraPosition = GUIUtil.UIScreenPointToScreen(manualWidth, 0, 0);

            Camera worldCamera = ManagerBase<WidgetManager>.Instance.GetCamera();

            Vector3 dirWorldRayCasting = worldCamera.ScreenToWorldPoint(raycastPosition);
            Vector3 dirWorldCamera = worldCamera.ScreenToWorldPoint(cameraPosition);

            float scale = ManagerBase<WidgetManager>
                .Instance.GetUIRoot().transform.localScale.x;

            // The cast is 20 units narrower than the padded radius and reaches 1600 units. Both
            // values are multiplied by the UI root scale, so they are given in UI units.
            RaycastHit2D hit = Physics2D.CircleCast(
                dirWorldCamera,
                (circleRadius - 20.0f) * scale,
                (dirWorldRayCasting - dirWorldCamera).normalized,
                1600.0f * scale,
                LayerDef.maskForHUD
            );

            if (hit.collider != null)
            {
                // On a hit, the arrow is placed at the hit point moved circleRadius towards the UI
                // origin. For example, with circleRadius 60 and arrowPosition (300, 0), it lands
                // 60 units left of the hit before being clamped again.
                arrowPosition = GUIUtil.UIWorldToUIScreenPoint(hit.point) + (-arrowPosition.normalized * circleRadius);
                arrowPosition.x = Mathf.Clamp(arrowPosition.x, SafeArea.xMin, SafeArea.xMax);
                arrowPosition.y = Mathf.Clamp(arrowPosition.y, SafeArea.yMin, SafeArea.yMax);
            }

            // The angle runs from the arrow towards the object's projected point and is measured
            // relative to the (0, -1) direction.
            arrowRotation = MathFunctions.GetTargetAngle2D(
                arrowPosition,
                screenPosition,
                new Vector2(0.0f, -1.0f)
            );

            isOffScreen = true;
        }

        // Position and rotation are applied only while the marker is shown; while it shrinks away,
        // it keeps its last placement.
        if (UpdateVisibility(isOffScreen))
        {
            bg.localRotation = Quaternion.Euler(0.0f, 0.0f, arrowRotation);

            Vector3 newPosition = new Vector3(arrowPosition.x, arrowPosition.y, 0.0f);
            // The position is written only when it changed, rather than touching the transform
            // every frame.
            if (cachedTransform.localPosition != newPosition)
                cachedTransform.localPosition = newPosition;
        }
    }

    bool UpdateVisibility(bool visible)
    {
        // An unchanged state returns early, so a running grow or shrink tween is not restarted.
        if (isVisible == visible)
            return isVisible;

        isVisible = visible;

        // A running tween is cancelled first, so a pending shrink cannot deactivate the child
        // after it has been shown again.
        if (tweenID != 0)
        {
            LeanTween.cancel(tweenID);
            tweenID = 0;
        }

        if (visible)
        {
            child.gameObject.SetActive(true);

            // The background sprite is chosen each time the marker appears: the special one only
            // when the target has an OrderBoard with a special order.
            if (attachTo.GetComponent<OrderBoard>() != null
                && attachTo.GetComponent<OrderBoard>().isSpecialOrderExist)
            {
                bg.GetComponent<UISprite>().spriteName = specialBG;
            }
            else
            {
                bg.GetComponent<UISprite>().spriteName = normalBG;
            }

            
            // The completion callback clears tweenID, so a later state change does not try to
            // cancel a finished tween.
            tweenID = LeanTween.scale(child.gameObject, Vector3.one, 0.5f)
                .setEase(LeanTweenType.easeOutExpo)
                .setOnComplete(() => { tweenID = 0; }).id;
        }
        else
        {
            tweenID = LeanTween.scale(child.gameObject, Vector3.zero, 0.3f)
                .setEase(LeanTweenType.easeInExpo)
                .setOnComplete(() =>
                {
                    tweenID = 0;
                    // The child is deactivated only after the 0.3-second shrink completes, so it
                    // stays visible while shrinking.
                    child.gameObject.SetActive(false);
                }).id;
        }

        return isVisible;
    }

    public void OnClick()
    {
        // Clicks are ignored in tutorial mode.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
            return;

        CameraController controller = GameManager.Scene.CameraController;
        controller.SetLookAtTarget(attachTo.position);
    }
}
