/*
 * Maps the left mouse button, the scroll wheel and the left and right arrow keys onto the
 * touch-style queries declared by InputBase. Each query returns true only when its input condition
 * holds on the current frame, and only then writes its ref outputs; on false the caller's values
 * are left as they were. The pointer queries report the mouse position in screen pixels and a ray
 * cast from it through the given camera.
 */
using UnityEngine;

public class InputMouse : InputBase
{
    public InputMouse()
    {
    }

    /// <summary>
    /// Same condition as TouchMove: true on every frame the left button is held, including the
    /// frame it goes down.
    /// </summary>
    public override bool TouchInputRay(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (Input.GetMouseButton(0))
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only on the single frame the left button goes down.
    /// </summary>
    public override bool TouchBegin(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    public override bool TouchMove(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (Input.GetMouseButton(0))
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only on the frame the button is released, with the release position.
    /// </summary>
    public override bool TouchEnd(Camera camera, ref Ray ray, ref Vector3 screenPos)
    {
        if (Input.GetMouseButtonUp(0))
        {
            screenPos = Input.mousePosition;
            ray = camera.ScreenPointToRay(Input.mousePosition);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A negative wheel reading gives 1.1111112 and a positive one gives 0.9; their product is
    /// about 1.0. A zero reading returns false.
    /// </summary>
    public override bool TouchZoom(ref float zoom_rate)
    {
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            zoom_rate = 1.1111112f;
            return true;
        }

        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            zoom_rate = 0.9f;
            return true;
        }

        return false;
    }

    /// <summary>
    /// If both arrows are held, the right arrow wins; the step is a fixed 2 per call and is not
    /// scaled by frame time.
    /// </summary>
    public override bool TouchRotate(ref float delta_angle)
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            delta_angle = 2.0f;
            return true;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            delta_angle = -2.0f;
            return true;
        }

        return false;
    }
}
