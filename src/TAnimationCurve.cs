using UnityEngine;

/// <summary>
/// An animation curve kept as an asset (Resources "AnimCurves/..."), shared by the widgets that
/// animate with it.
/// </summary>
public class TAnimationCurve : ScriptableObject
{
	public AnimationCurve curve = new AnimationCurve();
}
