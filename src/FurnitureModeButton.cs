/*
 * Toggles between two placement selection states and swaps the button's sprite to match the
 * current mode.
 */
using UnityEngine;

public class FurnitureModeButton : WidgetBase
{
	public UISprite icon;

	bool etcMode = false;

	const string etcIcon = "RenovateFuniture";
	const string furnitureIcon = "RenovateWallPaper";

	protected override void Start()
	{
		ChangeViewMode();
	}

	/// <summary>
	/// Lets callers set the mode and the icon without changing the UI state.
	/// </summary>
	public void SetEtcMode(bool etcMode)
	{
		this.etcMode = etcMode;
		ChangeViewMode();
	}

	void ChangeViewMode()
	{
		icon.spriteName = etcMode ? etcIcon : furnitureIcon;
	}

	public void OnClickButton()
	{
		if (ManagerBase<UIManager>.Instance.IsTutorialMode())
			return;

		etcMode = !etcMode;
		ChangeViewMode();
		
		bool buttonMode = false;
		// The button mode is carried over from the current state when that state is a place state;
		// otherwise it is false.
		var uiState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceBase;
		if (uiState != null)
			buttonMode = uiState.GetButtonMode();

		if (etcMode == true)
			ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorSelectEtc(buttonMode));
		else
			ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorSelect(null, buttonMode));
	}

	void OnNavigateBack()
	{
		Hide();
	}
}
