/*
 * Interior furniture placement state. On entry it spawns the placement grid, the cube grid and the
 * region effect, and it picks the target at once unless it was entered in place-button mode.
 * SelectPlaceTarget copies the target's position into posData, removes the placement grid data of
 * the target and of the items stacked on it, and sums their heights. Touch drags then edit
 * posData, and UpdatePos snaps and validates it. The target and its stacked items follow at
 * heights that are built up from checkHeight. SetPlaceProp commits a valid spot to the network and
 * to each controller; otherwise ResetPlaceProp restores the origin values.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix.Blueprint;

/// <summary>
/// 인테리어 배치 상태
/// </summary>
public class UIStatePlaceIndoorSelect : UIStatePlaceBase
{
	/// <summary>
	/// False when the touch began on an excluded transform (the target, its stack or a grid), so
	/// moves drag the target. True means moves pan the camera.
	/// </summary>
	private bool dragWorld;
	/// <summary>
	/// Set at touch begin and cleared once a move passes 25. OnTouchEnd uses it to detect a tap on
	/// empty ground.
	/// </summary>
	private bool noHitObject;
	/// <summary>
	/// The object selected at touch begin. A release selects furniture only when the release ray
	/// hits this same object.
	/// </summary>
	private GameObject touchBeginObj;
	
	// 연출 이펙트
	private GameObject regionGridObj;
	
	// 배치 즉시연출
	private PlacementGrid placementGrid;
	private PlacementCubeGrid placementCubeGrid;
	
	/// <summary>
	/// Controller being placed. It is null before a target is picked and after OkPlace, CancelPlace
	/// or RetrievalProp in place-button mode.
	/// </summary>
	private FurnitureController targetCtrl;
	/// <summary>
	/// Working copy of the target's position, edited by drags and rotation and copied onto the
	/// controllers. The controller's origin data is kept apart so that a cancel can restore it.
	/// </summary>
	private PosLogicData posData;
	/// <summary>
	/// Items stacked on the target, taken from FindLoadedCtrls. They move with it, and each one
	/// sits on top of the previous one by adding ObjHeight.
	/// </summary>
	private List<FurnitureController> loadableCtrls = new List<FurnitureController>();
	private bool isPlaceable; // 배치 가능여부
	private bool isWallType; // 벽걸이 여부
	private FurnitureFillterType filterType;
	private bool isCarpetType;
	/// <summary>
	/// Written by reference by the GridSystem check in UpdatePos. It is the base height for the
	/// target, and the stack heights start from it.
	/// </summary>
	private float checkHeight; // 계산 결과 높이
	private float hangingHeight; // 사용자의 입력 높이
	private float loadedTotalHeight; // 창틀을 포함한 전체 사이즈의 높이
	
	/// <summary>
	/// A null identity leaves targetInstance as the base class sets it. In place-button mode the
	/// target is picked by tapping, and an exit button is shown.
	/// </summary>
	public UIStatePlaceIndoorSelect(Identity targetIdentity, bool placeButton) : base(UIState.PlaceIndoorSelect)
	{
		if(targetIdentity != null)
		{
			targetInstance = targetIdentity.instanceID;
		}
			
		placeButtonMode = placeButton;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		// 아바타 띄워놓은 것 치우기
		ManagerBase<AvatarManager>.Instance.ReleaseAllProps(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
		
		// 창 조정
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
		
		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		
		// 헬퍼 띄우기
		if(placeButtonMode)
		{
			ManagerBase<WidgetManager>.Instance.ShowWidget("Exit Place Button");
		}
			
		FurnitureModeButton widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Furniture Mode Button") as FurnitureModeButton;
		widget.SetEtcMode(false);
		
		// 타겟 설정
		ManagerBase<InputManager>.Instance.SetParams(GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask());
		
		// Grid 생성
		GameObject gridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid", null);
		placementGrid = gridObj.GetComponent<PlacementGrid>();
		// Both grids start hidden. SelectPlaceTarget and UpdatePos turn them on for the current
		// target.
		placementGrid.gameObject.SetActive(false);
		
		GameObject gridCubeObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementCubeGrid", null);
		placementCubeGrid = gridCubeObj.GetComponent<PlacementCubeGrid>();
		placementCubeGrid.gameObject.SetActive(false);
		
		// Region 연출
		ManagerBase<GridSystem>.Instance.OpenOccupantTexture();
		// The occupant texture opened above is refreshed every frame in Update and closed in
		// Leave, together with the destruction of this effect.
		regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_IndoorRegionGrid", null);
		
		// 바로 진입했으면, 타겟을 바로 선택한다
		if(!placeButtonMode)
		{
			// In direct mode, targetInstance must already hold the target from the constructor.
			SelectPlaceTarget();
		}
	}
	
	public override void Leave()
	{
		// Hiding the exit button is harmless in direct mode, where it was never shown.
		ManagerBase<WidgetManager>.Instance.HideWidget("Exit Place Button");
		ManagerBase<WidgetManager>.Instance.HideWidget("Furniture Mode Button");
		
		// Region 연출
		ManagerBase<GridSystem>.Instance.CloseOccupantTexture();
		
		// 배치 즉시연출 삭제
		Object.Destroy(placementGrid.gameObject);
		Object.Destroy(placementCubeGrid.gameObject);
		Object.Destroy(regionGridObj);
		
		base.Leave();
	}
	
	public override void Update()
	{
		ManagerBase<GridSystem>.Instance.UpdateOccupantTexture();
	}
	
	// 터치 시작하면 드래그 처리를 위한 준비
	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		// hit를 체크하지 않은 상황에서 SelectTarget으로 잡은 오브젝트 체크한다
		hitObject = ManagerBase<InputManager>.Instance.GetSelectedObject();
				
		// 예외 대상
		if(hitObject != null && touchExcludes.Contains(hitObject.transform))
		{
			// A touch that starts on the target, its stack or a grid drags the target. The camera
			// is stopped so that it doesn't move while the target does.
			lastTargetDragPos = screenPos;
			dragWorld = false;
			GameManager.Scene.CameraController.StopCamera();
			
			return InputResult.Override;
		}
		
		// For any other touch, remember the object and treat moves as camera panning until the
		// release decides between a tap and a drag.
		touchBeginObj = hitObject;
		dragWorld = true;
		noHitObject = true;
		
		GameManager.Scene.CameraController.StopCamera();
		
		return InputResult.Override;
	}
	
	public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
	{
		// 멈출때 처리를 다시 하면 네트웍 호출을 2번하게 된다
		if(ManagerBase<InputManager>.Instance.TouchDragDistance < 25)
		{
			// Short moves are ignored, so a tap leaves noHitObject set for OnTouchEnd.
			return InputResult.Override;
		}
		
		noHitObject = false;
		
		if(dragWorld)
		{
			PlayerCamera cam = Camera.main.GetComponent<PlayerCamera>();
			cam.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);
			
			return InputResult.Override;
		}
		
		lastTargetDragPos = screenPos;
		
		// RaycastAll returns hits in no set order. The loop below keeps the nearest hit that isn't
		// an excluded transform or a child of one. If every hit is excluded, hitPos stays at the
		// world origin.
		RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100f, LayerDef.maskForPlaceHang);
		if(hits == null || hits.Length == 0)
			return InputResult.Override;
		
		float distance = float.PositiveInfinity;
		Vector3 hitPos = Vector3.zero;
		
		foreach(var hit in hits)
		{
			if(hit.transform != null && touchExcludes.Find((Transform t) => { return hit.transform == t || hit.transform.IsChildOf(t); }) != null)
				continue;
			
			if(hit.distance < distance)
			{
				distance = hit.distance;
				hitPos = hit.point;
			}
		}
		
		GridPos gridPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, hitPos);
		
		if(isWallType)
		{
			// Wall items are first snapped to the nearest wall edge by UpdatePos. Then the hit,
			// less the unrotated PivotOffset (X from x, Y from z), becomes a logic position. Each
			// axis is capped in size by the snapped position. For example, a hit x of -4.2 with a
			// snapped x of -3.0 gives -3.0, while -2.5 stays -2.5.
			posData.SetGridPos(gridPos);
			UpdatePos(posData.GridPos);
			
			hitPos.x -= posData.PivotOffset.X;
			hitPos.z -= posData.PivotOffset.Y;
			
			Vector2 tempVec2 = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, hitPos);
			Vector2 originPos = posData.GetLogicPos();
			tempVec2.x = Mathf.Abs(tempVec2.x) > Mathf.Abs(originPos.x) ? originPos.x : tempVec2.x;
			tempVec2.y = Mathf.Abs(tempVec2.y) > Mathf.Abs(originPos.y) ? originPos.y : tempVec2.y;
			
			targetCtrl.GetPosData().SetPlacePos(tempVec2);
			targetCtrl.GetPosData().SetGridPos(posData.GridPos);
			targetCtrl.GetPosData().SetDirection(posData.Direction);
			targetCtrl.UpdatePlacePhysics(true, checkHeight);
		}
		else
		{
			// For floor items, the grid cell is set first. The free logic position comes from the
			// hit less the rotated pivot offset. UpdatePos then validates the cell and may change
			// checkHeight.
			posData.SetGridPos(gridPos);
			
			Vector2 pivotOffset = posData.GetRotatedPivotOffset();
			hitPos.x -= pivotOffset.x;
			hitPos.z -= pivotOffset.y;
			
			Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, hitPos);
			posData.SetPlacePos(logicPos);
			
			UpdatePos(posData.GridPos);
			
			targetCtrl.GetPosData().SetPlacePos(posData.PlacePos);
			targetCtrl.GetPosData().SetGridPos(posData.GridPos);
			targetCtrl.GetPosData().SetDirection(posData.Direction);
			targetCtrl.UpdatePlacePhysics(true, checkHeight);
			
			// Each stacked item starts at the top of the one below it. For example, checkHeight
			// 0.4 and a target height of 0.8 put the first item at 1.2; if that item is 0.3 tall,
			// the next one sits at 1.5.
			float uHeight = checkHeight + targetCtrl.GetData().ObjHeight;
			for(int i=0; i<loadableCtrls.Count; ++i)
			{
				loadableCtrls[i].GetPosData().SetPlacePos(posData.PlacePos);
				loadableCtrls[i].GetPosData().SetGridPos(posData.GridPos);
				loadableCtrls[i].UpdatePlacePhysics(true, uHeight);
				
				uHeight += loadableCtrls[i].GetData().ObjHeight;
			}
		}

		return InputResult.Override;
	}
	
	public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
	{
		// There are three outcomes. A tap on the same furniture selects it. A release after
		// dragging the target snaps it to the grid. A tap on empty ground while a target exists
		// moves the target there.
		GameObject hitObject = ManagerBase<InputManager>.Instance.GetRaycastHitObject(ray);

		if(hitObject != null && touchBeginObj == hitObject)
		{
			Identity identity = hitObject.GetComponent<Identity>();
			
			if(identity != null && identity.instanceID.idType == IdentifierType.Furniture)
			{
				// Picking another piece first commits the current one. SetPlaceProp resets it
				// instead when its spot isn't placeable.
				if(targetObj != null && targetObj != hitObject)
				{
					SetPlaceProp();
				}
				
				targetInstance = identity.instanceID;
				SelectPlaceTarget();
				
				if(targetCtrl != null)
				{
					ShowMoveIndoor(!isWallType, isWallType, isPlaceable, loadableCtrls.Count != 0, true, false, false, false);
				}
			}
		}
		else if(!dragWorld)
		{
			// The drag of the target ended, so the free place position is replaced by the grid
			// cell's position. The target and its stack snap to the cell.
			targetCtrl.GetPosData().SetGridPos(posData.GridPos);
			targetCtrl.GetPosData().SetDirection(posData.Direction);
			targetCtrl.GetPosData().SetGridPosToPlacePos();
			targetCtrl.UpdatePlacePhysics(false, checkHeight);
			
			UpdatePos(posData.GridPos);
			ShowMoveIndoor(!isWallType, isWallType, isPlaceable, loadableCtrls.Count != 0, true, false, false, false);
			
			float uHeight = checkHeight + targetCtrl.GetData().ObjHeight;
			for(int i=0; i<loadableCtrls.Count; ++i)
			{
				loadableCtrls[i].GetPosData().SetGridPos(posData.GridPos);
				loadableCtrls[i].GetPosData().SetGridPosToPlacePos();
				loadableCtrls[i].UpdatePlacePhysics(false, uHeight);
				
				uHeight += loadableCtrls[i].GetData().ObjHeight;
			}
		}
		else if(noHitObject && hitObject == null && targetCtrl != null)
		{
			// Only ground layers are tested here, unlike the hangable mask used while dragging.
			RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100f, LayerDef.maskForGround);
			if(hits != null && hits.Length > 0)
			{
				// 터치 타겟 재설정
				if(touchExcludes.Contains(null))
					touchExcludes.Remove(null);
				
				float distance = float.PositiveInfinity;
				Vector3 hitPos = Vector3.zero;
				
				foreach(var hit in hits)
				{
					if(hit.transform != null && touchExcludes.Find((Transform t) => { return hit.transform == t || hit.transform.IsChildOf(t); }) != null)
						continue;
					
					if(hit.distance < distance)
					{
						distance = hit.distance;
						hitPos = hit.point;
					}
				}
				
				GridPos gridPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, hitPos);
				
				posData.SetGridPos(gridPos);
				
				Vector2 pivotOffset = posData.GetRotatedPivotOffset();
				hitPos.x -= pivotOffset.x;
				hitPos.z -= pivotOffset.y;
				
				Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, hitPos);
				posData.SetPlacePos(logicPos);
				
				UpdatePos(posData.GridPos);
				
				targetCtrl.GetPosData().SetPlacePos(logicPos);
				targetCtrl.GetPosData().SetGridPos(posData.GridPos);
				targetCtrl.GetPosData().SetDirection(posData.Direction);
				targetCtrl.UpdatePhysics(true); // 판이 크기가 다를수 있으므로 배치버전을 사용하지 않는다
				
				float uHeight = checkHeight + targetCtrl.GetData().ObjHeight;
				for(int i=0; i<loadableCtrls.Count; ++i)
				{
					loadableCtrls[i].GetPosData().SetGridPos(posData.GridPos);
					loadableCtrls[i].GetPosData().SetGridPosToPlacePos();
					loadableCtrls[i].UpdatePlacePhysics(false, uHeight);
					
					uHeight += loadableCtrls[i].GetData().ObjHeight;
				}
			}
		}
			
		// The last target drag position is reset to the screen centre. Shifting right by 1 halves
		// each size, so 1920x1080 gives (960, 540).
		lastTargetDragPos = new Vector3(Screen.width>>1, Screen.height>>1, 0);
			
		touchBeginObj = null;
		dragWorld = false;
		noHitObject = false;
	
		return InputResult.Override;
	}
	
	// Place target은 손떼면 바로 배치된 상태가 되도록 한다
	private void SelectPlaceTarget()
	{
		// Makes the controller at targetInstance the placement target. It excludes the target, the
		// grids and the stack from touch hits, and it copies the target's position into a fresh
		// posData.
		ManagerBase<UIManager>.Instance.DeselectObject();
		
		// 배치 대상 설정
		var ctrl = ManagerBase<FurnitureManager>.Instance.FindController(targetInstance);
		// FindController's result is dereferenced at once, so targetInstance must name an existing
		// controller.
		targetCtrl = ctrl;
		targetObj = ctrl.GetGameObject();
		
		// 터치 예외처리
		touchExcludes.Clear();
		// The exclude list is rebuilt for every new target, so old targets become touchable again.
		if(targetObj != null) 
			touchExcludes.Add(targetObj.transform);
		if(placementGrid != null)
		{
			placementGrid.gameObject.SetActive(true);
			touchExcludes.Add(placementGrid.transform);
		}
		if(placementCubeGrid != null)
		{
			placementCubeGrid.gameObject.SetActive(true);
			touchExcludes.Add(placementCubeGrid.transform);
		}
		
		// 배치그리드 데이터 삭제 (자신, 창틀)
		targetCtrl.RemoveIndoorPlaceGrid();
		// loadedTotalHeight starts at the target's height and adds the height of each stacked
		// item, so the placement checks cover the whole stack.
		loadedTotalHeight = targetCtrl.GetData().ObjHeight;
		checkHeight = 0f;
		
		// 중첩된 worked item
		loadableCtrls.Clear();
		// The list is replaced by the controller's result, so the Clear above only empties the
		// previous list object.
		loadableCtrls = targetCtrl.FindLoadedCtrls();
		for(int i=0; i<loadableCtrls.Count; ++i)
		{
			// 터치 예외처리
			touchExcludes.Add(loadableCtrls[i].GetGameObject().transform);
			
			loadedTotalHeight += loadableCtrls[i].GetData().ObjHeight;
			loadableCtrls[i].RemoveIndoorPlaceGrid();
		}
		
		// A new PosLogicData is created, so edits during the drag don't touch the controller's own
		// data until they are copied back.
		posData = new PosLogicData();
		posData.SetIsOutdoor(targetCtrl.GetPosData().IsOutdoor);
		posData.SetGridPos(targetCtrl.GetPosData().GridPos);
		posData.SetDirection(targetCtrl.GetPosData().Direction);
		posData.SetPlacePos(targetCtrl.GetPosData().GetLogicPos());
		posData.SetSizeOffset(targetCtrl.GetPosData().AreaSize, targetCtrl.GetPosData().PivotOffset);
		
		filterType = targetCtrl.GetData().FurnitureRef.Fillter;
		// A Placement value of 0 marks carpet items, which UpdatePos checks with the carpet test
		// and no height.
		isCarpetType = targetCtrl.GetData().FurnitureRef.Placement == 0;
		isWallType = (filterType == FurnitureFillterType.WallFurniture) || (filterType == FurnitureFillterType.Window);
		// Only wall and window items keep a hanging height. It starts at the stored PlaceHeight
		// and is changed by MoveUp and MoveDown.
		hangingHeight = isWallType ? targetCtrl.GetData().PlaceHeight : 0f;
		
		// Validation runs before the copy, so a wall item is already snapped to its edge when its
		// controller is updated.
		UpdatePos(posData.GridPos);
		
		targetCtrl.GetPosData().SetGridPos(posData.GridPos);
		targetCtrl.GetPosData().SetDirection(posData.Direction);
		targetCtrl.GetPosData().SetPlacePos(posData.PlacePos);
		targetCtrl.UpdatePlacePhysics(true, checkHeight);

		for(int i=0; i<loadableCtrls.Count; ++i)
		{
			loadableCtrls[i].GetPosData().SetGridPos(posData.GridPos);
			loadableCtrls[i].GetPosData().SetPlacePos(posData.PlacePos);
			// Here the stacked items use their own PlaceHeight, not the cumulative stack height
			// used after drags and rotation.
			loadableCtrls[i].UpdatePlacePhysics(true, loadableCtrls[i].GetData().PlaceHeight);
		}
		
		// 프랍 뒤의 벽을 잘라낸다
		targetCtrl.SetOverlayRenderMode(true);
		
		// 타겟 설정
		ManagerBase<InputManager>.Instance.SetParams(targetObj, GetMaxTouchDistance(), GetTouchLayerMask());
	}
	
	/// <summary>
	/// Recomputes posData's grid rect and isPlaceable for the current kind of item, then draws both
	/// grids. Wall items are moved to the nearest indoor edge and take that edge's direction. The
	/// non-carpet checks write checkHeight by reference; the carpet check leaves it at its last
	/// value.
	/// </summary>
	private void UpdatePos(GridPos gridPos)
	{
		posData.SetGridPos(gridPos);
		GridRect gridRect = new GridRect();
		
		if(isWallType)
		{	
			QuavaRix.Blueprint.Direction wallDir = QuavaRix.Blueprint.Direction.Undefined;
			GridIndoorPlace place = ManagerBase<GridSystem>.Instance.GetIndoorClosestEdge(posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, ref wallDir);
			
			posData.SetGridPos(new GridPos(place.GridX, place.GridY));
			posData.SetDirection(wallDir);
			
			// The rect is built from the snapped cell and the wall direction, so it lies along the
			// wall.
			gridRect = MathFunctions.GetGridRectBySize(place.GridX, place.GridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());
			isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceableIndoorHangable(gridRect, loadedTotalHeight, hangingHeight, ref checkHeight);
		}
		else
		{		
			gridRect = MathFunctions.GetGridRectBySize(posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());

			if(isCarpetType)
			{
				isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceableIndoorCarpet(gridRect);
			}
			else
			{
				isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceableIndoor(gridRect, loadedTotalHeight, ref checkHeight);
			}
		}
		
		// The cube grid shows the whole stack height from checkHeight upward. The flat grid stays
		// at height 0.
		placementGrid.gameObject.SetActive(true);
		placementCubeGrid.gameObject.SetActive(true);
		
		placementGrid.SetArea(gridRect, 0f, isPlaceable, true);
		placementCubeGrid.SetArea(gridRect, loadedTotalHeight, checkHeight, isPlaceable, true);
	}
	
	/// <summary>
	/// When the spot is placeable, it sends the target's move and then each stacked item's move,
	/// and it stores the new position as their origin. It clears the touch excludes and starts the
	/// effect before the early returns for a zero instance id, missing interior data or no
	/// controller, so those cases send nothing.
	/// </summary>
	private void SetPlaceProp()
	{
		if(isPlaceable)
		{
			// 타겟 터치 타겟 제외
			touchExcludes.Clear();
			
			GameManager.SceneMain.StartCoroutine(PlaceFx(posData.AreaSize.Width, new Vector3()));
			
			// The server position takes X and Y from the snapped grid and Z from checkHeight
			// converted by ToHeightShort.
			QuavaRix.GrPos3 grPos = new QuavaRix.GrPos3 { X = posData.GetGrPosbyGrid().X, Y = posData.GetGrPosbyGrid().Y, Z = checkHeight.ToHeightShort() };

			// 끝나면 네트워크에 위치 전송
			if(targetInstance.id == 0)
				return;
			
			HouseInteriorData data = ManagerBase<DataManager>.Instance.GetMyHouse().InteriorData;
			if(data == null)
				return;
			
			if(targetCtrl == null)
				return;
			
			NetworkHelper.SendDecoItemMove(targetInstance.id, grPos, posData.Direction, targetCtrl);
			
			targetCtrl.GetData().SetPos(grPos, posData.Direction);
			targetCtrl.Relocate(posData.GridPos);
			targetCtrl.UpdatePlacePhysics(false, checkHeight);
			targetCtrl.GetPosData().SetOriginData(posData.GridPos, posData.Direction);
			targetCtrl.GetPosData().SetOriginHeight(checkHeight);
			
			// Each stacked item reuses the target's X and Y, with Z set to its cumulative stack
			// height.
			QuavaRix.GrPos3 tempPos = grPos;
			float uHeight = checkHeight + targetCtrl.GetData().ObjHeight;
			for(int i=0; i<loadableCtrls.Count; ++i)
			{
				tempPos.Z = uHeight.ToHeightShort();
				NetworkHelper.SendDecoItemMove(loadableCtrls[i].ID.id, tempPos, loadableCtrls[i].GetPosData().Direction, loadableCtrls[i]);
				
				loadableCtrls[i].GetData().SetPos(tempPos, loadableCtrls[i].GetPosData().Direction);
				loadableCtrls[i].Relocate(posData.GridPos);
				loadableCtrls[i].UpdatePlacePhysics(false, uHeight);
				loadableCtrls[i].GetPosData().SetOriginData(posData.GridPos, loadableCtrls[i].GetPosData().Direction);
				loadableCtrls[i].GetPosData().SetOriginHeight(uHeight);
				
				uHeight += loadableCtrls[i].GetData().ObjHeight;
			}
			
			// Once committed, the grids are hidden and the touch target is released, leaving no
			// target selected until another tap.
			HideMoveSupport();
			// 배치 그리드를 제거
			placementGrid.gameObject.SetActive(false);
			placementCubeGrid.gameObject.SetActive(false);
			
			// 프랍 뒤의 벽 랜더링을 활성화
			targetCtrl.SetOverlayRenderMode(false);
			
			// 타겟 설정
			ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
		}
		else
		{
			ResetPlaceProp();
		}
	}
	
	// 취소 버튼
	private void ResetPlaceProp()
	{
		if(targetCtrl != null)
		{
			// 원래대로 데이터 복구
			targetCtrl.GetPosData().SetGridPos(targetCtrl.GetPosData().OriginPos);
			targetCtrl.GetPosData().SetDirection(targetCtrl.GetPosData().OriginDir);
			targetCtrl.UpdatePlacePhysics(false, targetCtrl.GetPosData().OriginHeight);
			targetCtrl.SetIndoorPlaceGrid();
			
			posData.SetGridPos(targetCtrl.GetPosData().OriginPos);
			posData.SetDirection(targetCtrl.GetPosData().OriginDir);
			posData.SetPlacePos(targetCtrl.GetPosData().GetLogicPos());
			
			for(int i=0; i<loadableCtrls.Count; ++i)
			{
				loadableCtrls[i].GetPosData().SetGridPos(loadableCtrls[i].GetPosData().OriginPos);
				loadableCtrls[i].GetPosData().SetDirection(loadableCtrls[i].GetPosData().OriginDir);
				loadableCtrls[i].UpdatePlacePhysics(false, loadableCtrls[i].GetPosData().OriginHeight);
				loadableCtrls[i].SetIndoorPlaceGrid();
			}
			
			HideMoveSupport();
			
			// 배치 그리드를 제거
			placementGrid.gameObject.SetActive(false);
			placementCubeGrid.gameObject.SetActive(false);
			
			// 프랍 뒤의 벽 랜더링을 활성화
			targetCtrl.SetOverlayRenderMode(false);
			
			// 타겟 설정
			ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
		}
	}
	
	/// <summary>
	/// In direct mode the state returns to basic. In place-button mode the state stays, and
	/// targetCtrl is cleared so that the next tap picks a new piece.
	/// </summary>
	public void OkPlace()
	{
		SetPlaceProp();
		
		if(!placeButtonMode)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
		else
		{
			targetCtrl = null;
			noHitObject = false;
		}
	}
	
	/// <summary>
	/// Mirrors OkPlace, but restores the origin instead of committing.
	/// </summary>
	public void CancelPlace()
	{
		ResetPlaceProp();

		if(!placeButtonMode)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
		else
		{
			targetCtrl = null;
			noHitObject = false;
		}
	}
	
	public override void ExitMode()
	{
		// Leaving through exit mode always cancels, so an uncommitted move is never kept.
		CancelPlace();
		base.ExitMode();
	}
	
	public void RetrievalProp()
	{
		// Without a target instance id there is nothing to remove, and the state is left
		// unchanged.
		if(targetInstance.id == 0)
			return;
		
		HandleRetreivalProp();
		
		if(!placeButtonMode)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
		else
		{
			targetCtrl = null;
			noHitObject = false;
		}
	}
	
	// 배치해제
	private void HandleRetreivalProp()
	{
		if(targetCtrl != null)
		{
			targetCtrl.SetOverlayRenderMode(false);
			ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
		}
		
		// The interior point is read before the request, so the response callback shows the
		// tooltip with the value from before the removal.
		int beforePoint = ManagerBase<DataManager>.Instance.GetMyHouse().InteriorPoint;
		NetworkHelper.SendDecoItemRemove(targetInstance.id, () => 
		{ 
			var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip House") as TooltipHouse;
			widget.UpdateView(beforePoint);		
		});
		
		
		// The controller is destroyed and the id zeroed right away, without waiting for the
		// network callback.
		ManagerBase<FurnitureManager>.Instance.DestroyController(targetInstance);
		targetInstance.id = 0L;
		
		placementGrid.gameObject.SetActive(false);
		placementCubeGrid.gameObject.SetActive(false);
		
		HideMoveSupport();
	}
	
	/// <summary>
	/// Turns the target a quarter turn: South or Undefined to West, West to North, North to East
	/// and East to South. The grid cell is rebuilt from the logic position plus the new rotated
	/// pivot offset, so the item turns about its logic position. UpdatePos then checks it again.
	/// </summary>
	public void UpdateDir()
	{
		if(posData == null)
			return;
		
		QuavaRix.Blueprint.Direction tempDir = QuavaRix.Blueprint.Direction.Undefined;
		switch(posData.Direction)
		{
		case QuavaRix.Blueprint.Direction.Undefined:
		case QuavaRix.Blueprint.Direction.South:
			tempDir = QuavaRix.Blueprint.Direction.West;
			break;
		case QuavaRix.Blueprint.Direction.West:
			tempDir = QuavaRix.Blueprint.Direction.North;
			break;
		case QuavaRix.Blueprint.Direction.North:
			tempDir = QuavaRix.Blueprint.Direction.East;
			break;
		case QuavaRix.Blueprint.Direction.East:
			tempDir = QuavaRix.Blueprint.Direction.South;
			break;
		}
		
		Vector2 uVec2 = posData.GetLogicPos();
		posData.SetDirection(tempDir);
		Vector2 gridVec = uVec2 + posData.GetRotatedPivotOffset();
		posData.SetGridPos(new GridPos(gridVec));
		
		UpdatePos(posData.GridPos);

		targetCtrl.GetPosData().SetGridPos(posData.GridPos);
		targetCtrl.GetPosData().SetDirection(posData.Direction);
		targetCtrl.UpdatePlacePhysics(false, checkHeight);
		
		float uHeight = checkHeight + targetCtrl.GetData().ObjHeight;
		for(int i=0; i<loadableCtrls.Count; ++i)
		{
			UpdateDirUnit(loadableCtrls[i], uHeight);
			uHeight += loadableCtrls[i].GetData().ObjHeight;
		}
		
		ShowMoveIndoor(!isWallType, isWallType, isPlaceable, loadableCtrls.Count != 0, true, false, false, false);
	}
	
	/// <summary>
	/// Applies the same quarter turn to one stacked item, using its own direction and logic
	/// position, and places it at calcHeight. No placeability check is run for it.
	/// </summary>
	private void UpdateDirUnit(FurnitureController loadedCtrl, float calcHeight)
	{		
		PosLogicData uPosData = loadedCtrl.GetPosData();
		QuavaRix.Blueprint.Direction tempDir = QuavaRix.Blueprint.Direction.Undefined;
		
		switch(uPosData.Direction)
		{
		case QuavaRix.Blueprint.Direction.Undefined:
		case QuavaRix.Blueprint.Direction.South:
			tempDir = QuavaRix.Blueprint.Direction.West;
			break;
		case QuavaRix.Blueprint.Direction.West:
			tempDir = QuavaRix.Blueprint.Direction.North;
			break;
		case QuavaRix.Blueprint.Direction.North:
			tempDir = QuavaRix.Blueprint.Direction.East;
			break;
		case QuavaRix.Blueprint.Direction.East:
			tempDir = QuavaRix.Blueprint.Direction.South;
			break;
		}
		
		Vector2 uVec2 = uPosData.GetLogicPos();
		uPosData.SetDirection(tempDir);
		Vector2 gridVec = uVec2 + uPosData.GetRotatedPivotOffset();
		uPosData.SetGridPos(new GridPos(gridVec));
		
		loadedCtrl.GetPosData().SetGridPos(uPosData.GridPos);
		loadedCtrl.GetPosData().SetDirection(uPosData.Direction);
		loadedCtrl.UpdatePlacePhysics(false, calcHeight);
	}
	
	public void MoveUp()
	{
		// Raises the item in steps of 0.5, capped so that its top is at most 3. For example, with
		// ObjHeight 0.8, a hanging height of 2.0 becomes 2.5; 2.5 + 0.8 = 3.3 is over 3, so it
		// becomes 2.2.
		hangingHeight += 0.5f;
		
		// 3미터 High 제한
		if(hangingHeight + targetCtrl.GetData().ObjHeight > 3f)
		{
			hangingHeight = 3f - targetCtrl.GetData().ObjHeight;
		}
		
		UpdatePos(posData.GridPos);
		posData.SetGridPosToPlacePos();
		targetCtrl.UpdatePlacePhysics(true, hangingHeight);
	}
	
	public void MoveDown()
	{
		// Lowers the item in steps of 0.5 with a floor of 0. After the physics update,
		// hangingHeight is raised to at least the checkHeight that UpdatePos just computed.
		hangingHeight -= 0.5f;
		
		// 창문, 액자 등 하단 제한
		if(hangingHeight < 0f)
		{
			hangingHeight = 0f;
		}
		
		UpdatePos(posData.GridPos);
		posData.SetGridPosToPlacePos();
		targetCtrl.UpdatePlacePhysics(true, hangingHeight);
		
		// 바닥 제한
		hangingHeight = Mathf.Max(hangingHeight, checkHeight);
	}
}
