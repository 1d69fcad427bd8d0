/*
 * Implements the same queries for touch screens, and every query returns false while UIManager
 * reports cinematic mode. Single-finger input is read through Unity's mouse emulation of the first
 * touch, and the pointer queries ignore it while two or more fingers are down. TouchZoom and
 * TouchRotate keep the previous finger distance and angle between calls, so they must be polled
 * each frame to give per-frame steps. A pinch sets multiTouchAction, which blocks TouchMove until
 * TouchBegin sees no touches and clears it.
 */
using UnityEngine;

public class InputTouch : InputBase
{
    /// <summary>
    /// Pixel distance between touches 0 and 1 on the previous call; 0 means no pinch is in
    /// progress, so the next two-finger call only initializes it.
    /// </summary>
    private float zoomDistance = 0.0f;
    /// <summary>
    /// Previous two-finger angle in degrees; 0 is read as "not yet set".
    /// </summary>
    private float lastAngle = 0.0f;
    /// <summary>
    /// Set by TouchZoom and cleared only by TouchBegin, so TouchBegin has to be called on frames
    /// with no touches for dragging to resume.
    /// </summary>
    bool multiTouchAction = false;

    public override bool TouchInputRay(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return false;
        }

        if (Input.GetMouseButton(0))
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    public override bool TouchBegin(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return false;
        }

        bool begin = Input.GetMouseButtonDown(0);

        // All fingers are up after a pinch: clear the flag and report no begin on this frame.
        if (begin == false && Input.touchCount == 0 && multiTouchAction == true)
        {
            multiTouchAction = false;
            return false;
        }

        if (begin && Input.touchCount < 2)
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    public override bool TouchMove(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return false;
        }

        if (Input.GetMouseButton(0) && Input.touchCount < 2)
        {
            // The finger left over after a pinch produces no move until the flag is cleared.
            if (multiTouchAction == true)
            {
                return false;
            }

            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    public override bool TouchEnd(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return false;
        }

        if (Input.GetMouseButtonUp(0) && Input.touchCount < 2)
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    public override bool TouchZoom(ref float zoom_rate)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return false;
        }

        if (Input.touchCount >= 2)
        {
            // First two-finger frame: a neutral rate of 1.0 and a stored starting distance.
            if (zoomDistance == 0)
            {
                zoom_rate = 1.0f;

                // zoom init.
                zoomDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            }
            else
            {
                float secondDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);

                // Fingers spreading from 200 px to 250 px give 200 / 250 = 0.8; closing from 250
                // px to 200 px gives 1.25.
                zoom_rate = zoomDistance / secondDistance;
                zoomDistance = secondDistance;
            }

            multiTouchAction = true;

            return true;
        }

        // Fewer than two touches ends the pinch, so the next one starts fresh.
        zoomDistance = 0;
        return false;
    }

    public override bool TouchRotate(ref float delta_angle)
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return false;
        }

        if (Input.touchCount >= 2)
        {
            int x0 = (int)Input.GetTouch(0).position.x;
            int y0 = (int)Input.GetTouch(0).position.y;
            int x1 = (int)Input.GetTouch(1).position.x;
            int y1 = (int)Input.GetTouch(1).position.y;

            // Fingers within 15 px on either axis are skipped; lastAngle is kept, so the next
            // accepted frame measures from the older angle.
            if (Mathf.Abs(x0 - x1) < 15 || Mathf.Abs(y0 - y1) < 15)
            {
                return false;
            }

            // The y difference is negated before Atan2, and the result is converted to degrees:
            // touch 1 at (+100, +100) from touch 0 gives Atan2(-100, 100) = -45.
            float new_angle = Mathf.Atan2(-1 * (y1 - y0), (x1 - x0));
            new_angle /= Mathf.Deg2Rad;

            // On the first accepted frame the delta comes out as 0.
            if (lastAngle == 0)
            {
                lastAngle = new_angle;
            }

            // The delta is wrapped, so crossing the ±180 boundary stays a small step.
            delta_angle = Mathf.DeltaAngle(new_angle, lastAngle);
            // DeltaAngle(current, target) gives target minus current, so the delta is last minus
            // new: last 30 and new 40 give -10.
            lastAngle = new_angle;

            return true;
        }

        // Lifting a finger resets the angle, so the next rotation starts from zero.
        lastAngle = 0;
        return false;
    }
}
