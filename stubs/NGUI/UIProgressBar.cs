// Stands in for NGUI's UIProgressBar: a value from 0 to 1, shown by the fill of its foreground widget.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public Transform thumb;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mValue = 1f;

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set { Set(value, true); }
	}

	public float alpha
	{
		get { return foregroundWidget != null ? foregroundWidget.alpha : (backgroundWidget != null ? backgroundWidget.alpha : 1f); }
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	public void Set(float val, bool notify = true)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		mValue = val;
		UIBasicSprite sp = foregroundWidget as UIBasicSprite;
		// Here only a Filled sprite shows the value, and the thumb is never moved; NGUI also
		// resizes other foreground widgets and positions the thumb.
		if (sp != null && sp.type == UIBasicSprite.Type.Filled) sp.fillAmount = value;
		if (notify && onChange.Count > 0)
		{
			UIProgressBar prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}
}
