/*
 * Handles indoor placement of partitions, floor linoleum and wallpaper. A tap lifts one of these
 * props into a preview, and dragging snaps the preview to the indoor grid. OkPlace, CancelPlace,
 * RetrievalProp or RetrievalAllProp ends the edit. Enter spawns the placement cube grid and region
 * grid and separates floor from wallpaper, and Leave reverses those steps. A touch drags the
 * preview when it starts on the cube grid and pans the camera otherwise. SelectPlaceTarget builds
 * posData, UpdatePos derives the preview pose and isPlaceable from it, and SetPlaceProp turns that
 * state into a slot swap or a local restore.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class UIStatePlaceIndoorSelectEtc : UIStatePlaceBase
{
	/// <summary>
	/// True while the current touch pans the camera and false while it drags the preview.
	/// OnTouchBegin sets it and OnTouchEnd clears it.
	/// </summary>
	private bool dragWorld = false;

	/// <summary>
	/// Object under the finger when a camera-pan touch began. OnTouchEnd treats a release on the
	/// same object as a tap that selects it.
	/// </summary>
	GameObject touchBeginObj;
	GameObject regionGridObj;

	/// <summary>
	/// Cube grid showing the preview's footprint and placeability. Once a target is selected its
	/// transform goes into touchExcludes, so touches that start on it drag the preview.
	/// </summary>
	PlacementCubeGrid placementCubeGrid;

	/// <summary>
	/// Position, direction and size of the preview. It is null until the first SelectPlaceTarget,
	/// which replaces it for every new selection.
	/// </summary>
	PosLogicData posData;

	/// <summary>
	/// Result of the last check made in UpdatePos. SetPlaceProp commits only when it is true and
	/// otherwise resets the prop.
	/// </summary>
	bool isPlaceable = false;

	int targetRefId;	// 클릭하여 인벤에서 가져온 물품, 저장시 이 아이템이 저장됨

	/// <summary>
	/// 집안 배치
	/// </summary>
	public UIStatePlaceIndoorSelectEtc(bool placeButton)
		: base(UIState.PlaceIndoorSelect)
	{
		// When true, Enter shows the exit button, and OkPlace and CancelPlace stay in this state
		// instead of returning to the basic state.
		placeButtonMode = placeButton;
	}

	/// <summary>
	/// 현재 상태로 처음 진입할 때.
	/// </summary>
	public override void Enter()
	{
		base.Enter();

		// 크리쳐를 종료한다
		ManagerBase<AvatarManager>.Instance.ReleaseAllProps(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);

		MainHUDWidget mainHUDWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		mainHUDWidget.ShrinkAll();
        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);

		if (placeButtonMode)
		{
			ManagerBase<WidgetManager>.Instance.ShowWidget("Exit Place Button");

		}

		FurnitureModeButton furnitureModeButtonWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Furniture Mode Button") as FurnitureModeButton;
		furnitureModeButtonWidget.SetEtcMode(true);

		ManagerBase<WidgetManager>.Instance.ShowWidget("Furniture OnOff Button");

		// The touch target, distance and mask come from GetTouchTarget and the related getters.
		// SetPlaceProp later resets the target to null with the same distance and mask.
		ManagerBase<InputManager>.Instance.SetParams(GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask());

		// The grid is spawned hidden and only activated by SelectPlaceTarget, so nothing is shown
		// before a prop is picked.
		GameObject psObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementCubeGrid");
		placementCubeGrid = psObj.GetComponent<PlacementCubeGrid>();
		placementCubeGrid.gameObject.SetActive(false);

		// The occupant texture opened here is refreshed every frame in Update and closed in Leave.
		ManagerBase<GridSystem>.Instance.OpenOccupantTexture();
		regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_IndoorRegionGrid");

		// 바닥과 벽지를 분리
		HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		// Floor and wallpaper stay separated for the whole state. Leave merges them again and
		// re-enables warp.
		houseInteriorController.ReleaseLinoleumWallpaper();
		houseInteriorController.DisableWarp();
	}

	/// <summary>
	/// 현재 상태에서 빠져나갈 때.
	/// </summary>
	public override void Leave()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Exit Place Button");
		ManagerBase<WidgetManager>.Instance.HideWidget("Furniture Mode Button");
		ManagerBase<WidgetManager>.Instance.HideWidget("Furniture OnOff Button");

		// 나갈 때 바닥과 벽지를 병합
		HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		houseInteriorController.CombineLinoleumWallpaper();
		houseInteriorController.EnableWarp();

		// Destroys any preview still held when the state is left, including one that was never
		// placed.
		GameObject.Destroy(targetObj);
		
		ManagerBase<GridSystem>.Instance.CloseOccupantTexture();
		GameObject.Destroy(placementCubeGrid.gameObject);
		GameObject.Destroy(regionGridObj);

		ManagerBase<FurnitureManager>.Instance.ShowAllFurniture();

		base.Leave();
	}

	public override void Update()
	{
		// Keeps the occupant texture current while props move. The texture exists only between
		// Enter and Leave.
		ManagerBase<GridSystem>.Instance.UpdateOccupantTexture();
	}

	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		// The hitObject argument is replaced by the InputManager's own selection.
		hitObject = ManagerBase<InputManager>.Instance.GetSelectedObject();

		// Only an exact match with an excluded transform counts here, so a touch beginning on the
		// cube grid drags the preview. Any other touch, including one on empty space, pans the
		// camera.
		if (hitObject != null && touchExcludes.Contains(hitObject.transform))
		{
			lastTargetDragPos = screenPos;
			dragWorld = false;
		}
		else
		{
			touchBeginObj = hitObject;
			dragWorld = true;
		}

		// Stops camera motion at every touch start, whether the touch later pans or drags the
		// preview.
		GameManager.Scene.CameraController.StopCamera();
		return InputResult.Override;
	}

	public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
	{
		// Moves with a drag distance below 25 are ignored, so small jitter during a tap neither
		// pans the camera nor moves the preview.
		if ( ManagerBase<InputManager>.Instance.TouchDragDistance < 25.0f)
			return InputResult.Override;

		if (dragWorld)
		{
			PlayerCamera playerCamera = Camera.main.GetComponent<PlayerCamera>();
			playerCamera.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);
		}
		else
		{
			lastTargetDragPos = screenPos;
			// The nearest hit that is not excluded is used. If every hit is excluded, the preview
			// stays where it was.
			RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100.0f, LayerDef.maskForPlaceHang);
			if (hits == null || hits.Length == 0)
				return InputResult.Override;

			// Excluded transforms and their children are skipped, so the cube grid that follows
			// the preview cannot catch the ray.
			float shortestDist = float.PositiveInfinity;
			Vector3 hitPoint = Vector3.zero;
			foreach (RaycastHit hit in hits)
			{
				if (hit.transform != null &&
					touchExcludes.Find(t => hit.transform == t || hit.transform.IsChildOf(t) ) != null)
				{
					continue;
				}
				if (hit.distance < shortestDist)
				{
					shortestDist = hit.distance;
					hitPoint = hit.point;
				}
			}
			if (float.IsPositiveInfinity(shortestDist))
				return InputResult.Override;

			// GetDragGridPos gets the current grid position together with the hit point. The logic
			// position is stored separately so OnTouchEnd can snap the grid position to it with
			// SetGridPosToPlacePos.
			GridPos gridPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, hitPoint);
			posData.SetGridPos(gridPos);

			Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, hitPoint);
			posData.SetPlacePos(logicPos);

			UpdatePos(posData.GridPos);
		}

		return InputResult.Override;
	}

	public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
	{
		// A fresh raycast at release decides the tap. It must hit the same object recorded in
		// OnTouchBegin, which is only set for camera-pan touches.
		GameObject hitObject = ManagerBase<InputManager>.Instance.GetRaycastHitObject(ray);
		if (hitObject != null && touchBeginObj == hitObject)
		{
			// Tapping another object while a preview exists first commits the current one through
			// SetPlaceProp. That may send a swap, or reset the prop if it is not placeable.
			if (targetObj != null && targetObj != hitObject)
			{
				// 이전 타겟이 있을 때, 놓기 하기.
				SetPlaceProp();
			}
			
			//타겟을 선택한다.
			Identity targetIdentity = hitObject.GetComponent<Identity>();
			if (targetIdentity != null)
			{
				// For partitions the grid cell comes from the transform, not from the hit point.
				// The parent's local position and yaw are used when a parent exists.
				if (targetIdentity.instanceID.idType == IdentifierType.Partition)
				{
					if (targetObj != hitObject)
					{
						// 칸막이의 경우 예외처리
						// 선택한 칸막이로 그리드 셋팅을 변경한다.

						Vector3 hitPos = hitObject.transform.parent !=  null ? hitObject.transform.parent.localPosition : hitObject.transform.localPosition;
						float hitAngle = hitObject.transform.parent != null ? hitObject.transform.parent.localEulerAngles.y : hitObject.transform.localEulerAngles.y;
						Direction dir = MathFunctions.GetDirectionFromAngle(hitAngle);

						GridPos gridPos = new GridPos();
						// 동서쪽으로 향하는 경우는 CeilToInt, 남북쪽으로 향하는 경우는 FloorToInt
						if (dir == Direction.West || dir == Direction.East)
						{
							// Rounding depends on facing: East or West round both axes up, other
							// facings round z down. For example, local position (2.4, 3.6) gives
							// cell (3, 4) for East and (3, 3) for South.
							gridPos.gridX = Mathf.CeilToInt(hitPos.x);
							gridPos.gridY = Mathf.CeilToInt(hitPos.z);
						}
						else
						{
							gridPos.gridX = Mathf.CeilToInt(hitPos.x);
							gridPos.gridY = Mathf.FloorToInt(hitPos.z);
						}

						// 타겟을 셋팅
						targetInstance = hitObject.GetComponent<Identity>().instanceID;
						targetRefId = hitObject.GetComponent<Identity>().refID;

						SelectPlaceTarget(gridPos);
					}
				}
				else
				{
					// Physics2D 대신 Physics로 레이캐스팅
					RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100.0f, LayerDef.maskForPlaceHang);
					// Other props take their cell from the nearest non-excluded hit point along
					// the tap ray.
					if (hits == null || hits.Length == 0)
						return InputResult.Override;

					float shortestDist = float.PositiveInfinity;
					Vector3 hitPoint = Vector3.zero;
					foreach (RaycastHit hit in hits)
					{
						if (hit.transform != null &&
							touchExcludes.Find(t => hit.transform == t || hit.transform.IsChildOf(t)) != null)
						{
							continue;
						}
						if (hit.distance < shortestDist)
						{
							shortestDist = hit.distance;
							hitPoint = hit.point;
						}
					}

					if (targetObj != hitObject)
					{
						// The first argument false reads the hit point as an indoor position.
						Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(false, hitPoint);
						GridPos gridPos = MathFunctions.GetGridPosByLogicPos(logicPos);

						// 타겟을 셋팅
						targetInstance = hitObject.GetComponent<Identity>().instanceID;
						targetRefId = hitObject.GetComponent<Identity>().refID;

						SelectPlaceTarget(gridPos);
					}
				}

				// 해당 타겟이 옮길 수 있는 프롭일 경우 '옮기기' 워젯을 오픈한다.
				// 칸막이, 벽지, 바닥의 경우에만 오픈한다.
				if (targetIdentity.instanceID.idType == IdentifierType.Partition ||
					targetIdentity.instanceID.idType == IdentifierType.WallPaper ||
					targetIdentity.instanceID.idType == IdentifierType.Linoleum)
				{
					// The same argument pattern, built from targetInstance's type and isPlaceable,
					// is passed wherever this state refreshes the move widget.
					ShowMoveIndoor(targetInstance.idType == IdentifierType.Partition, false,
						isPlaceable, false, true,
						targetInstance.idType == IdentifierType.Linoleum, targetInstance.idType == IdentifierType.WallPaper, targetInstance.idType == IdentifierType.Partition);
				}
			}
		}
		else if (dragWorld == false)
		{
			// Reached after a touch that began on the cube grid. The grid position snaps to the
			// dragged logic position, and the widget is refreshed with the new isPlaceable.
			posData.SetGridPosToPlacePos();
			UpdatePos(posData.GridPos);

			ShowMoveIndoor(targetInstance.idType == IdentifierType.Partition, false,
				isPlaceable, false, true, 
				targetInstance.idType == IdentifierType.Linoleum, targetInstance.idType == IdentifierType.WallPaper, targetInstance.idType == IdentifierType.Partition);
		}

		// Resets the drag state for the next touch, with lastTargetDragPos back at the screen
		// centre.
		lastTargetDragPos = new Vector3(Screen.width / 2, Screen.height / 2, 0.0f);
		touchBeginObj = null;
		dragWorld = false;

		return InputResult.Override;
	}
	
	void SelectPlaceTarget(GridPos gridPos)
	{
		ManagerBase<UIManager>.Instance.DeselectObject();

		Direction partitionDir = Direction.Undefined;

		// A partition is removed from the house data and the scene at selection, and a clone of it
		// becomes the preview. SetPlaceProp or ResetPlaceProp puts it back.
		if (targetInstance.idType == IdentifierType.Partition)
		{
			DataManager.Instance.GetMyHouse().InteriorData.RemoveParitionSlot((short)targetInstance.id);

			HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
			if (houseInteriorController == null)
				return;
			
			// The direction is read from the parent's yaw before the original is removed, so the
			// preview inherits the partition's facing.
			GameObject obj = houseInteriorController.FindPartitionBySlot((int)targetInstance.id);
			if (obj != null && obj.transform.parent != null) 
			{
				float partitionAngle = obj.transform.parent.localEulerAngles.y;
				partitionDir = MathFunctions.GetDirectionFromAngle(partitionAngle);
				targetObj = GameObject.Instantiate(obj) as GameObject;
				targetObj.transform.parent = null;
				houseInteriorController.RemovePartitionBySlot((int)targetInstance.id);
			}
		}
		else if (targetInstance.idType == IdentifierType.Linoleum)
		{
			// Linoleum and wallpaper are lifted only when the furniture storage lookup for
			// targetRefId does not return 0. Otherwise the method returns before posData and the
			// cube grid are set up.
			if (DataManager.Instance.GetMyAvatar().FurnitureStorage.FindItemByRefID(targetRefId) == 0)
				return;

			// 바닥을 투명한 상태로 보여준다.
			targetObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "UI_Room_linoleum01");
			// The preview gets a new Material copied from the one named in the furniture table, so
			// edits to it leave the loaded asset alone.
			Furniture table = BlueprintStorage.Instance.Tables.Furniture[targetRefId];
			Material linoleumMaterial = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, table.BundleNumber, table.Name, typeof(Material)) as Material;
			Material oriLinoleumMaterial = new Material(linoleumMaterial);
			MeshRenderer linoleumMeshRenderer = targetObj.transform.GetComponent<MeshRenderer>();
			linoleumMeshRenderer.material = oriLinoleumMaterial;

			HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
			// The slot is set to 0 through the controller while the preview is carried.
			// SetPlaceProp and CancelPlace restore it by reapplying the stored linoleum or
			// wallpaper list.
			houseInteriorController.SetLinoleumBySlot((int)targetInstance.id, 0);
		}
		else if (targetInstance.idType == IdentifierType.WallPaper)
		{
			if (DataManager.Instance.GetMyAvatar().FurnitureStorage.FindItemByRefID(targetRefId) == 0)
				return;
			
			// 벽지를 투명한 상태로 보여준다.
			targetObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "UI_Room_wallpaper01");
			Furniture table = BlueprintStorage.Instance.Tables.Furniture[targetRefId];
			Material wallpaperMaterial = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, table.BundleNumber, table.Name, typeof(Material)) as Material;
			Material oriWallpaperMaterial = new Material(wallpaperMaterial);
			MeshRenderer wallpaperMeshRenderer = targetObj.transform.GetComponent<MeshRenderer>();
			wallpaperMeshRenderer.material = oriWallpaperMaterial;

			HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
			houseInteriorController.SetWallpaperBySlot((int)targetInstance.id, 0);
		}

		// From here the cube grid is the only excluded transform, which makes OnTouchBegin treat
		// touches on it as preview drags.
		touchExcludes.Clear();
		if (placementCubeGrid != null)
		{
			placementCubeGrid.gameObject.SetActive(true);
			touchExcludes.Add(placementCubeGrid.transform);
		}

		posData = new PosLogicData();
		posData.SetIsOutdoor(false);
		posData.SetGridPos(gridPos);
		Vector2 placePos = MathFunctions.GetLogicPosByGridPos(posData.GridPos);
		posData.SetPlacePos(placePos);
		// The footprint is always one cell with no pivot offset.
		posData.SetSizeOffset(new QuavaRix.GrSize() { Width = 1, Height = 1 }, new QuavaRix.Vector2f() { X = 0.0f, Y = 0.0f });

		// Partitions face only East or South here: West becomes East, and North or Undefined
		// becomes South, matching the two cases UpdatePos handles for partitions.
		if (targetInstance.idType == IdentifierType.Partition)
		{
			// 칸막이 특이 사항 - 칸막이를 선택했을 시의 회전 위치를 이어 받는다.
			if (partitionDir == Direction.West)
				partitionDir = Direction.East;
			else if (partitionDir == Direction.North || partitionDir==Direction.Undefined)
				partitionDir = Direction.South;

			posData.SetDirection(partitionDir);
		}

		UpdatePos(posData.GridPos);

		if (targetInstance.idType == IdentifierType.Partition || 
			targetInstance.idType == IdentifierType.Linoleum ||
			targetInstance.idType == IdentifierType.WallPaper)
		{
			ShowMoveIndoor(targetInstance.idType == IdentifierType.Partition, false, isPlaceable, false, 
				true, targetInstance.idType == IdentifierType.Linoleum, targetInstance.idType == IdentifierType.WallPaper, 
				targetInstance.idType == IdentifierType.Partition);
		}
	}

	/// <summary>
	/// Recomputes the preview for posData's grid position. It sets isPlaceable, resizes the cube
	/// grid, and moves and turns targetObj, with one branch per prop type.
	/// </summary>
	void UpdatePos(GridPos gridPos)
	{
		posData.SetGridPos(gridPos);

		GridRect gridRect = new GridRect();
		Direction dir = Direction.Undefined;
		if (targetInstance.idType == IdentifierType.WallPaper)
		{
			// 벽지는 가장 가까운 벽 가장자리로 조정한다.
			GridIndoorPlace gridWallPos = ManagerBase<GridSystem>.Instance.GetIndoorClosestEdge(posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, ref dir);
			// Wallpaper snaps to the closest indoor edge, and the direction returned through dir
			// replaces posData's, so the preview's facing follows the edge it snapped to.
			posData.SetGridPos(new GridPos(gridWallPos.GridX, gridWallPos.GridY));
			posData.SetDirection(dir);

			gridRect = MathFunctions.GetGridRectBySize(gridWallPos.GridX, gridWallPos.GridY,
				posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());

			isPlaceable = ManagerBase<GridSystem>.Instance.IsMovable(false, gridWallPos.GridX, gridWallPos.GridY);
			placementCubeGrid.SetArea(gridRect, 3.0f, 0.0f, isPlaceable, true);
			placementCubeGrid.transform.localPosition = Vector3.zero;

			float angle = MathFunctions.GetAngleFromDirection(posData.Direction);
			targetObj.transform.localEulerAngles = new Vector3(0.0f, angle, 0.0f);

			float x = 0.0f, z = 0.0f;
			// The preview sits 0.3 off the edge line. An East edge at GridX 4 puts it at x 4.3 and
			// a West edge at x 3.7, with z from the place position; other directions set z to
			// GridY minus 0.3.
			if (posData.Direction == Direction.East)
			{
				x = gridWallPos.GridX + 0.3f;
				z = posData.PlacePos.y;
			}
			else if (posData.Direction == Direction.West)
			{
				x = gridWallPos.GridX - 0.3f;
				z = posData.PlacePos.y;
			}
			else
			{
				x = posData.PlacePos.x;
				z = gridWallPos.GridY - 0.3f;
			}

			targetObj.transform.position = new Vector3(x, 0.0f, z);
		}
		else if (targetInstance.idType == IdentifierType.Linoleum)
		{
			gridRect = MathFunctions.GetGridRectBySize(posData.GridPos.gridX, posData.GridPos.gridY,
				posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());

			// Linoleum checks IsMovable for the single cell under posData and lies flat at the
			// place position.
			isPlaceable = ManagerBase<GridSystem>.Instance.IsMovable(false, posData.GridPos.gridX, posData.GridPos.gridY);
			placementCubeGrid.SetArea(gridRect, 0.5f, 0.0f, isPlaceable, true);
			placementCubeGrid.transform.localPosition = Vector3.zero;

			float angle = MathFunctions.GetAngleFromDirection(posData.Direction);
			targetObj.transform.localEulerAngles = new Vector3(0.0f, angle, 0.0f);

			targetObj.transform.position = new Vector3(posData.PlacePos.x, 0.0f, posData.PlacePos.y);

		}
		else if (targetInstance.idType == IdentifierType.Partition)
		{
			// 미리보기 프롭은 파티션의 방향에 따라 센터점을 변경
			gridRect = MathFunctions.GetGridRectBySize(posData.GridPos.gridX, posData.GridPos.gridY,
				posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());

			// Placeability comes from IsIndoorPartitionGrid for the cell and direction, not from
			// IsMovable as for the other two types.
			isPlaceable = ManagerBase<GridSystem>.Instance.IsIndoorPartitionGrid(posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction);
			placementCubeGrid.SetArea(gridRect, 1.0f, 0.0f, isPlaceable, true);

			float angle = MathFunctions.GetAngleFromDirection(posData.Direction);
			targetObj.transform.localEulerAngles = new Vector3(0.0f, angle, 0.0f);

			float x = 0.0f, z = 0.0f;
			// East puts x half a cell below gridX, and South puts z half a cell above gridY. The
			// cube grid is nudged 0.1 along the same axis, and for any other direction x and z
			// stay 0.
			if (posData.Direction == Direction.East)
			{
				x = posData.GridPos.gridX - 0.5f;
				z = posData.PlacePos.y;
				placementCubeGrid.transform.localPosition = new Vector3(0.1f, 0.0f, 0.0f);
			}
			else if (posData.Direction == Direction.South)
			{
				x = posData.PlacePos.x;
				z = posData.GridPos.gridY + 0.5f;
				placementCubeGrid.transform.localPosition = new Vector3(0.0f, 0.0f, 0.1f);
			}

			targetObj.transform.position = new Vector3(x, 0.0f, z);
		}
	}

	/// <summary>
	/// Returns the floor slot closest to posData.PlacePos, parsed from the slot object's name. It
	/// returns 0 when the controller is missing or no floor collider centre lies within 10 units.
	/// </summary>
	int FindLinoleumSlot()
	{
		GameObject hitObj = null;
		float gap = 10.0f;

		HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		if (houseInteriorController == null || houseInteriorController.GetGameObject() == null)
			return 0;

		Transform trfParent = houseInteriorController.GetGameObject().transform.Find("Indoor/floor");

		for (int i = 0; i < trfParent.childCount; i++)
		{
			BoxCollider boxCollider = trfParent.GetChild(i).transform.GetComponent<BoxCollider>();
			// The collider centre is added to the child's local position, and the distance is
			// taken in the x–z plane.
			Vector3 pos = boxCollider.center + boxCollider.transform.localPosition;
			float currentGap = Vector2.Distance(posData.PlacePos, new Vector2(pos.x, pos.z));
			if (currentGap < gap)
			{
				hitObj = boxCollider.gameObject; 
				gap = currentGap;
			}
		}

		if (hitObj != null)
			return int.Parse(hitObj.name);
		else
			return 0;
	}

	/// <summary>
	/// Maps the preview to a wallpaper slot. The wall is picked by direction, and the closest
	/// collider within 10 units supplies the name parsed as its index on that wall. Slot numbers
	/// run across the walls in the order left, front, right.
	/// </summary>
	int FindWallpaperSlot()
	{
		GameObject hitObj = null;
		float gap = 10.0f;

		HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		if (houseInteriorController == null || houseInteriorController.GetGameObject() == null)
			return 0;

		GameObject goParent = null;
		if (posData.Direction == Direction.East)
		{
			goParent = houseInteriorController.GetGameObject().transform.Find("Indoor/left_wall").gameObject;
		}
		else if (posData.Direction == Direction.South)
		{
			goParent = houseInteriorController.GetGameObject().transform.Find("Indoor/front_wall").gameObject;
		}
		else if (posData.Direction == Direction.West)
		{
			goParent = houseInteriorController.GetGameObject().transform.Find("Indoor/right_wall").gameObject;
		}

		// North or Undefined picks no wall, which gives 0.
		if (goParent == null)
			return 0;

		for (int i = 0; i < goParent.transform.childCount; i++)
		{
			BoxCollider boxCollider = goParent.transform.GetChild(i).transform.GetComponent<BoxCollider>();
			Vector3 pos = boxCollider.center + boxCollider.transform.localPosition;
			float currentGap = Vector2.Distance(posData.PlacePos, new Vector2(pos.x, pos.z));
			if (currentGap < gap)
			{
				hitObj = boxCollider.gameObject;
				gap = currentGap;
			}
		}

		if (hitObj != null)
		{
			if (posData.Direction == Direction.East)
			{
				return int.Parse(hitObj.name);
			}
			else if (posData.Direction == Direction.South)
			{
				// Front-wall slots follow all left-wall slots. With 8 left-wall children, front
				// child "2" is slot 10; with 6 front children as well, right child "2" is slot 16.
				int offset = houseInteriorController.GetGameObject().transform.Find("Indoor/left_wall").childCount;
				int slotIndex = (short.Parse(hitObj.name) + offset);
				return slotIndex;
			}
			else if (posData.Direction == Direction.West)
			{
				int offset =
					houseInteriorController.GetGameObject().transform.Find("Indoor/left_wall").childCount +
					houseInteriorController.GetGameObject().transform.Find("Indoor/front_wall").childCount;

				int slotIndex = (short.Parse(hitObj.name) + offset);
				return slotIndex;
			}
		}
		return 0;
	}

	/// <summary>
	/// Finds the partition nearest the grid position, shifted 0.3 by facing, and returns its name
	/// as a number. It returns 0 when none lies within 10 units or the controller is missing.
	/// </summary>
	int FindPartitionSlot()
	{
		GameObject hitObj = null;
		float gap = 10.0f;

		HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		if (houseInteriorController == null || houseInteriorController.GetGameObject() == null)
			return 0;

		Transform trfParent = houseInteriorController.GetGameObject().transform.Find("Indoor/partition");

		// South adds 0.3 on z and East subtracts 0.3 on x, so cell (3, 5) facing South is compared
		// at (3, 5.3).
		Vector2 pos = new Vector2(posData.GridPos.gridX, posData.GridPos.gridY);

		if (posData.Direction == Direction.South)
			pos += new Vector2(0.0f, 0.3f);
		else if (posData.Direction == Direction.East)
			pos -= new Vector2(0.3f, 0.0f);

		for (int i = 0; i < trfParent.childCount; i++)
		{
			Transform targetTransform = trfParent.GetChild(i);
			float currentGap = Vector2.Distance(pos, new Vector2(targetTransform.localPosition.x, targetTransform.localPosition.z));
			if (currentGap < gap)
			{
				hitObj = targetTransform.gameObject;
				gap = currentGap;
			}
		}


		if (hitObj != null)
			return int.Parse(hitObj.name);
		else
			return 0;
	}

	/// <summary>
	/// Commits the preview. A placeable one is matched to a slot and is either restored in place or
	/// sent as a two-slot swap; an unplaceable one goes to ResetPlaceProp.
	/// </summary>
	void SetPlaceProp()
	{
		touchExcludes.Clear();

		if (isPlaceable == false)
		{
			ResetPlaceProp();
			return;
		}
		else
		{
			// 셋팅이 되었는지 확인하고 그 이후 타겟을 제거한다.
			placementCubeGrid.gameObject.SetActive(false);

			// Each branch destroys the preview before searching, so targetObj is gone afterwards
			// even when no slot is found.
			if (targetInstance.idType == IdentifierType.Linoleum)
			{
				GameObject.DestroyImmediate(targetObj);

				int targetSlot = FindLinoleumSlot();
				// A slot of 0 means none was found, and the method returns before the input reset
				// at its end.
				if (targetSlot == 0)
					return;

				// Dropped back on its own slot: the stored list is reapplied, which brings back
				// the slot cleared in SelectPlaceTarget without a network request.
				if (targetSlot == (int)targetInstance.id)
				{
					HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
					houseInteriorController.SetLinoleum(ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(ManagerBase<DataManager>.Instance.GetMyHouse().InteriorId).LinoleumList);
					return;
				}
				else
				{
					// A swap gives the new slot targetRefId and clears the original slot with 0 in
					// a single request.
					List<Linoleum> arrInsertLinoleum = new List<Linoleum>()
					{
						new Linoleum{ SlotNo = (short)targetSlot, FurnitureRef = targetRefId },
						new Linoleum{ SlotNo = (short)targetInstance.id, FurnitureRef = 0 }
					};
					NetworkHelper.SendLinoleumReplace(arrInsertLinoleum);
				}
			}
			else if (targetInstance.idType == IdentifierType.WallPaper)
			{
				GameObject.DestroyImmediate(targetObj);

				int targetSlot = FindWallpaperSlot();
				if (targetSlot == 0)
					return;

				if (targetSlot == (int)targetInstance.id)
				{
					HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
					houseInteriorController.SetWallpaper(ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(ManagerBase<DataManager>.Instance.GetMyHouse().InteriorId).WallpaperList);
					return;
				}
				else
				{
					List<WallPaper> arrInsertWallpaper = new List<WallPaper>()
					{
						new WallPaper{ SlotNo = (short)targetSlot, FurnitureRef = targetRefId },
						new WallPaper{ SlotNo = (short)targetInstance.id, FurnitureRef = 0 }
					};
					NetworkHelper.SendWallpaperReplace(arrInsertWallpaper);
				}
			}
			else if (targetInstance.idType == IdentifierType.Partition)
			{
				GameObject.DestroyImmediate(targetObj);

				int targetSlot = FindPartitionSlot();
				if (targetSlot == 0)
					return;

				List<Partition> arrInsertPartition = new List<Partition>();
				arrInsertPartition.Add(new Partition { SlotNo = (short)targetSlot, FurnitureRef = targetRefId });
				// The partition was removed from the house data at selection, so putting it back
				// on its own slot re-adds it locally before the scene is rebuilt.
				if (targetSlot == (int)targetInstance.id)
				{
					// 원본을 넣었을 경우, 데이터 베이스를 업데이트한다.
					DataManager.Instance.GetMyHouse().InteriorData.AddParitions(arrInsertPartition);

					HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
					houseInteriorController.SetPartition(ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(ManagerBase<DataManager>.Instance.GetMyHouse().InteriorId).PartitionList);
					return;
				}
				else
				{
					arrInsertPartition.Add(new Partition { SlotNo = (short)targetInstance.id, FurnitureRef = 0 });
					NetworkHelper.SendPartitionReplace(arrInsertPartition);
				}
			}
		}

		// Reached after a swap request, or when the target is none of the three prop types. The
		// input target is cleared here.
		ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
	}

	/// <summary>
	/// Puts a lifted prop back. A partition is sent back to its original slot, because selection
	/// removed it; linoleum and wallpaper only lose the preview, and CancelPlace restores their
	/// slot before calling this.
	/// </summary>
	void ResetPlaceProp()
	{
		if (targetInstance.idType == IdentifierType.Partition)
		{
			List<Partition> arrInsertPartition = new List<Partition>();
			arrInsertPartition.Add(new Partition { SlotNo = (short)targetInstance.id, FurnitureRef = targetRefId });
			NetworkHelper.SendPartitionReplace(arrInsertPartition);
			
			GameObject.DestroyImmediate(targetObj);
		}
		else
		{
			GameObject.DestroyImmediate(targetObj);
		}
	}

	// 놓기 텍스트 클릭
	public void OkPlace()
	{
		SetPlaceProp();

		// Without the place button, the state is left right after OK.
		if (placeButtonMode == false)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	// 취소 버튼 클릭
	public void CancelPlace()
	{
		touchExcludes.Clear();
		if (targetObj != null)
		{
			placementCubeGrid.gameObject.SetActive(false);
			HouseInteriorController houseInteriorController = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
			// Linoleum and wallpaper slots were cleared through the controller at selection, so
			// reapplying the stored lists restores them. Partitions are handled by ResetPlaceProp.
			if (targetInstance.idType == IdentifierType.Linoleum)
				houseInteriorController.SetLinoleum(ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(ManagerBase<DataManager>.Instance.GetMyHouse().InteriorId).LinoleumList);
			else if (targetInstance.idType == IdentifierType.WallPaper)
				houseInteriorController.SetWallpaper(ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(ManagerBase<DataManager>.Instance.GetMyHouse().InteriorId).WallpaperList);
			ResetPlaceProp();
		}

		if (placeButtonMode == false)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	public override void ExitMode()
	{
		// Cancel runs before the base exit, so a lifted prop is put back first.
		CancelPlace();
		base.ExitMode();
	}
	
	// 인벤에 넣기 클릭
	public void RetrievalProp()
	{
		// Sends only the original slot with reference 0 and no destination slot, so the prop
		// leaves the house. The preview, cube grid and move widget are then torn down.
		if (targetInstance.idType == IdentifierType.Linoleum)
		{
			List<Linoleum> arrInsertLinoleum = new List<Linoleum>()
			{
				new Linoleum{ SlotNo = (short)targetInstance.id, FurnitureRef = 0 }
			};
			NetworkHelper.SendLinoleumReplace(arrInsertLinoleum);
		}
		else if (targetInstance.idType == IdentifierType.WallPaper)
		{
			List<WallPaper> arrInsertWallpaper = new List<WallPaper>()
			{
				new WallPaper{ SlotNo = (short)targetInstance.id, FurnitureRef = 0 }
			};
			NetworkHelper.SendWallpaperReplace(arrInsertWallpaper);
		}
		else if (targetInstance.idType == IdentifierType.Partition)
		{
			List<Partition> arrInsertPartition = new List<Partition>();
			arrInsertPartition.Add(new Partition { SlotNo = (short)targetInstance.id, FurnitureRef = 0 });
			NetworkHelper.SendPartitionReplace(arrInsertPartition);
		}

		GameObject.DestroyImmediate(targetObj);
		placementCubeGrid.gameObject.SetActive(false);
		HideMoveSupport();
	}

	// 방향 바꾸기
	public void UpdateDir()
	{
		// Does nothing before a target has been selected.
		if (posData == null)
			return;
		
		Direction newDir = Direction.Undefined;

		// Toggles between South and East, with Undefined treated as South. West or North leave
		// newDir Undefined.
		switch(posData.Direction)
		{
			case Direction.Undefined:
			case Direction.South:
				newDir = Direction.East;
				break;
			case Direction.East:
				newDir = Direction.South;
				break;
		}

		// The old logic position plus the rotated pivot offset gives the new grid position, which
		// UpdatePos then re-checks.
		Vector2 oldLogicPos = posData.GetLogicPos();
		posData.SetDirection(newDir);
		Vector2 newLogicPos = oldLogicPos + posData.GetRotatedPivotOffset();
		posData.SetGridPos(new GridPos(newLogicPos));
		UpdatePos(posData.GridPos);
		ShowMoveIndoor(targetInstance.idType == IdentifierType.Partition, false,
			isPlaceable, false, true,
			targetInstance.idType == IdentifierType.Linoleum,
			targetInstance.idType == IdentifierType.WallPaper,
			targetInstance.idType == IdentifierType.Partition);
	}

	// 인벤 옆에 보관함에 배치된 프롭의 저장은 정책적으로 없기 때문에 타겟 아이템에 직접 입력함.
	public void RetrievalAllProp()
	{
		// Asks for confirmation, showing the localised message followed by the extended name of
		// the furniture entry for targetRefId.
		MessageWidget messageWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Message Widget") as MessageWidget;
		messageWidget.SetCallback(
			(MessageWidget widget) =>
			{
				widget.ShowBackscreen();
				widget.SetMessageViewOnUpdateView(StringUtil.GetUIString("RemoveProp_Artifact_Msg")
												+ BlueprintStorage.Instance.Tables.Furniture[targetRefId].L10N().ExtName
												);

				widget.SetButtonTypeOnUpdateView(MessageWidget.ButtonType.YesNo);
			},
			(MessageWidget.Result result) =>
			{
				// Yes removes by reference rather than by slot and tears down the preview. No only
				// shows the move widget again.
				if (result == MessageWidget.Result.Yes)
				{
					if (targetInstance.idType == IdentifierType.Partition)
					{
						NetworkHelper.SendPartitionRemoveByRef(targetRefId);		// 타겟 아이템에 직접 입력
					}
					else if (targetInstance.idType == IdentifierType.Linoleum)
					{
						NetworkHelper.SendLinoleumRemoveByRef(targetRefId);			// 타겟 아이템에 직접 입력
					}
					else if (targetInstance.idType == IdentifierType.WallPaper)
					{
						NetworkHelper.SendWallPaperRemoveByRef(targetRefId);		// 타겟 아이템에 직접 입력
					}

					GameObject.DestroyImmediate(targetObj);
					placementCubeGrid.gameObject.SetActive(false);
					HideMoveSupport();
				}
				else
				{
					ShowMoveIndoor(targetInstance.idType == IdentifierType.Partition, false,
						isPlaceable, false, true,
						targetInstance.idType == IdentifierType.Linoleum,
						targetInstance.idType == IdentifierType.WallPaper,
						targetInstance.idType == IdentifierType.Partition);
				}
			});
	}
}
