using UnityEngine;

/// <summary>
/// Keeps a widget (selfTarget, or its own object) over a world object: at the screen point of the
/// target raised by height and moved sideways by side, both in world units. Unless
/// isPositionFixed, the widget is kept inside the screen.
/// </summary>
public class TFollowObject : MonoBehaviour
{
	public Transform target;
	public Transform selfTarget;
	public float height = 2f;
	public float side = 0f;
	public bool isPositionFixed = false;

	void LateUpdate()
	{
		if (target == null || GameManager.Scene == null || GameManager.Scene.MainCamera == null)
			return;

		Transform self = selfTarget != null ? selfTarget : transform;
		Vector3 worldPos = target.position + Vector3.up * height + GameManager.Scene.MainCamera.transform.right * side;
		Vector2 uiPos = GUIUtil.TownWorldToUIScreenPoint(worldPos);
		if (!isPositionFixed)
		{
			float halfWidth = ManagerBase<WidgetManager>.Instance.GetWidth() / 2f;
			float halfHeight = ManagerBase<WidgetManager>.Instance.GetHeight() / 2f;
			uiPos.x = Mathf.Clamp(uiPos.x, -halfWidth, halfWidth);
			uiPos.y = Mathf.Clamp(uiPos.y, -halfHeight, halfHeight);
		}
		self.localPosition = new Vector3(uiPos.x, uiPos.y, self.localPosition.z);
	}
}
