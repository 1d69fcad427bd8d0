/*
 * Device layer that InputManager polls every frame; each method returns true when its event
 * occurred and fills its ref outputs.
 */
using UnityEngine;

public abstract class InputBase
{
    public abstract bool TouchInputRay(Camera camera, ref Ray ray, ref Vector3 screenPos);
    public abstract bool TouchBegin(Camera camera, ref Ray ray, ref Vector3 screenPos);
    public abstract bool TouchMove(Camera camera, ref Ray ray, ref Vector3 screenPos);
    public abstract bool TouchEnd(Camera camera, ref Ray ray, ref Vector3 screenPos);
    public abstract bool TouchZoom(ref float zoom_rate);
    public abstract bool TouchRotate(ref float delta_angle);
}
