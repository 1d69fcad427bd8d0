/*
 * Switches to a close view of one aquarium habitat. Enter collapses the HUD, shows an exit button,
 * activates the aquarium camera for the habitat, and disables the scene FX and both feed objects.
 * Leave hides the button, restores the camera and FX, and refreshes both feeds.
 */
using QuavaRix.Blueprint;

public class UIStateWaterTank : UIStateBase
{
	private FishHabitat habitat;

	public UIStateWaterTank(FishHabitat habitat)
		: base(UIState.WaterTank)
	{
		this.habitat = habitat;
	}

	public override void Enter()
	{
		base.Enter();
		ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		ManagerBase<WidgetManager>.Instance.ShowWidget("Exit Mode Button");
		AquariumInteriorController aquariumInteriorController = ManagerBase<InteriorManager>.Instance.FindController<AquariumInteriorController>();
		// An AquariumInteriorController is expected in the current interior, because the lookup
		// result is used directly.
		aquariumInteriorController.ActiveCamera(habitat);
		GameManager.Scene.FXGroup.SetActive(false);
		IndoorAquarium componentInParent = aquariumInteriorController.GetGameObject().GetComponentInParent<IndoorAquarium>();
		componentInParent.GetCurrentSeaFeed().gameObject.SetActive(false);
		componentInParent.GetCurrentRiverFeed().gameObject.SetActive(false);
	}

	public override void Leave()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Exit Mode Button");
		AquariumInteriorController aquariumInteriorController = ManagerBase<InteriorManager>.Instance.FindController<AquariumInteriorController>();
		aquariumInteriorController.DeactiveCamera();
		GameManager.Scene.FXGroup.SetActive(true);
		// The feeds are restored through UpdateFeed rather than by re-enabling the objects that
		// Enter disabled.
		aquariumInteriorController.UpdateFeed(FishHabitat.River);
		aquariumInteriorController.UpdateFeed(FishHabitat.Sea);
		base.Leave();
	}
}
