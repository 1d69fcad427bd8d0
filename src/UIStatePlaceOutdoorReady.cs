/*
 * Manages the screen for picking an outdoor prop to place. Entering clears any selection, restores
 * the HUD and side widgets and shows the prop picker; leaving hides the picker and tooltip. A
 * touch pans the camera, and a touch released before dragging far enough returns to the basic
 * state. Tutorial mode blocks both panning and that exit.
 */
using UnityEngine;

public class UIStatePlaceOutdoorReady : UIStateBase
{
	private bool dragWorld = false;
	/// <summary>
	/// Set on touch begin and cleared once the drag distance passes 25, so while it is true a
	/// release counts as a tap.
	/// </summary>
	private bool isMinDistance = false;
	
	public UIStatePlaceOutdoorReady() : base(UIState.PlaceOutdoorReady)
	{
		
	}
	
	public override void Enter()
	{
		base.Enter();

		// 기존 것 지워주기
		ManagerBase<UIManager>.Instance.DeselectObject();

		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(false);
		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);

		ManagerBase<WidgetManager>.Instance.ShowWidget("PropSelect Widget");
	}

	public override void Leave()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("PropSelect Widget");
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Point Lack");
		base.Leave();
	}
	
	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		dragWorld = true;
		isMinDistance = true;
		return InputResult.Override;
	}
	
	public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
	{
		if (dragWorld)
		{
			if (ManagerBase<UIManager>.Instance.IsTutorialMode())
			{
				return InputResult.Override;
			}

			// unit이 선택되어있으면 해제
			ManagerBase<UIManager>.Instance.DeselectObject();

			// drag world
			PlayerCamera playerCamera = Camera.main.GetComponent<PlayerCamera>();
			playerCamera.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);

			if (isMinDistance == true)
			{
				// For example, a 10-unit drag keeps the flag and the release exits, while a
				// 30-unit drag clears it so the camera only pans.
				if (ManagerBase<InputManager>.Instance.TouchDragDistance > 25.0f)
				{
					isMinDistance = false;
				}
			}

			return InputResult.Override;
		}

		return InputResult.Override;
	}
	
	public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
	{
		dragWorld = false;

		// dragWorld is cleared before this check, so the drag also ends during the tutorial.
		if (ManagerBase<UIManager>.Instance.IsTutorialMode())
		{
			return InputResult.Override;
		}

		if (isMinDistance == true)
		{
			// 건물 선택 모드 해제
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			isMinDistance = false;
		}

		return InputResult.Override;
	}
}
