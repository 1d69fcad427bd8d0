/*
 * Plays a short cinematic on a target. Enter aims and zooms the camera at it, spawns a floating
 * widget that follows it, and places an FX prefab at its click socket or, lacking one, at its own
 * position. After three seconds Update returns to the basic state, and Leave then destroys both
 * objects and resets the zoom.
 */
using UnityEngine;
using Core;


public class UIStateSpecialtyUpgrade : UIStateBase
{
	private float			time;
	private GameObject		target;
	private GameObject		widgetObj;
	private GameObject		fxObj;

	public UIStateSpecialtyUpgrade(GameObject target) : base(UIState.Cinematic)
	{
		this.target = target;
	}

	public override void Enter()
	{
		base.Enter();

		GameManager.Scene.CameraController.SetLookAtTarget(target.transform);
		GameManager.Scene.CameraController.SetZoomRate(2.0f);

		this.widgetObj = ManagerBase<WidgetManager>.Instance.SpawnWidget("Specialty Upgrade Floating");
		
		this.widgetObj.GetComponent<TFollowObject>().target = this.target.transform;

		this.fxObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Speciality_UpgradeA01");

		GameObject positionObj = GOHelper.FindChild(this.target, "position_SocialClick01", false);
		if (positionObj == null)
			this.fxObj.transform.position = target.transform.position;
		else
			this.fxObj.transform.position = positionObj.transform.position;
	}

	public override void Leave()
	{
		GameObject.Destroy(this.widgetObj);
		GameObject.Destroy(this.fxObj);

		GameManager.Scene.CameraController.InitZoomRate();

		base.Leave();
	}
	
	public override void Update()
	{
		// The check comes before the increment, so the exit happens on the first frame after time
		// passes 3.0.
		if (this.time > 3.0f)
		{
			ExitMode();
			return;
		}

		this.time += Time.deltaTime;

		base.Update();
	}

	private void ExitMode()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
}
