using UnityEngine;

/// <summary>
/// Turns a button on or off as a whole: its UIButton, its colliders (so no touch reaches it) and
/// the tint of its widgets, which are shown gray while off.
/// </summary>
public class TButtonEnabler : MonoBehaviour
{
	public Color disabledColor = Color.gray;

	bool isEnabled = true;
	UIWidget[] widgets;
	Color[] colors;

	public bool enableButton
	{
		get { return isEnabled; }
		set
		{
			if (widgets == null)
			{
				widgets = GetComponentsInChildren<UIWidget>(true);
				colors = new Color[widgets.Length];
				for (int i = 0; i < widgets.Length; ++i)
					colors[i] = widgets[i].color;
			}
			isEnabled = value;

			UIButton button = GetComponent<UIButton>();
			if (button != null)
				button.isEnabled = value;
			foreach (Collider collider in GetComponents<Collider>())
				collider.enabled = value;
			foreach (Collider2D collider in GetComponents<Collider2D>())
				collider.enabled = value;
			for (int i = 0; i < widgets.Length; ++i)
				if (widgets[i] != null)
					widgets[i].color = value ? colors[i] : new Color(disabledColor.r, disabledColor.g, disabledColor.b, colors[i].a);
		}
	}
}
