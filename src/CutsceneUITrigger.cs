/*
 * Restricts touch input during cutscenes to one object by installing OnPress as the UICamera press
 * hook. The exclusive target is either an object given to SetExclusiveTouchTarget or the blank
 * dummy object, which nothing presses, so with the dummy every press outside the overlay layer is
 * blocked. ClearTrigger removes the hook entirely and restores normal input, while
 * ClearExclusiveTouchTarget keeps the hook and falls back to the dummy.
 */
using UnityEngine;
using Core;

public class CutsceneUITrigger
{
    private static GameObject exclusiveTouchTarget = null;
    private static Action onClickTouchTarget = null;
    private static bool touchHoldLock = false;
    /// <summary>
    /// Created once, when the class is first used.
    /// </summary>
    private static GameObject dummy = new GameObject();

    public static void ClearTrigger(bool hideArrow = true)
    {
        exclusiveTouchTarget = null;
        onClickTouchTarget = null;
        UICamera.onPress = null;
        if (hideArrow)
            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
    }

    public static void ClearExclusiveTouchTarget(bool hideArrow = true)
    {
        // The hook stays installed, so unlike ClearTrigger input remains blocked except on the
        // overlay layer.
        exclusiveTouchTarget = dummy;
        onClickTouchTarget = null;

        if (hideArrow)
            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
    }

    public static void SetDummyExclusiveTouchTarget()
    {
        exclusiveTouchTarget = dummy;
        onClickTouchTarget = null;
            
        UICamera.onPress = OnPress;
    }

    public static void SetExclusiveTouchTarget(GameObject obj, bool showArrow = false, float rotate = 0, bool holdLock = true, Action onClick = null)
    {
        // Presses arrive for the object holding the collider, so the target is the object itself
        // if it has a Collider2D, else the first child with one, else the object unchanged.
        if (obj.GetComponent<Collider2D>() != null)
        {
            exclusiveTouchTarget = obj;
        }
        else
        {
            Collider2D collider = obj.GetComponentInChildren<Collider2D>();
            if (collider != null)
            {
                exclusiveTouchTarget = collider.gameObject;
            }
            else
            {
                exclusiveTouchTarget = obj;
            }
        }
        
        UICamera.onPress = OnPress;

        if (showArrow)
        {
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Touch Arrow Surface Widget"))
            {
                ArrowWidget arrowWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ArrowWidget>("Touch Arrow Surface Widget");
                TFollowTransform fo = arrowWidget.GetComponent<TFollowTransform>();
                // The same target already has an arrow, so it applies the holdLock and onClick of
                // this call and returns early.
                if (fo.target == obj.transform)
                {
                    touchHoldLock = holdLock;
                    onClickTouchTarget = onClick;
                    return;
                }
            }

            ArrowWidget newArrowWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Surface Widget") as ArrowWidget;
            TFollowTransform fo2 = newArrowWidget.GetComponent<TFollowTransform>();
            fo2.target = obj.transform;
            if (rotate != 0)
            {
                // The rotation, in degrees about the Y axis, applies only to a newly shown arrow.
                newArrowWidget.transform.Rotate(Vector3.up * rotate);
            }
        }
        touchHoldLock = holdLock;

        onClickTouchTarget = onClick;
    }

    private static void OnPress(GameObject obj, bool press)
    {
        if (obj.layer == LayerDef.guiOverlay)
        {
            return;
        }

        // A press on anything but the target is cancelled. With an onClick callback the target's
        // press is cancelled too and the callback runs instead.
        if (obj != exclusiveTouchTarget)
        {
            UICamera.currentTouch.pressed = null;
            return;
        }
        else if (onClickTouchTarget != null)
        {
            UICamera.currentTouch.pressed = null;
            onClickTouchTarget.Invoke();
            return;
        }

        // Without a hold lock, releasing the target falls back to the dummy, so the next press
        // anywhere is blocked again.
        if (!press && !touchHoldLock)
        {
            ClearExclusiveTouchTarget();
        }
    }
}
