/*
 * Turns this object every frame to follow the wind, mapping the WindController's 2D x and y onto
 * world x and z.
 */
using UnityEngine;

public class TraitWindBlowable : MonoBehaviour
{
	public enum Direction
	{
		Forward,
		Backward,
		Right,
		Left
	}

	public TraitWindBlowable.Direction alignDirection;

	private void Update()
	{
		Vector2 normalized = GameManager.Scene.EnvironmentController.GetComponent<WindController>().windDirection.normalized;
		// For example, wind (3, 4) normalizes to (0.6, 0.8), so Forward faces (0.6, 0, 0.8) and
		// Backward faces (-0.6, 0, -0.8). Right and Left align the local right axis in the same
		// way.
		switch (this.alignDirection)
		{
		case TraitWindBlowable.Direction.Forward:
			base.transform.forward = new Vector3(normalized.x, 0f, normalized.y);
			break;
		case TraitWindBlowable.Direction.Backward:
			base.transform.forward = new Vector3(-normalized.x, 0f, -normalized.y);
			break;
		case TraitWindBlowable.Direction.Right:
			base.transform.right = new Vector3(normalized.x, 0f, normalized.y);
			break;
		case TraitWindBlowable.Direction.Left:
			base.transform.right = new Vector3(-normalized.x, 0f, -normalized.y);
			break;
		}
	}
}
