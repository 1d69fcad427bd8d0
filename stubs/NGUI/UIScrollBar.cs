// Stands in for NGUI's UIScrollBar: a progress bar with a bar size, driven by a scroll view.
using UnityEngine;

public class UIScrollBar : UISlider
{
	float mSize = 1f;

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
