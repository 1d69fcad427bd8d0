/*
 * On entering, after the base entry, aims the camera at the kick-animal UI's view target and sets
 * zoom rate 1.25, but only while that UI state is current.
 */
using UnityEngine;

public class CameraStateKickAnimal : CameraState
{
	public CameraStateKickAnimal() : base(E_CAMERA_STATE.KickAnimal)
	{
	}

	public override void Enter()
	{
		base.Enter();
		UpdateCameraParams();
	}

	void UpdateCameraParams()
	{
		if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.KickAnimal)
		{
			// 카메라 타겟을 행동력 NPC의 중점을 바라보도록 한다.
			UIStateKickAnimal kickAnimalState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStateKickAnimal;
			// If the current UI state object is not a UIStateKickAnimal, this state leaves the
			// camera unchanged.
			if (kickAnimalState != null)
			{
				controller.SetLookAtTarget(kickAnimalState.GetViewTarget());
				controller.SetZoomRate(1.25f);
			}
		}
	}
}
