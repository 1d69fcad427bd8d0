using UnityEngine;

/// <summary>
/// Keeps its object on another interface object (target), e.g. an arrow on the button it points at.
/// </summary>
public class TFollowTransform : MonoBehaviour
{
	public Transform target;
	public Vector3 offset = Vector3.zero;

	void LateUpdate()
	{
		if (target != null)
			transform.position = target.position + offset;
	}
}
