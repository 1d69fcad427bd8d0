// Stands in for NGUI's UIButton: a clickable object whose click runs the onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public GameObject tweenTarget;
	public UISprite mSprite;

	string mNormalSprite;
	string mDisabledSprite;
	bool mIsEnabled = true;

	public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; UpdateSprite(); } }
	public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; UpdateSprite(); } }

	/// <summary>
	/// A disabled button takes no click and shows its disabled sprite.
	/// </summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			UpdateSprite();
		}
	}

	void UpdateSprite()
	{
		if (mSprite == null) mSprite = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
		if (mSprite == null) return;
		string name = !mIsEnabled && !string.IsNullOrEmpty(mDisabledSprite) ? mDisabledSprite : mNormalSprite;
		if (!string.IsNullOrEmpty(name)) mSprite.spriteName = name;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
