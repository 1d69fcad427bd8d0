/*
 * Touch, zoom and rotate handlers, each returning InputResult flags.
 */
using UnityEngine;

public interface InputListener
{
	InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos);
	InputResult OnTouchMove(Ray ray, Vector3 screenPos);
	InputResult OnTouchEnd(Ray ray, Vector3 screenPos);
	InputResult OnZoom(float zoomRate);
	InputResult OnRotate(float deltaAngle);
}

/// <summary>
/// Fallback is 1, Override 2 and OverrideAndReturn 4; no member is 0, so a zero result has no name.
/// </summary>
[System.Flags]
public enum InputResult
{
	Fallback = 1 << 0,
	Override = 1 << 1,
	OverrideAndReturn = 1 << 2,
}
