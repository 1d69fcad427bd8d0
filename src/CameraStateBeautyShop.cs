/*
 * Camera state whose Leave re-applies the indoor preset, set to look at the player and flush, when
 * one exists.
 */
using UnityEngine;

public class CameraStateBeautyShop : CameraState
{
	public CameraStateBeautyShop() : base(E_CAMERA_STATE.BeautyShop)
	{
	}

    public override void Leave()
    {
		CameraSetting indoorCameraSetting = controller.GetCameraSetting(E_CAMERA_STATE.Indoor);
		// With no indoor preset, leaving this state changes nothing.
		if (indoorCameraSetting != null)
		{
			indoorCameraSetting.lookAtPlayer = true;
			indoorCameraSetting.flush = true;
			controller.ApplyPreset(indoorCameraSetting);
		}
	}
}
