/*
 * On entering, aims the camera at a ground position fixed at construction and sets zoom rate 1.25.
 */
using UnityEngine;

public class CameraStatePlayerWork : CameraState
{
	/// <summary>
	/// World position captured once and never changed afterwards.
	/// </summary>
	Vector3 position;

	public CameraStatePlayerWork(Vector3 position) : base(E_CAMERA_STATE.PlayerWork)
	{
		this.position = position;
	}

	public override void Enter()
	{
		base.Enter();
		UpdateCameraParams();
	}

	void UpdateCameraParams()
	{
		controller.SetLookAtGround(position);
		controller.SetZoomRate(1.25f);
	}
}
