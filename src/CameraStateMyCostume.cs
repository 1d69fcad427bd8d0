/*
 * MyCostume camera state that inherits all behaviour from CameraState.
 */
using UnityEngine;

public class CameraStateMyCostume : CameraState 
{
	public CameraStateMyCostume() : base(E_CAMERA_STATE.MyCostume)
	{
	}
}
