using UnityEngine;

/// <summary>
/// Full-screen fade of a scene change: fades its panel to opaque or clear over fadeDuration and then
/// runs the given callback.
/// </summary>
public class SceneChangeFXWidget : WidgetBase
{
	public UIPanel fadePanel;
	public float fadeDuration = 0.5f;

	float fadeFrom;
	float fadeTo;
	float fadeElapsed;
	bool fading = false;
	Core.Action onFaded;

	protected void StartFade(float to, Core.Action onFaded)
	{
		fadeFrom = fadePanel != null ? fadePanel.alpha : 1f - to;
		fadeTo = to;
		fadeElapsed = 0f;
		fading = true;
		this.onFaded = onFaded;
	}

	protected void StopFade(float alpha)
	{
		fading = false;
		onFaded = null;
		if (fadePanel != null)
			fadePanel.alpha = alpha;
	}

	protected override void Update()
	{
		base.Update();
		if (!fading)
			return;

		fadeElapsed += RealTime.deltaTime;
		float t = fadeDuration > 0f ? Mathf.Clamp01(fadeElapsed / fadeDuration) : 1f;
		if (fadePanel != null)
			fadePanel.alpha = Mathf.Lerp(fadeFrom, fadeTo, t);
		if (t >= 1f)
		{
			Core.Action done = onFaded;
			fading = false;
			onFaded = null;
			if (done != null)
				done();
		}
	}
}
