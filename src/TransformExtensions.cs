using UnityEngine;

/// <summary>
/// Helpers on transforms.
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// Back to the parent's origin: no offset, no rotation, unit scale.
	/// </summary>
	public static void ResetLocal(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
}
