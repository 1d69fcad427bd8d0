/*
 * Toggles all placed furniture between hidden and shown through the furniture manager and keeps
 * the sprite in step with the flag.
 */
using UnityEngine;

public class FurnitureOnOffButton : WidgetBase
{
	public UISprite icon;

	bool hideMode;

	const string showIcon = "ShowFuniture";
	const string hideIcon = "HideFuniture";

	protected override void Start()
	{
		// Each Start resets the button to shown mode and the hide sprite.
		hideMode = false;
		ChangeViewMode();
	}

	void ChangeViewMode()
	{
		icon.spriteName = hideMode ? showIcon : hideIcon;
	}
	
	public void OnClickButton()
	{
		if (ManagerBase<UIManager>.Instance.IsTutorialMode())
			return;

		hideMode = !hideMode;
		ChangeViewMode();

		if (hideMode == true)
			ManagerBase<FurnitureManager>.Instance.HideAllFurniture();
		else
			ManagerBase<FurnitureManager>.Instance.ShowAllFurniture();
	}

	void OnNavigateBack()
	{
		Hide();
	}
}
