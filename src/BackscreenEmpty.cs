/*
 * A full-screen texture backdrop is sized from WidgetManager and shown or hidden through its own
 * counter: only the first Show, and the Hide that brings the counter to zero or below, take
 * effect. It fades in from 0 over one second, fades out over 0.3 seconds, then deactivates and
 * calls ForceHide. Clicks and back navigation deselect the UIManager's selected object.
 */
using UnityEngine;

public class BackscreenEmpty : WidgetBase
{
	int tweenID;
	int showCount;
	bool expandProgress;

	UITexture backscreen;
	
	
	protected override void Start()
	{
		backscreen = GetComponent<UITexture>();
		backscreen.alpha = 0.0f;

		backscreen.width = ManagerBase<WidgetManager>.Instance.GetWidth();
		backscreen.height = ManagerBase<WidgetManager>.Instance.GetHeight();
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
		if (showCount <= 0)
		{
			base.Hide();
		}
	}
	
	protected override void OnShow()
	{
		base.OnShow();
		
		if(tweenID != 0)
		{
			LeanTween.cancel(tweenID);
			tweenID = 0;
		}

		expandProgress = true;
		tweenID = LeanTween.value(gameObject, value => {
			backscreen.alpha = value;
		}, 0.0f, 1.0f, 1.0f).setEase(LeanTweenType.easeOutQuad).setOnComplete (() => {
			expandProgress = false;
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
		
		tweenID = LeanTween.value(gameObject, value => {
			backscreen.alpha = value;
		}, backscreen.alpha, 0.0f, 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete (() => {
			tweenID = 0;
			backscreen.gameObject.SetActive(false);
			ForceHide();
		}
		).id;

		return false;
	}

	public void OnClickEmpty()
	{
        // A live tween without expandProgress is the fade-out, so clicks are ignored then. During
        // the fade-in they still act.
        if (expandProgress == false && tweenID != 0)
        {
            return;
        }
        
        // Cinematic and tutorial modes keep the current selection.
        if(ManagerBase<UIManager>.Instance.IsCinematicMode())
        {
            return;
        }
        
        if(ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }
        
        ManagerBase<UIManager>.Instance.DeselectObject();
	}
	void OnNavigateBack()
	{
		OnClickEmpty();
	}
}
