/*
 * Registers the AvatarMaker camera state ID and inherits all other behaviour from CameraState.
 */
using UnityEngine;

public class CameraStateAvatarMaker : CameraState
{
	public CameraStateAvatarMaker() : base(E_CAMERA_STATE.AvatarMaker)
	{
	}
}
