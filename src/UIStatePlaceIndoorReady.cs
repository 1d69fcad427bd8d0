/*
 * UI state that waits for an interior placement to begin. Entering deselects any object, expands
 * the HUD bottom, hides the side widgets and shows the placement helper widget. Leaving hides that
 * widget and the shortage tooltip. Touch drags pan the camera. A touch that ends before dragging
 * more than 25 returns to the basic state. Tutorial mode blocks both the panning and the exit.
 */
using UnityEngine;

/// <summary>
/// 인테리어 배치 대기 상태
/// </summary>
public class UIStatePlaceIndoorReady : UIStateBase
{
	private bool dragWorld;
	/// <summary>
	/// Stays true until the current drag passes 25, and OnTouchEnd then treats the touch as a tap.
	/// </summary>
	private bool isMinDistance;
	
	public UIStatePlaceIndoorReady() : base(UIState.PlaceIndoorReadey)
	{
	}
	
	public override void Enter()
	{
		base.Enter();
		
		ManagerBase<UIManager>.Instance.DeselectObject();
		
		// 창 조정
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(false);
		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		
		// 헬퍼 띄우기
		ManagerBase<WidgetManager>.Instance.ShowWidget("Place Indoor Widget");
	}

	public override void Leave()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Place Indoor Widget");
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Interior Lack");
		
		base.Leave();
	}
	
	// 터치 시작하면 드래그 처리를 위한 준비
	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		// Every touch arms both flags, so any touch can pan, and any touch that ends short of the
		// threshold exits.
		dragWorld = true;
		isMinDistance = true;
		return InputResult.Override;
	}
	
	public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
	{
		if(dragWorld)
		{
			ManagerBase<UIManager>.Instance.DeselectObject();
			
			// 튜토리얼: 미리 정해진 프로비전을 채우도록 강제
			if(ManagerBase<UIManager>.Instance.IsTutorialMode())
				return InputResult.Override;
			
			PlayerCamera cam = Camera.main.GetComponent<PlayerCamera>();
			cam.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);
			
			// TouchDragDistance comes from the InputManager, so the threshold is measured in its
			// units.
			if(isMinDistance && ManagerBase<InputManager>.Instance.TouchDragDistance > 25)
				isMinDistance = false;
				
			return InputResult.Override;
		}
		
		return InputResult.Override;
	}
	
	public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
	{
		dragWorld = false;
		
		// 튜토리얼: 미리 정해진 프로비전을 채우도록 강제
		if(ManagerBase<UIManager>.Instance.IsTutorialMode())
			return InputResult.Override;
		
		if(isMinDistance)
		{
			// Clearing the flag after the state change stops a second release from repeating the
			// switch.
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			isMinDistance = false;
		}
		
		return InputResult.Override;
	}
}
