using UnityEngine;

/// <summary>
/// Keeps its object at a side or corner of the screen, in the interface units of its UI root,
/// moved inward by the safe area and by pixelOffset.
/// </summary>
public class TAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 pixelOffset = Vector2.zero;

	void OnEnable()
	{
		UpdateAnchor();
	}

	void Update()
	{
		UpdateAnchor();
	}

	void UpdateAnchor()
	{
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		if (uiRoot == null)
			uiRoot = ManagerBase<WidgetManager>.Instance.GetUIRoot();
		if (uiRoot == null || Screen.height <= 0)
			return;

		float height = uiRoot.activeHeight;
		float width = (uiRoot.activeHeight * Screen.width + Screen.height - 1) / Screen.height;
		float x = 0f, y = 0f;
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
			x = -width / 2;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight)
			x = width / 2;
		if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
			y = -height / 2;
		else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
			y = height / 2;

		Vector2 safe = GUIUtil.GetPixelOffsetOfSafeArea(gameObject, side);
		transform.localPosition = new Vector3(x + safe.x + pixelOffset.x, y + safe.y + pixelOffset.y, transform.localPosition.z);
	}
}
