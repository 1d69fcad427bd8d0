using UnityEngine;

/// <summary>
/// Gives the panel of its object one of several clip rectangles (x, y, width, height), chosen by
/// index, e.g. a shorter list when a bar is shown below it.
/// </summary>
public class TPanelSizeSelector : MonoBehaviour
{
	public Vector4[] clipRegions = new Vector4[0];

	public void UpdatePanel(int index)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null || index < 0 || index >= clipRegions.Length)
			return;
		Vector4 region = clipRegions[index];
		panel.SetRect(region.x, region.y, region.z, region.w);
		UIScrollView scrollView = GetComponent<UIScrollView>();
		if (scrollView != null)
			scrollView.InvalidateBounds();
	}
}
