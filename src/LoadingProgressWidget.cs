/*
 * Cycles a loading spinner through twelve numbered sprite frames.
 */
using UnityEngine;

public class LoadingProgressWidget : WidgetBase
{
	private UISprite sprite;

	private int count;

	protected override void Start()
	{
		sprite = GetComponentInChildren<UISprite>();
	}

	public void Next()
	{
		if (sprite != null)
		{
			// The count runs 1..11 and then 0, so names go loadingIcon_02 through _12 and then
			// _01.
			count = ++count % 12;
			sprite.spriteName = "loadingIcon_" + (count+1).ToString("D2");
		}
	}
}
