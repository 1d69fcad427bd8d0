/*
 * Blocks input while a scene change is in progress. Enter disables the widget camera, shows an
 * input-blocking screen and, in a town scene, switches the player camera to its scene-change
 * state. Leave re-enables the camera and hides the blocker. Both the touch mask and OnTouchBegin
 * reject every touch.
 */
using UnityEngine;
using Core;

public class UIStateTransition : UIStateBase
{
	private WidgetBase inputBlockScreen;

	public UIStateTransition() : base(UIState.Transition)
	{
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}	
	
	public override void Enter()
	{
		base.Enter();

		if (ManagerBase<WidgetManager>.Instance.GetCamera() != null)
			ManagerBase<WidgetManager>.Instance.GetCamera().enabled = false;
		
		inputBlockScreen = ManagerBase<WidgetManager>.Instance.ShowWidget("InputBlockScreen");
		
		// instanceTown 이동 시 public town camera의 transform이 행방불명됨. 그래서 이 코드가 있음.
		
		if (GameManager.IsTownScene() == true)
			GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStateSceneChange());
	}

	public override void Leave()
	{
		base.Leave();

		if (ManagerBase<WidgetManager>.Instance.GetCamera() != null)
			ManagerBase<WidgetManager>.Instance.GetCamera().enabled = true;
		
		// The blocker is hidden only if ShowWidget returned one.
		if (inputBlockScreen)
		{
			inputBlockScreen.Hide();
		}
	}

	public override void Update()
	{
		base.Update();
	}

	protected override int GetTouchLayerMask()
	{
		// 화면 전환 중에는 모든 입력을 무시
		return LayerDef.maskForNone;
	}
	
	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		// 입력을 차단
		return InputResult.OverrideAndReturn;
	}
}
