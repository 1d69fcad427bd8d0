using UnityEngine;

/// <summary>
/// The loading screen of scene changes ("UI Loading", tagged "UILoading"). FadeOut darkens the
/// screen, showing the waiting message, in the transition state, and reports its progress in
/// WidgetManager.sceneFXState (Play, then Finish); FadeIn clears it again once the new scene is ready.
/// </summary>
public class SceneChange : SceneChangeFXWidget
{
	public GameObject loadingScreen;
	public UITexture loadingTexture;
	public UILabel waitingLabel;

	public void FadeOut(WaitingMessage message, bool showMessage = true)
	{
		gameObject.SetActive(true);
		if (waitingLabel != null)
			waitingLabel.text = showMessage && message != WaitingMessage.None ? StringUtil.GetUIString(message.ToString()) : string.Empty;
		ManagerBase<WidgetManager>.Instance.sceneFXState = SceneFXState.Play;
		// The scene change runs in the transition state: input is blocked, and the job that changes
		// the scene fades in and returns to the basic state only from it.
		ManagerBase<UIManager>.Instance.ChangeState(new UIStateTransition());
		StartFade(1f, () => { ManagerBase<WidgetManager>.Instance.sceneFXState = SceneFXState.Finish; });
	}

	public void FadeIn(Core.Action onComplete)
	{
		StartFade(0f, () =>
		{
			if (loadingScreen != null)
				loadingScreen.SetActive(false);
			if (waitingLabel != null)
				waitingLabel.text = string.Empty;
			if (onComplete != null)
				onComplete();
		});
	}

	/// <summary>
	/// Shows the loading screen at once, without a fade.
	/// </summary>
	public void ShowLoadingScreen()
	{
		gameObject.SetActive(true);
		StopFade(1f);
		if (loadingScreen != null)
			loadingScreen.SetActive(true);
		if (loadingTexture != null)
			loadingTexture.mainTexture = ResourceHelper.GetLoadingTexture();
	}

	/// <summary>
	/// Undoes a fade that will not be followed by a scene change: the screen is clear again.
	/// </summary>
	public void Rollback()
	{
		StopFade(0f);
		if (loadingScreen != null)
			loadingScreen.SetActive(false);
		if (waitingLabel != null)
			waitingLabel.text = string.Empty;
		ManagerBase<WidgetManager>.Instance.sceneFXState = SceneFXState.Idle;
	}

	public void DestroyLoadingScreen()
	{
		Destroy(gameObject);
	}
}
