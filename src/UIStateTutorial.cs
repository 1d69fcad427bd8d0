/// <summary>
/// Sets up the HUD for a tutorial step. The main HUD is collapsed, then only the shop, social and
/// back-to-town buttons the current tutorial asks for are shown again. When the tutorial requests
/// quests, side widgets are hidden with the first flag set and the quest widget is shown. Input
/// parameters are reapplied from this state's touch settings.
/// </summary>
public class UIStateTutorial : UIStateBase
{
	public UIStateTutorial()
		: base(UIState.Tutorial)
	{
	}

	public override void Enter()
	{
		base.Enter();
		MainHUDWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Main HUD Widget") as MainHUDWidget;
		widget.ShrinkAll();
		TutorialBase currentTutorial = ManagerBase<CutsceneManager>.Instance.GetCurrentTutorial();
		if (currentTutorial != null)
		{
			if (currentTutorial.showHudShopButton)
			{
				widget.ShowShopButton();
			}
			if (currentTutorial.showHudSocialButton)
			{
				widget.ShowSocialButton();
			}
			if (currentTutorial.showHudBackMyTownButton)
			{
				widget.ShowBackMyTownButton();
			}
		}
		if (currentTutorial != null && currentTutorial.showHudQuest)
		{
			ManagerBase<UIManager>.Instance.HideSideWidgets(true, false);
			ManagerBase<WidgetManager>.Instance.ShowWidget("Quest Widget");
		}
		else
		{
			ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		}
		ManagerBase<InputManager>.Instance.SetParams(GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask());
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
	}
}
