/*
 * Switches the UI to the indoor placement ready state unless a tutorial is running.
 */
using UnityEngine;

public class FurniturePlaceButton : WidgetBase
{
	public void OnClickButton()
	{
		if (ManagerBase<UIManager>.Instance.IsTutorialMode())
			return;
		ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorReady());
	}
}
