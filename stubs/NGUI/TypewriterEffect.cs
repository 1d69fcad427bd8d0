// Stands in for NGUI's TypewriterEffect: reveals the text of its label a few characters per second.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	float mShown = 0f;
	bool mActive = false;

	public bool isActive { get { return mActive; } }

	public void ResetToBeginning()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		mFullText = mLabel.text;
		mShown = 0f;
		mActive = true;
		mLabel.text = "";
	}

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (mLabel != null) mLabel.text = mFullText;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = null; }
	}

	void Update()
	{
		if (!mActive) return;
		mShown += Mathf.Max(1, charsPerSecond) * RealTime.deltaTime;
		// Markup tags count as characters here and can be cut in half, while NGUI skips whole
		// tags.
		int n = Mathf.Min(mFullText.Length, Mathf.FloorToInt(mShown));
		if (n >= mFullText.Length) Finish();
		else mLabel.text = mFullText.Substring(0, n);
	}
}
