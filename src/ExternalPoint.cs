/*
 * Serializable camera option holders, each pairing an enable flag with a float, range, Vector2 or
 * Transform value, which can be copied from another instance or blended toward one. Blending eases
 * the numbers by t but adopts the source's enable flag only once t reaches 1, so the flag switches
 * at the end of a blend.
 */
using System;

using UnityEngine;

[System.Serializable]
public class CameraOptionMinMax
{
    public bool     enable;
    public float    min;
    public float    max;

    public CameraOptionMinMax() { }
    public CameraOptionMinMax(CameraOptionMinMax source) { this.Set(source); }
    public void Set(CameraOptionMinMax source)
    {
        enable  = source.enable;
        min     = source.min;
        max     = source.max;
    }
    /// <summary>
    /// SmoothStep clamps t to 0..1 and eases in and out: blending min from 0 to 10 gives 5 at t =
    /// 0.5 but about 1.56 at t = 0.25.
    /// </summary>
    public void Lerp(CameraOptionMinMax source, float t)
    {
        if(t >= 1.0f)
            enable  = source.enable;

        min     = Mathf.SmoothStep(min, source.min, t);
        max     = Mathf.SmoothStep(max, source.max, t);
    }
    /// <summary>
    /// Blends along the shorter arc of the circle: from 350 toward 10 at t = 0.5 the result is 360,
    /// which is the same angle as 0, rather than 180.
    /// </summary>
    public void LerpAngle(CameraOptionMinMax source, float t)
    {
        if(t >= 1.0f)
            enable  = source.enable;

        min     = Mathf.LerpAngle(min,  source.min,  t);
        max     = Mathf.LerpAngle(max,  source.max,  t);
    }
}
[System.Serializable]
public class CameraOptionFloat
{
    public bool     enable;
    public float    value;

    public CameraOptionFloat() { }
    public CameraOptionFloat(CameraOptionFloat source) { this.Set(source); }
    public void Set(CameraOptionFloat source)
    {
        enable      = source.enable;
        value       = source.value;
    }
    public void Lerp(CameraOptionFloat source, float t)
    {
        if(t >= 1.0f)
            enable      = source.enable;

        value       = Mathf.SmoothStep(value, source.value, t);
    }
    public void LerpAngle(CameraOptionFloat source, float t)
    {
        if(t >= 1.0f)
            enable      = source.enable;

        value       = Mathf.LerpAngle(value, source.value, t);
    }
}
[System.Serializable]
public class CameraOptionVector2
{
    public bool     enable;
    public Vector2  value;

    public CameraOptionVector2() { }
    public CameraOptionVector2(CameraOptionVector2 source) { this.Set(source); }
    public void Set(CameraOptionVector2 source)
    {
        enable  = source.enable;
        value   = source.value;
    }
    public void Lerp(CameraOptionVector2 source, float t)
    {
        if(t >= 1.0f)
            enable  = source.enable;

        // A disabled side counts as zero, so the blend eases out from or in toward the origin. The
        // enable flag may already have been replaced just above when t is at least 1.
        Vector2 from    = enable        ? value         : Vector2.zero;
        Vector2 to      = source.enable ? source.value  : Vector2.zero;

        value   = new Vector2(  Mathf.SmoothStep(from.x, to.x, t),
                                Mathf.SmoothStep(from.y, to.y, t));
    }
};
[System.Serializable]
public class CameraOptionTransform
{
    public bool         enable;
    public Transform    value;

    public CameraOptionTransform() { }
    public CameraOptionTransform(CameraOptionTransform source) { this.Set(source); }
    /// <summary>
    /// Copies the Transform reference, so both options point at the same scene object.
    /// </summary>
    public void Set(CameraOptionTransform source)
    {
        enable  = source.enable;
        value   = source.value;
    }
    public void Lerp(CameraOptionTransform source, float t)
    {
    }
}
