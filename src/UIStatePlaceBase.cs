/*
 * Provides shared behaviour for placement modes. Entering turns on the town camera's overlay
 * camera, and leaving turns it off and hides both move widgets. Update refreshes the grid occupant
 * texture each frame; when a derived state sets needUpdate, it pans the camera while the last drag
 * point sits near a screen edge. Helpers here decide which instance types can be placed, show the
 * outdoor or indoor move widget for targetInstance, and play a sized placement effect.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class UIStatePlaceBase : UIStateBase
{
    protected GameObject targetObj;
	protected InstanceID targetInstance;
	protected bool placeButtonMode;
	/// <summary>
	/// needUpdate turns on edge panning in Update, using lastTargetDragPos as the drag position in
	/// screen space.
	/// </summary>
	protected bool needUpdate = false;

	protected List<Transform> touchExcludes = new List<Transform>();

	protected Vector3 lastTargetDragPos = Vector3.zero;

	public UIStatePlaceBase(UIState stateMode) : base(stateMode)
	{
	}

	protected override float GetMaxTouchDistance()
	{
		// Touch distance is limited to 200 in this state.
		return 200f;
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Enter()
	{
		base.Enter();
		
		GameManager.Scene.TownCamera.transform.Find("Overlay Camera").gameObject.SetActive(true);
	}

	public override void Leave()
	{
		GameManager.Scene.TownCamera.transform.Find("Overlay Camera").gameObject.SetActive(false);
		
		ManagerBase<WidgetManager>.Instance.HideWidget("MoveOutdoor Widget");
		ManagerBase<WidgetManager>.Instance.HideWidget("MoveIndoor Widget");

		base.Leave();
	}

	public override void Update()
	{
		ManagerBase<GridSystem>.Instance.UpdateOccupantTexture();

		if (needUpdate == false)
			return;

		Vector2 screenPoint;

		screenPoint = GUIUtil.ScreenPointToUIScreen(ManagerBase<WidgetManager>.Instance.GetWidth(), lastTargetDragPos.x, lastTargetDragPos.y);

		// Triggers when the drag point is past 90% of the UI half width on either side. The y test
		// uses -0.9 at the bottom but 0.85 at the top.
		bool needVerticalNudge = screenPoint.x / GUIUtil.GetUIScreenHalfWidth() < -0.9f || screenPoint.x / GUIUtil.GetUIScreenHalfWidth() > 0.9f;
		bool needHorizontalNudge = screenPoint.y / GUIUtil.GetUIScreenHalfHeight() < -0.9f || screenPoint.y / GUIUtil.GetUIScreenHalfHeight() > 0.85f;

		if (needVerticalNudge || needHorizontalNudge)
		{
			// The pan speed is one UI half width or half height per second, divided by 25 and
			// turned by the camera yaw. For example, a half width of 640 at a delta time of 0.016
			// gives a nudgeX of about 10.24, which moves about 0.41 on the ground.
			float nudgeX = needVerticalNudge ? Mathf.Sign(screenPoint.x) * GUIUtil.GetUIScreenHalfWidth() * Time.deltaTime : 0;
			float nudgeZ = needHorizontalNudge ? Mathf.Sign(screenPoint.y) * GUIUtil.GetUIScreenHalfHeight() * Time.deltaTime : 0;

			CameraController cameraCtrl = GameManager.Scene.CameraController;
			// The look-at target is released so that the camera follows the new ground point
			// rather than an object.
			cameraCtrl.ReleaseLookAtTarget();

			Vector3 move = Quaternion.Euler(0f, cameraCtrl.currentSetting.yaw.value, 0.0F) * new Vector3(nudgeX / 25f, 0, nudgeZ / 25f);

			Vector3 groundPos = cameraCtrl.GetLookAtPos() + move;

			cameraCtrl.BoostSpeed();
			cameraCtrl.SetLookAtGround(groundPos);
		}
	}
	
	protected bool IsPlaceSupportID(InstanceID ID)
	{
		// Shops and beauty shops qualify only when their building data exists and is not marked
		// Dummy.
		if (ID.idType == IdentifierType.Shop)
		{
			ShopData shopData = ManagerBase<DataManager>.Instance.GetBuilding(ID) as ShopData;
			if (shopData == null)
			{
				return false;
			}
			return !shopData.ShopRef.Dummy;
		}
		if (ID.idType == IdentifierType.BeautyShop)
		{
			BeautyShopData beautyShopData = ManagerBase<DataManager>.Instance.GetBuilding(ID) as BeautyShopData;
			if (beautyShopData == null)
			{
				return false;
			}
			return !beautyShopData.BeautyShopRef.Dummy;
		}
		if (ID.idType == IdentifierType.House)
		{
			// Houses qualify only once the avatar level reaches the HouseEnter permit level.
			return ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.HouseEnter);
		}
		switch (ID.idType)
		{
			case IdentifierType.Farm:
			case IdentifierType.Ranch:
			case IdentifierType.FieldDeco:
			case IdentifierType.Factory:
			case IdentifierType.Prop:
			case IdentifierType.Processor:
			case IdentifierType.Furniture:
			case IdentifierType.Livestock:
			case IdentifierType.WallPaper:
			case IdentifierType.Linoleum:
			case IdentifierType.Partition:
			case IdentifierType.NamePlate:
			case IdentifierType.Laboratory:
			case IdentifierType.Facility:
			case IdentifierType.WareHouse:
			case IdentifierType.Aquarium:
			case IdentifierType.Tree:
			case IdentifierType.SpecialtyMaker:
				return true;
		}
		// Any type not listed above cannot be placed.
		return false;
	}

	protected void ShowMoveOutdoor(bool rotate, bool isPlaceable, bool isRemoveAll = false, bool isplaceMode = false)
	{
		MoveOutdoorWidget moveSupportwidget = null;

		// An active widget is reused and expanded if it has shrunk; otherwise it is shown fresh.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveOutdoor Widget"))
		{
			moveSupportwidget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveOutdoorWidget>("MoveOutdoor Widget");

			if (moveSupportwidget.IsExpanded() == false)
				moveSupportwidget.Expand();
		}
		else
			moveSupportwidget = ManagerBase<WidgetManager>.Instance.ShowWidget("MoveOutdoor Widget") as MoveOutdoorWidget;

		if (moveSupportwidget != null)
		{
			bool isEtherPlotFieldDeco = false;

			// Outside place mode, a FieldDeco is flagged when the avatar has no unused artifact of
			// its ref and the artifact costs crystals.
			if (isplaceMode == false && targetInstance.idType == IdentifierType.FieldDeco)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetObj.GetComponent<Identity>().refID) == 0)
				{
					Artifact artifactBP = BlueprintStorage.Instance.Tables.Artifact[targetObj.GetComponent<Identity>().refID];
					if (artifactBP.PriceCrystal > 0)
						isEtherPlotFieldDeco = true;
				}
			}

			moveSupportwidget.SetPlaceModeTarget(targetInstance, rotate, isRemoveAll, isplaceMode, isEtherPlotFieldDeco);
			moveSupportwidget.EnableOKButton(isPlaceable);
		}
	}

	protected void ShowMoveIndoor(bool rotate, bool hangalbe, bool isPlaceable, bool isStackObj, bool isplaceMode = false, bool isLinoleum = false, bool isWallPaper = false, bool isPartition = false)
	{
		MoveIndoorWidget moveSupportwidget = null;

		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveIndoor Widget"))
		{
			moveSupportwidget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveIndoorWidget>("MoveIndoor Widget");

			if (moveSupportwidget.IsExpanded() == false)
				moveSupportwidget.Expand();
		}
		else
			moveSupportwidget = ManagerBase<WidgetManager>.Instance.ShowWidget("MoveIndoor Widget") as MoveIndoorWidget;

		if (moveSupportwidget != null)
		{
			moveSupportwidget.SetPlaceModeTarget(targetInstance.id, rotate, hangalbe, isStackObj, isLinoleum, isWallPaper, isPartition, isplaceMode);
			moveSupportwidget.EnableOKButton(isPlaceable);
		}
	}

    /// <summary>
    /// Runs as a coroutine. Width 8 or more uses the 8b8 effect, 6 or 7 uses 6b6, and anything
    /// smaller uses the default. The effect is destroyed after 0.7 seconds.
    /// </summary>
    protected IEnumerator PlaceFx(int width, Vector3 orgPos = default(Vector3))
    {
        if (targetObj == null)
            yield break;

        string effectName = "FX_Place";

        if (width >= 8)
            effectName = "FX_Place_8b8";
        else if (width >= 6)
            effectName = "FX_Place_6b6";

        GameObject fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, effectName, null);

        // A zero orgPos, which is the default, places the effect at the target's position.
        if (orgPos == Vector3.zero)
            fx.transform.position = targetObj.transform.position;
        else
            fx.transform.position = orgPos;

        yield return new WaitForSeconds(0.7f);

        GameObject.Destroy(fx);
    }
	
	protected void HideMoveSupport()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("MoveOutdoor Widget");
		ManagerBase<WidgetManager>.Instance.HideWidget("MoveIndoor Widget");
	}

	/// <summary>
	/// Derived modes can override this; by default it returns to the basic UI state.
	/// </summary>
	public virtual void ExitMode()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public bool GetButtonMode()
	{
		return placeButtonMode;
	}
}
