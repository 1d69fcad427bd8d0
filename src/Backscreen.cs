/*
 * A reference-counted backdrop sits one panel depth beneath a widget and fades its sprite in and
 * out. Show and Hide adjust a counter, so only the first Show, and the Hide that drops the counter
 * to zero or below, reach the base widget. OnShow fades alpha up to 1 over one second. OnHide
 * fades it to 0 over half a second, then deactivates the sprite and calls ForceHide. SetBgState
 * sets an empty sprite name when not dimming, and that skips both fades.
 */
using UnityEngine;

public class Backscreen : WidgetBase
{
	public bool dimBackground;
	public UIPanel widgetPanel;
	public GOAction onTouch;

	UISprite backscreen;
	const string defaultSprite = "BtBg_06_SlotBg";
	int showCount;
	int tweenID;
	int hideTweenID;

	protected override void Awake()
	{
		backscreen = transform.Find("Sprite").GetComponent<UISprite>();
		backscreen.gameObject.SetActive(!dimBackground);
	}

	protected override void Start()
	{
		// Using a depth one below the widget's panel draws the backdrop behind it: a panel depth
		// of 10 gives 9. Without a widget panel, the nearest parent panel is used.
		if (widgetPanel != null)
		{
			GetComponent<UIPanel>().depth = widgetPanel.depth - 1;
		}
		else
		{
			GetComponent<UIPanel>().depth = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject).depth - 1;
		}
		
		backscreen.gameObject.SetActive(true);
	}
	
	public override void Show()
	{
		showCount++;
		if(showCount == 1)
			base.Show();
	}

	public override void Hide()
	{
		showCount--;
		// For example, two Shows followed by one Hide leave the count at 1, so the backdrop stays
		// shown.
		if (showCount <= 0)
		{
			base.Hide();
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		backscreen.gameObject.SetActive(true);

		if(tweenID != 0)
		{
			LeanTween.cancel(tweenID);
			tweenID = 0;
		}

        if (string.IsNullOrEmpty(backscreen.spriteName))
        {
            return;
        }

		tweenID = LeanTween.value(gameObject, value => {
			backscreen.alpha = value;
		}, backscreen.alpha, 1.0f, 1.0f).setEase(LeanTweenType.easeOutQuad).setOnComplete (() => {
			tweenID = 0;
		}
		).id;
	}
	
	protected override bool OnHide()
	{
		base.OnHide();

		if(tweenID != 0)
		{
			LeanTween.cancel(tweenID);
			tweenID = 0;
		}

		if (hideTweenID != 0)
		{
			hideTweenID = 0;
		}


        if (string.IsNullOrEmpty(backscreen.spriteName))
        {
            backscreen.gameObject.SetActive(false);
            return true;
        }

        onTouch = null;

        hideTweenID = tweenID = LeanTween.value(gameObject,
                value =>
                {
                    backscreen.alpha = value;
                }, backscreen.alpha, 0.0f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
                {
                    hideTweenID = tweenID = 0;
                    backscreen.gameObject.SetActive(false);
                    ForceHide();
                }
                ).id;

		return false;
	}

	public void SetBgState()
	{
		if(dimBackground == false)
		{
			backscreen.spriteName = string.Empty;
			backscreen.alpha = 1.0f;
		}
		else
		{
			backscreen.spriteName = defaultSprite;
			
			// Alpha is left alone while a fade-out is running.
			if(hideTweenID == 0)
			{
				backscreen.alpha = 0.0f;
			}
		}
	}

	public void OnClick()
	{
		// Touches during the fade-out are ignored.
		if(hideTweenID != 0)
		{
			return;
		}

        if (onTouch != null)
        {
            onTouch.Do();
        }
	}
	
	
	public void SetColliderEnabled(bool enabled)
	{
		transform.Find("Sprite").GetComponent<BoxCollider2D>().enabled = enabled;
	}
    
}
