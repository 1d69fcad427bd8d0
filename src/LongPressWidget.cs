/*
 * Fills the child sprite by elapsed time, starting empty at Awake and growing each frame.
 */
using UnityEngine;

public class LongPressWidget : WidgetBase
{
	UISprite foreground;
	float startTime;
	//=========================================================================
	protected override void Awake()
	{
		base.Awake();
		startTime = 0;
		foreground = transform.Find("Child/ForeGounnd").GetComponent<UISprite>();
		foreground.fillAmount = 0;
	}
	//=========================================================================
	protected override void Update()
	{
		base.Update();
		startTime += Time.deltaTime;
		// Elapsed seconds divided by 0.3: at 0.15 s the fill is 0.5, and at 0.3 s it is 1.
		float fill = startTime / 0.3f;
		foreground.fillAmount = fill;
	}
	//=========================================================================
}
