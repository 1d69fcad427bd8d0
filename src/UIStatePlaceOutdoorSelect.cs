/*
 * Runs the outdoor mode for moving or removing placed grid objects such as factories, ranches,
 * farms, decorations, floor tiles and buildings. Enter spawns a placement grid and two region
 * grids, and Leave destroys them. Between those calls, touch input either pans the camera or drags
 * the selected target, and each drag step snaps the target to the grid. SelectPlaceTarget resolves
 * the target's controller and copies its position into posData, the working copy that every move
 * step edits before pushing it back to the controller. OkPlace commits through SetPlaceProp, which
 * sends a move message, and CancelPlace restores the stored origin through ResetPlaceProp.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStatePlaceOutdoorSelect : UIStatePlaceBase
{
	/// <summary>
	/// True when the current touch began away from the target and its placement grid, so dragging
	/// pans the camera instead of moving the target.
	/// </summary>
	bool dragWorld;
	/// <summary>
	/// Set when a touch begins away from the target and cleared once the drag passes the 25
	/// threshold; if it is still set at release with nothing hit, the target moves to the tapped
	/// ground point.
	/// </summary>
	bool noHitObject;
	/// <summary>
	/// Object under the finger at touch begin; OnTouchEnd selects it only if the same object is hit
	/// at release, and a long camera drag clears it.
	/// </summary>
	GameObject touchBeginObj;
	
	/// <summary>
	/// Child box collider named "TouchBox" on the target, sized to its footprint on the
	/// overlay_touchable layer; SetPlaceProp and ResetPlaceProp destroy it.
	/// </summary>
	GameObject selectedCollider;

	// placement
	RegionGrid regionGrid;
	/// <summary>
	/// Second region grid, raised to y=2 and given the Estate2 attribute.
	/// </summary>
	RegionGrid regionGrid2;
	/// <summary>
	/// Draws the target's footprint and whether it can be placed; it stays inactive until UpdatePos
	/// runs.
	/// </summary>
	PlacementGrid placementGrid;
	OutdoorGridObjectController targetCtrl;

	/// <summary>
	/// Working position of the target; each move step changes this first and then copies grid
	/// position, direction and place position into the controller's own pos data.
	/// </summary>
	PosLogicData posData;

	/// <summary>
	/// Result of the last UpdatePos; SetPlaceProp sends a move only while this is true and
	/// otherwise resets to the origin.
	/// </summary>
	bool isPlaceable;
	bool isRotatable;
	/// <summary>
	/// Set only inside SelectProp for floor tile controllers and cleared at the start of
	/// SelectPlaceTarget; either flag also turns off rotation.
	/// </summary>
	bool isFloorTile;
	bool isFenceTile;

	/// <summary>
	/// A null identity leaves targetInstance unchanged. With placeButton true no target is picked
	/// on Enter, an exit button is shown, and OkPlace and CancelPlace stay in this state.
	/// </summary>
	public UIStatePlaceOutdoorSelect(Identity targetIdentity, bool placeButton) : base(UIState.PlaceOutdoorSelect){

		if (targetIdentity != null) {
			targetInstance = targetIdentity.instanceID;
		}
		placeButtonMode = placeButton;
	}
	
	public override void Enter(){
		base.Enter();
		
		ManagerBase<AvatarManager>.Instance.ReleaseAllProps(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().CheckCameraStateAtTownScene(player);
		
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
		ManagerBase<UIManager>.Instance.HideSideWidgets(false);
		
		if (placeButtonMode) {
			ManagerBase<WidgetManager>.Instance.ShowWidget("Exit Place Button");
		}

		// Input starts with the base class touch target; SelectPlaceTarget later points it at the
		// selected object.
		ManagerBase<InputManager>.Instance.SetParams( GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask());
		
		// Spawned inactive so no footprint shows until a target exists.
		GameObject placeGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid");
		this.placementGrid = placeGridObj.GetComponent<PlacementGrid>( );
		this.placementGrid.gameObject.SetActive(false);

		GameObject regionGridObj;

		// Paired with CloseOccupantTexture in Leave.
		ManagerBase<GridSystem>.Instance.OpenOccupantTexture();
		
		regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
		this.regionGrid = regionGridObj.GetComponent<RegionGrid>();
		this.regionGrid.gridAttribute = GridAttributes.Estate;
		
		GameObject regionGridObj2 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
		// The same two-grid setup is repeated in OnMessage after a site opens.
		regionGridObj2.transform.position = new Vector3(0,2,0);
		this.regionGrid2 = regionGridObj2.GetComponent<RegionGrid>();
		this.regionGrid2.gridAttribute = GridAttributes.Estate2;
	
		// In button mode the target is chosen later, by tapping it in OnTouchEnd.
		if (!placeButtonMode) {
			SelectPlaceTarget();
		}
		
		// Paired with Resume in Leave.
		ManagerBase<PropFXManager>.Instance.Pause();
	}
	
	/// <summary>
	/// Leave neither sends a move nor restores the origin; ExitMode calls CancelPlace before the
	/// base exit.
	/// </summary>
	public override void Leave(){
		ManagerBase<WidgetManager>.Instance.HideWidget("Exit Place Button");
		
		if (targetCtrl != null) {
			targetCtrl.SetOverlayRenderMode(false);
		}

		ManagerBase<GridSystem>.Instance.CloseOccupantTexture();
		
		if (this.placementGrid != null){
			GameObject.Destroy( this.placementGrid.gameObject );
		}
		
		if (this.regionGrid != null) {
			GameObject.Destroy(this.regionGrid.gameObject);
		}
		
		if (this.regionGrid2 != null) {
			GameObject.Destroy(this.regionGrid2.gameObject);
		}
		
		ManagerBase<PropFXManager>.Instance.Resume();
		
		
		base.Leave();
	}
	
	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos){
		// The hitObject argument is replaced with the object the input manager reports as
		// selected.
		hitObject = ManagerBase<InputManager>.Instance.GetSelectedObject();
		
		// Touching the target or its placement grid (the touchExcludes list) starts a target drag;
		// any other touch pans the world.
		if (hitObject != null && touchExcludes.Contains(hitObject.transform)) {
			lastTargetDragPos = screenPos;
			this.dragWorld = false;
			
			if (isPlaceable && targetCtrl != null){
				// Frees the cells the target covers while it is dragged; SetPlaceProp or
				// ResetPlaceProp sets the occupant again.
				targetCtrl.UnsetGridOccupant();
			}
		}
		else {
			this.touchBeginObj = hitObject;
			
			dragWorld = true;
			noHitObject = true;
		}
		
		// Stops any camera motion so the touch starts from a still view.
		GameManager.Scene.CameraController.StopCamera();
		
		return InputResult.Override;
	}
	
	public override InputResult OnTouchMove(Ray ray, Vector3 screenPos){
	   
		// Movements under 25 are ignored, so a tap with slight jitter still counts as a tap and
		// noHitObject stays set.
		if (ManagerBase<InputManager>.Instance.TouchDragDistance < 25.0f){
			return InputResult.Override;
		}
		
		noHitObject = false;

		if (this.dragWorld){
			PlayerCamera cameraCtrl = Camera.main.GetComponent<PlayerCamera>();
			cameraCtrl.TouchMoveDelta( ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos );
			
			if (ManagerBase<InputManager>.Instance.TouchDragDistance  > 25.0f){
				touchBeginObj = null;
			}
			return InputResult.Override;
		}
		
		// Reaching this point means the touch began on an excluded object; with no target selected
		// there is nothing to move.
		if (targetCtrl == null){
			return InputResult.Override;
		}
		
		needUpdate = true;

  		lastTargetDragPos = screenPos;
		// Casts up to 100 units against ground layers only.
		RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100, LayerDef.maskForGround);
		if (hits == null || hits.Length == 0){
			return InputResult.Override;
		}
		
		// Only the first null entry is removed before the search below compares each hit with the
		// list.
		if (touchExcludes.Contains(null)) {
			touchExcludes.Remove(null);
		}

		// Despite its name, height holds hit distance; the loop keeps the nearest hit that is not
		// the target or the grid, and if every hit is excluded touchPoint stays at Vector3.zero.
		float height = float.PositiveInfinity;
		Vector3 touchPoint = Vector3.zero;
		foreach(RaycastHit hit in hits){
			if (hit.transform != null && touchExcludes.Find( t => 
			                                                  {
				return hit.transform == t || hit.transform.IsChildOf(t);
			}
			) != null) 
				continue;
			
			if (hit.distance < height){
				height = hit.distance;
				touchPoint = hit.point;
			}
		}

		// Snaps the ground point to a grid cell, with the previous grid position passed as input.
		GridPos gridPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, touchPoint);
		posData.SetGridPos(gridPos);

		// Moves the point from the touched spot back to the object's logic origin; for example, a
		// rotated pivot offset of (1, 0.5) turns a touch at x=10, z=6 into x=9, z=5.5 before
		// conversion.
		Vector2 pivotOffset = posData.GetRotatedPivotOffset();
		touchPoint.x -= pivotOffset.x;
		touchPoint.z -= pivotOffset.y;
		Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, touchPoint);
		posData.SetPlacePos(logicPos);
		
		// Recomputes the footprint and isPlaceable for the new cell and redraws the placement
		// grid.
		UpdatePos(posData.GridPos);

		targetCtrl.GetPosData().SetPlacePos(logicPos);
		targetCtrl.GetPosData().SetGridPos(posData.GridPos);
		targetCtrl.GetPosData().SetDirection(posData.Direction);
		// The controller receives the same grid position, direction and place position, so the
		// visible object follows the finger.
		targetCtrl.UpdatePhysics(true);
		
		return InputResult.Override;
	}
	
	public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos){
		
		// Release is handled in three ways: tapping an object selects it, releasing after a target
		// drag snaps the target, and tapping bare ground moves the target there.
		GameObject hitObject = ManagerBase<InputManager>.Instance.GetRaycastHitObject(ray);
		if (hitObject != null && this.touchBeginObj == hitObject){
			Identity identity = hitObject.GetComponent<Identity>();
			if (identity != null && IsPlaceSupportID(identity.instanceID) ){
				// Switching to another object first commits or resets the previous target through
				// SetPlaceProp.
				if (targetObj != null && targetObj != hitObject){
					SetPlaceProp();
				}
				
				targetInstance = identity.instanceID;
				
				SelectPlaceTarget();
				
				if (targetCtrl != null) {
					ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
				}
			}
		}
		else if (!dragWorld){
			if (targetCtrl == null) {
				SelectPlaceTarget();
				if (targetCtrl != null) {				
					ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
				}

			} else {
			targetCtrl.GetPosData().SetGridPos(posData.GridPos);
			targetCtrl.GetPosData().SetDirection(posData.Direction);
			// Aligns the place position with the snapped cell so the object lands exactly on the
			// grid.
			targetCtrl.GetPosData().SetGridPosToPlacePos();
			targetCtrl.UpdatePhysics(true);
			UpdatePos(posData.GridPos);	
			
			ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
			}
		}
		else if (noHitObject && hitObject == null && targetCtrl != null){
			RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100, LayerDef.maskForGround);
			if (hits != null && hits.Length > 0){
				if (touchExcludes.Contains(null)) {
					touchExcludes.Remove(null);
				}
				
				float height = float.PositiveInfinity;
				Vector3 touchPoint = Vector3.zero;
				foreach(RaycastHit hit in hits){
					if (hit.transform != null && touchExcludes.Find( t => hit.transform == t || hit.transform.IsChildOf(t)) != null)
						continue;
					
					if (hit.distance < height){
						height = hit.distance;
						touchPoint = hit.point;
					}
				}
				
				GridPos gridPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, touchPoint);
				posData.SetGridPos(gridPos);
				
				Vector2 pivotOffset = posData.GetRotatedPivotOffset();

				touchPoint.x -= pivotOffset.x;
				touchPoint.z -= pivotOffset.y;
				Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, touchPoint);

				posData.SetPlacePos(logicPos);

				UpdatePos(posData.GridPos);
				
				targetCtrl.GetPosData().SetPlacePos(logicPos);
				targetCtrl.GetPosData().SetGridPos(posData.GridPos);
				targetCtrl.GetPosData().SetDirection(posData.Direction);
				targetCtrl.UpdatePhysics(true);
			}
		}
		
		// Resets the drag anchor to the screen centre.
		lastTargetDragPos = new Vector3(Screen.width/2, Screen.height/2, 0);
			
		// Per-touch flags are cleared so the next touch starts fresh.
		touchBeginObj = null;
		dragWorld = false;
		noHitObject = false;
		
		return InputResult.Override;
	}
	
	void SelectPlaceTarget( ){
		
		// Cleared first because SelectProp only ever sets these flags to true.
		isFloorTile = false;
		isFenceTile = false;
		
		ManagerBase<UIManager>.Instance.DeselectObject();
		SelectProp( );
		// Stops here for unknown types, dummy shops and houses the avatar cannot enter yet.
		if ( targetCtrl == null || targetObj == null ) return;
		
		// From now on, touches on the placement grid or the target drag the target instead of
		// panning.
		touchExcludes.Clear( );
		if ( placementGrid != null ) this.touchExcludes.Add( placementGrid.transform );
		if ( targetObj != null ) this.touchExcludes.Add( targetObj.transform );
		targetCtrl.UnsetGridOccupant();
		
		// Starts a fresh working copy with the controller's outdoor flag, grid position,
		// direction, place position, size and pivot.
		posData = new PosLogicData();
		posData.SetIsOutdoor(targetCtrl.GetPosData(). IsOutdoor);
		posData.SetGridPos(targetCtrl.GetPosData().GridPos);
		posData.SetDirection(targetCtrl.GetPosData().Direction);
		posData.SetPlacePos(targetCtrl.GetPosData().GetLogicPos());
		posData.SetSizeOffset(targetCtrl.GetPosData().AreaSize, targetCtrl.GetPosData().PivotOffset);
		
		UpdatePos(posData.GridPos);
		targetCtrl.GetPosData().SetGridPos(posData.GridPos);
		targetCtrl.GetPosData().SetDirection(posData.Direction);
		targetCtrl.GetPosData().SetPlacePos(posData.PlacePos);
		targetCtrl.UpdatePhysics(true);

		// Farms, livestock, trees, floor tiles and fences cannot rotate; the flag is passed to
		// ShowMoveOutdoor.
		isRotatable = (targetInstance.idType != IdentifierType.Farm); 
		isRotatable &= (targetInstance.idType != IdentifierType.Livestock); 
		isRotatable &= (targetInstance.idType != IdentifierType.Tree); 
		isRotatable &= (!isFloorTile); 
		isRotatable &= (!isFenceTile);

		// A new collider is created after DestroyImmediate, since a destroyed object compares
		// equal to null.
		if (selectedCollider == null) {
			selectedCollider = new GameObject( "TouchBox" , typeof(BoxCollider));
			
		}

		selectedCollider.transform.parent = targetObj.transform;
		selectedCollider.transform.localPosition = Vector3.zero;
		// The box height is the larger footprint side; for example, a 3 by 2 area gives a box 3
		// wide, 3 high and 2 deep.
		int AOE = Mathf.Max((int)targetCtrl.GetPosData().AreaSize.Width, (int)targetCtrl.GetPosData().AreaSize.Height);
		selectedCollider.GetComponent<BoxCollider>().size = new Vector3(targetCtrl.GetPosData().AreaSize.Width, AOE, targetCtrl.GetPosData().AreaSize.Height);
		
		selectedCollider.layer = LayerDef.overlay_touchable;
		targetCtrl.SetOverlayRenderMode(true);
		// Input now treats the selected object as the touch target.
		ManagerBase<InputManager>.Instance.SetParams( targetObj, GetMaxTouchDistance(), GetTouchLayerMask());
	}
	
	/// <summary>
	/// Finds the controller for targetInstance by its type and sets targetCtrl and targetObj, or
	/// clears both when the type cannot be moved. Several types detach their creature controllers,
	/// and ranches hide their livestock until ResetPlaceProp shows them again.
	/// </summary>
	void SelectProp( ) {
		if ( targetInstance.idType == IdentifierType.Factory) {
			FactoryController ctrl = ManagerBase<FactoryManager>.Instance.FindController( targetInstance.id );
			ctrl.RemoveCreatureCtrl();
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.Ranch) {
			RanchController ctrl = ManagerBase<RanchManager>.Instance.FindController( targetInstance.id );
			ctrl.HideLivestocks();
			ctrl.RemoveCreatureCtrl();
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.Farm) {
			FarmController ctrl = ManagerBase<FarmManager>.Instance.FindController( targetInstance.id );
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.FieldDeco) {
			FieldDecoController ctrl = ManagerBase<FieldDecoManager>.Instance.FindController( targetInstance.id );
			if (ctrl != null) {
				targetCtrl = ctrl;
				targetObj = ctrl.GetGameObject();
			} else {
				// A field deco id with no deco controller is looked up as a floor tile; floor
				// tiles and waterways set isFloorTile, and fences set isFenceTile.
				FloorTileController floorCtrl = ManagerBase<FloorTileManager>.Instance.FindController( targetInstance.id );
				targetCtrl = floorCtrl;
				targetObj = floorCtrl.GetGameObject();
				
				if ( floorCtrl.GetData().ArtifactRef.Type == QuavaRix.Blueprint.ArtifactType.FloorTile ||
				     floorCtrl.GetData().ArtifactRef.Type == QuavaRix.Blueprint.ArtifactType.Waterway)
					isFloorTile = true;
				else if( floorCtrl.GetData().ArtifactRef.Type == QuavaRix.Blueprint.ArtifactType.Fence)
					isFenceTile = true;
			}
		} else if (targetInstance.idType == IdentifierType.NamePlate) {
			NamePlateController ctrl = ManagerBase<NamePlateManager>.Instance.FindController( targetInstance.id );
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.SpecialtyMaker) {
			SpecialtyMakerController ctrl = ManagerBase<SpecialtyMakerManager>.Instance.FindController( targetInstance.id );
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.Tree) {
			TreeController ctrl = ManagerBase<TreeManager>.Instance.FindController(targetInstance.id);
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.WareHouse || targetInstance.idType == IdentifierType.Aquarium || targetInstance.idType == IdentifierType.Laboratory) {
			BuildingController ctrl = ManagerBase<BuildingManager>.Instance.FindController(targetInstance);
			ctrl.RemoveCreatureCtrl();
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else if (targetInstance.idType == IdentifierType.House) {
			// Houses can be moved only once the avatar's level reaches the permit level for
			// entering a house.
			if(ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.HouseEnter)){
				HouseController ctrl = ManagerBase<BuildingManager>.Instance.FindController(targetInstance) as HouseController;
				ctrl.RemoveCreatureCtrl();
				targetCtrl = ctrl;
				targetObj = ctrl.GetGameObject();
			}
			else{
				targetCtrl = null;
				targetObj = null;
			}
		} else if (targetInstance.idType == IdentifierType.Shop) {
			ShopController ctrl = ManagerBase<BuildingManager>.Instance.FindController(targetInstance) as ShopController;
			// Shops whose reference is marked Dummy cannot be selected.
			if(!ctrl.GetData().ShopRef.Dummy){
				ctrl.RemoveCreatureCtrl();
				targetCtrl = ctrl;
				targetObj = ctrl.GetGameObject();
			}else{
				targetCtrl = null;
				targetObj = null;
			}
		} else if(targetInstance.idType == IdentifierType.BeautyShop) {
			BeautyShopController ctrl = ManagerBase<BuildingManager>.Instance.FindController(targetInstance) as BeautyShopController;
			if(!ctrl.GetData().BeautyShopRef.Dummy){
				ctrl.RemoveCreatureCtrl();
				targetCtrl = ctrl;
				targetObj = ctrl.GetGameObject();
			}else{
				targetCtrl = null;
				targetObj = null;
			}
		} else if (targetInstance.idType == IdentifierType.Facility){
			FacilityController ctrl = ManagerBase<FacilityManager>.Instance.FindController( targetInstance.id );
			ctrl.RemoveCreatureCtrl();
			targetCtrl = ctrl;
			targetObj = ctrl.GetGameObject();
		} else {
			targetCtrl = null;
			targetObj = null;
		}
	}
	
	/// <summary>
	/// An id of 0 means no target, which is how the removal methods mark it.
	/// </summary>
	void UpdatePos(GridPos gridPos) {
		if (targetInstance.id == 0) return;
		
		posData.SetGridPos(gridPos);
		// Builds the occupied rectangle from the grid cell, direction, area size and pivot offset.
		GridRect gridRect = MathFunctions.GetGridRectBySize( posData.GridPos.gridX, posData.GridPos.gridY,
		                                                    posData.Direction, posData.AreaSize, VectorExtensions.ToUnityVector2(posData.PivotOffset) );		
		
		// The ground height under the cell is clamped to at least -1.
		float gridHeight = Mathf.Max(MathFunctions.GetRaycastHeightByGridPos(posData.IsOutdoor, posData.GridPos, LayerDef.maskForGround), -1.0f);
		
		isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceable( posData.IsOutdoor, gridRect );

		this.placementGrid.gameObject.SetActive(true);
		this.placementGrid.SetArea(gridRect, gridHeight, isPlaceable, true);
	}
	
	/// <summary>
	/// Commits the current position when isPlaceable and otherwise reverts to the origin; in both
	/// cases it hides the move UI and the grid and drops the touch collider.
	/// </summary>
	void SetPlaceProp() {
		this.touchExcludes.Clear( );
		
		if (isPlaceable) {
			if (targetCtrl != null) {
				if (targetInstance.id == 0) return;
				GameManager.SceneMain.StartCoroutine(PlaceFx(posData.AreaSize.Width, new Vector3()));
				// The position is read from the controller's pos data, which each drag step keeps
				// in step with posData.
				QuavaRix.GrPos grPos = targetCtrl.GetPosData().GetGrPosbyGrid();
				
				// Each type has its own move message; Farm and Tree send no direction, and House,
				// Aquarium, BeautyShop and Laboratory send no id. A type with no case here sends
				// nothing.
				switch (targetInstance.idType) {
				case IdentifierType.Factory:
					NetworkHelper.SendFactoryMove(targetInstance.id, grPos, posData.Direction);
					break;
				case IdentifierType.Farm:
					NetworkHelper.SendFarmMove((int)targetInstance.id, grPos);
					break;
				case IdentifierType.Ranch:
					NetworkHelper.SendRanchMove((int)targetInstance.id, grPos, posData.Direction);
					break;
				case IdentifierType.FieldDeco:
					NetworkHelper.SendFieldDecoMove(targetInstance.id, grPos, posData.Direction);
					break;
				case IdentifierType.NamePlate:
					NetworkHelper.SendNamePlateMove( targetInstance.id, grPos, posData.Direction );
					break;
				case IdentifierType.SpecialtyMaker:
					NetworkHelper.SendSpecialtyMakerMove( (int)targetInstance.id, grPos, posData.Direction );
					break;
				case IdentifierType.House:
					NetworkHelper.SendHouseMove(grPos, posData.Direction);
					break;
				case IdentifierType.Tree:
					NetworkHelper.SendTreeMove((int)targetInstance.id, grPos);
					break;
				case IdentifierType.Shop:
					NetworkHelper.SendShopMove((int)targetInstance.id, grPos, posData.Direction);
					break;
				case IdentifierType.WareHouse:
					NetworkHelper.SendWareHouseMove((int)targetInstance.id, grPos, posData.Direction);
					break;
				case IdentifierType.Aquarium:
					NetworkHelper.SendAquariumMove(grPos, posData.Direction);
					break;
				case IdentifierType.BeautyShop:
					NetworkHelper.SendBeautyShopMove(grPos, posData.Direction);
					break;
				case IdentifierType.Facility:
					NetworkHelper.SendFacilityMove((int)targetInstance.id, grPos, posData.Direction);
					break;
				case IdentifierType.Laboratory:
					NetworkHelper.SendLaboratoryMove(grPos, posData.Direction);
					break;
				}

				targetCtrl.UpdatePhysics(false);
				targetCtrl.GetPosData().SetGridPos(posData.GridPos);
				targetCtrl.GetPosData().SetDirection(posData.Direction);
				// Sets the occupant again, the counterpart of the UnsetGridOccupant calls during
				// selection and dragging.
				targetCtrl.SetGridOccupant();
				
				// Makes the committed position the new origin, so a later ResetPlaceProp returns
				// here.
				targetCtrl.GetPosData().SetOriginData(posData.GridPos, posData.Direction);
		    	targetCtrl.SetOverlayRenderMode(false);
		    	ManagerBase<InputManager>.Instance.SetParams( null, GetMaxTouchDistance(), GetTouchLayerMask());
			}
		} else {
			ResetPlaceProp();
		}

		HideMoveSupport();
				
		if (placementGrid != null ) this.placementGrid.gameObject.SetActive(false);
		
		if (this.selectedCollider != null) {
			// DestroyImmediate makes the null check in SelectPlaceTarget see it as gone right
			// away.
			GameObject.DestroyImmediate(this.selectedCollider);
		}
		needUpdate = false;
	}
	
	/// <summary>
	/// Puts the target back at its stored origin position and direction, sets its occupant again
	/// and syncs posData to match.
	/// </summary>
	void ResetPlaceProp() {
		if (targetCtrl != null) {
			targetCtrl.GetPosData().SetGridPos(targetCtrl.GetPosData().OriginPos);
			targetCtrl.GetPosData().SetDirection(targetCtrl.GetPosData().OriginDir);
			targetCtrl.UpdatePhysics(false);
			targetCtrl.SetGridOccupant();

			posData.SetGridPos(targetCtrl.GetPosData().OriginPos);
			posData.SetDirection(targetCtrl.GetPosData().OriginDir);
			posData.SetPlacePos(targetCtrl.GetPosData().GetLogicPos());

			FloorTileController floorCtrl = targetCtrl as FloorTileController;
			if(floorCtrl != null){
				// Floor tiles also refresh the floor grid for their artifact type.
				ManagerBase<FloorTileManager>.Instance.ChangeFloorGrid(floorCtrl.GetData().ArtifactRef.Type);
			}

			if (targetInstance.idType == IdentifierType.Ranch) {
				RanchController ctrl = targetCtrl as RanchController;
				// Undoes the HideLivestocks call from SelectProp.
				if(ctrl != null)
					ctrl.ShowLivestocks();
			}
			
			targetCtrl.SetOverlayRenderMode(false);
			ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
		}

				
		if (this.selectedCollider != null) {
			GameObject.DestroyImmediate(this.selectedCollider.gameObject);
		}
		
		if (this.placementGrid != null)
			this.placementGrid.gameObject.SetActive(false);
		
		HideMoveSupport();
		
	}
	
	/// <summary>
	/// Outside button mode this returns to the basic state; in button mode it stays, and clearing
	/// targetCtrl makes the next tap select a new target.
	/// </summary>
	public void OkPlace() {
		SetPlaceProp();
		
		if (!placeButtonMode) {
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
		else {
			targetCtrl = null;
			noHitObject = false;
		}

	}

	public void CancelPlace() {
		ResetPlaceProp();

		if (!placeButtonMode) {
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		} else {
			targetCtrl = null;
			noHitObject = false;
		}
	}
	
	/// <summary>
	/// Cancelling first reverts any uncommitted move before the base exit.
	/// </summary>
	public override void ExitMode(){
		CancelPlace();
		base.ExitMode();
	}
	
	/// <summary>
	/// Only field decos, name plates and specialty makers can be retrieved; other types return
	/// without doing anything.
	/// </summary>
	public void RetrievalProp( ) {
		if (targetInstance.id == 0) return;
		
		if (targetInstance.idType == IdentifierType.FieldDeco) {
			NetworkHelper.SendFieldDecoRemove(targetInstance.id);
			ManagerBase<FieldDecoManager>.Instance.DestroyController( targetInstance.id );
			// Both managers are asked to destroy the id, because SelectProp may have resolved a
			// field deco id as a floor tile.
			ManagerBase<FloorTileManager>.Instance.DestroyController(targetInstance.id);
			targetInstance.id = 0;
		} else if (targetInstance.idType == IdentifierType.NamePlate) {
			NetworkHelper.SendNamePlateRemove( (int)targetInstance.id );
			ManagerBase<NamePlateManager>.Instance.DestroyController( targetInstance.id );
			targetInstance.id = 0;
		} else if (targetInstance.idType == IdentifierType.SpecialtyMaker) {
			NetworkHelper.SendSpecialtyMakerRemove( (int)targetInstance.id );
			ManagerBase<SpecialtyMakerManager>.Instance.DestroyController( targetInstance.id );
			targetInstance.id = 0;
		} else {
			return;
		}
		
		if (this.placementGrid != null)
			this.placementGrid.gameObject.SetActive(false);
		HideMoveSupport();
		
		// Clearing targetCtrl before CancelPlace makes ResetPlaceProp skip the destroyed object
		// and only tidy the collider and grid.
		targetCtrl = null;
		ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
		CancelPlace();
	}

	/// <summary>
	/// Applies only when the field deco target resolved to a floor tile; a Yes/No dialog names the
	/// artifact and asks first.
	/// </summary>
	public void RetrievalPropsByID() {
		if (targetInstance.id == 0) return;
		
		if (targetInstance.idType == IdentifierType.FieldDeco) {
			FloorTileController floorCtrl = targetCtrl as FloorTileController;
			if(floorCtrl != null)
			{
				MessageWidget msgWidget = (MessageWidget)ManagerBase<WidgetManager>.Instance.ShowWidget("Message Widget");		
				msgWidget.SetCallback(delegate(MessageWidget widget){ 
					widget.ShowBackscreen();
					widget.SetMessageViewOnUpdateView( StringUtil.GetUIString("RemoveProp_Artifact_Msg") + floorCtrl.GetData().ArtifactRef.L10N().ExtName );
					widget.SetButtonTypeOnUpdateView(MessageWidget.ButtonType.YesNo);					
				}, 
				delegate(MessageWidget.Result result) {				
					if( result == MessageWidget.Result.Yes )
					{
						// The remove request carries the artifact reference ID, not the instance
						// id.
						NetworkHelper.SendFieldDecoRemoveByRef(floorCtrl.GetData().ArtifactRef.ID);
						targetInstance.id = 0;
						
						if (this.placementGrid != null)
							this.placementGrid.gameObject.SetActive(false);
						
						HideMoveSupport();
						
						CancelPlace();
					
					}
					else {
						// Answering No shows the move controls again with the current flags.
						ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
					}
				}
			);
			}
		}
	}

	/// <summary>
	/// Each branch shows a Yes/No dialog: the first delegate fills the title and text, and the
	/// second handles the answer. Yes sends the remove, sets id to 0 and cancels placement, and No
	/// shows the move controls again.
	/// </summary>
	public void RemoveRanchOrFactoryOrFarm()
	{
		if (targetInstance.id == 0) return;
		
		if (targetInstance.idType == IdentifierType.Ranch)
		{
			RanchController ranchCtrl = targetCtrl as RanchController;
			MessageWidget msgWidget = (MessageWidget)ManagerBase<WidgetManager>.Instance.ShowWidget("Message Widget");		
			msgWidget.SetCallback(delegate(MessageWidget widget){ 
				widget.ShowBackscreen();
				widget.SetTitleOnUpdateView(StringUtil.GetUIString("RemoveProp_Ranch_Title"));
				widget.SetMessageViewOnUpdateView(StringUtil.GetUIString("RemoveProp_Ranch_Msg"));
				widget.SetButtonTypeOnUpdateView(MessageWidget.ButtonType.YesNo);					
			}, 
			delegate(MessageWidget.Result result) {				
				if( result == MessageWidget.Result.Yes )
				{
					NetworkHelper.SendRanchRemove( (int)ranchCtrl.ID.id, ranchCtrl.GetData().RanchRef.ID );
					targetInstance.id = 0;
					
					if (this.placementGrid != null)
						this.placementGrid.gameObject.SetActive(false);
					
					HideMoveSupport();
					
					CancelPlace();
				}
				else {
					ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
				}
			}
			);
		} 
		else if (targetInstance.idType == IdentifierType.Factory)
		{
			FactoryController factoryCtrl = targetCtrl as FactoryController;
			MessageWidget msgWidget = (MessageWidget)ManagerBase<WidgetManager>.Instance.ShowWidget("Message Widget");		
			msgWidget.SetCallback(delegate(MessageWidget widget){ 
				widget.ShowBackscreen();
				widget.SetTitleOnUpdateView(StringUtil.GetUIString("RemoveProp_Factory_Title"));
				widget.SetMessageViewOnUpdateView(StringUtil.GetUIString("RemoveProp_Factory_Msg"));
				widget.SetButtonTypeOnUpdateView(MessageWidget.ButtonType.YesNo);					
			}, 
			delegate(MessageWidget.Result result) {				
				if( result == MessageWidget.Result.Yes )
				{
					NetworkHelper.SendFactoryRemove(factoryCtrl.ID.id, factoryCtrl.GetData().FactoryRef.ID);
					targetInstance.id = 0;
					
					if (this.placementGrid != null)
						this.placementGrid.gameObject.SetActive(false);
					
					HideMoveSupport();
					
					CancelPlace();
				}
				else {
					ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
				}
			}
			);
		} 
		else if(targetInstance.idType == IdentifierType.Farm)
		{
			FarmController farmCtrl = targetCtrl as FarmController;
			MessageWidget msgWidget = (MessageWidget)ManagerBase<WidgetManager>.Instance.ShowWidget("Message Widget");		
			msgWidget.SetCallback(delegate(MessageWidget widget){ 
				widget.ShowBackscreen();
				widget.SetTitleOnUpdateView(StringUtil.GetUIString("RemoveProp_Farm_Title"));
				widget.SetMessageViewOnUpdateView(StringUtil.GetUIString("RemoveProp_Farm_Msg"));
				widget.SetButtonTypeOnUpdateView(MessageWidget.ButtonType.YesNo);					
			}, 
			delegate(MessageWidget.Result result) {				
				if( result == MessageWidget.Result.Yes )
				{
					NetworkHelper.SendFarmRemove( (int)farmCtrl.ID.id);
					targetInstance.id = 0;
					
					if (this.placementGrid != null)
						this.placementGrid.gameObject.SetActive(false);
					
					HideMoveSupport();
					
					CancelPlace();
				}
				else {
					ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
				}
			}
			);
		}
	}
	
	/// <summary>
	/// Steps the direction South, West, North, East and back to South, treating Undefined as South.
	/// </summary>
	public void UpdateDir( ) {
		if (posData == null) return;

		QuavaRix.Blueprint.Direction newDir = QuavaRix.Blueprint.Direction.Undefined;
		switch (posData.Direction){
		case QuavaRix.Blueprint.Direction.Undefined:
		case QuavaRix.Blueprint.Direction.South:
			newDir = QuavaRix.Blueprint.Direction.West;
			break;
		case QuavaRix.Blueprint.Direction.West:
			newDir = QuavaRix.Blueprint.Direction.North;
			break;
		case QuavaRix.Blueprint.Direction.North:
			newDir = QuavaRix.Blueprint.Direction.East;
			break;
		case QuavaRix.Blueprint.Direction.East:
			newDir = QuavaRix.Blueprint.Direction.South;
			break;
		}

		// Keeps the logic origin fixed while the pivot turns; for example, origin (10, 6) with a
		// new rotated offset of (1, 0) builds the grid position from (11, 6).
		Vector2 offset = posData.GetLogicPos();
		posData.SetDirection(newDir);			
		
		Vector2 nextGridPos = offset + posData.GetRotatedPivotOffset();
		posData.SetGridPos(new GridPos(nextGridPos));
		
		UpdatePos(posData.GridPos);
		targetCtrl.GetPosData().SetGridPos(posData.GridPos);
		targetCtrl.GetPosData().SetDirection(posData.Direction);
		// Snaps the place position to the new cell, as at the end of a drag.
		targetCtrl.GetPosData().SetGridPosToPlacePos();
		targetCtrl.UpdatePhysics(true);
		
		
		ShowMoveOutdoor(isRotatable, isPlaceable, isFloorTile || isFenceTile, true);
	}

	/// <summary>
	/// When a site finishes opening, both region grids are destroyed and respawned with the same
	/// setup as Enter; false is returned in every case.
	/// </summary>
	public override bool OnMessage(EventBase msg) {
		if (msg is WorldEvent){
			E_WORLD_EVENT message = (E_WORLD_EVENT)msg.MsgType;
			
			switch(message){
			case E_WORLD_EVENT.SITE_OPEN_FINISH:
				if (this.regionGrid != null) {
					GameObject.Destroy(this.regionGrid.gameObject);
					this.regionGrid = null;
				}
				
				if (this.regionGrid2 != null) {
					GameObject.Destroy(this.regionGrid2.gameObject);
					this.regionGrid2 = null;
				}
				
				GameObject regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
				this.regionGrid = regionGridObj.GetComponent<RegionGrid>();
				this.regionGrid.gridAttribute = GridAttributes.Estate;
				
				regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
				regionGridObj.transform.position = new Vector3(0,2,0);
				this.regionGrid2 = regionGridObj.GetComponent<RegionGrid>();
				this.regionGrid2.gridAttribute = GridAttributes.Estate2;
				return false;
			}
		}
		
		return false;
	}
	
	public GridObjectController GetTargetCtrl(){
		return targetCtrl;
	}
	
	/// <summary>
	/// Looks the target up again by the controller's current ID and reruns the full selection.
	/// </summary>
	public void ChangeCompleteTarget( Transform newTarget ) {
		targetInstance = targetCtrl.ID;
		
		this.SelectPlaceTarget();
	}
}
