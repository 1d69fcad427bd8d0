/*
 * Runs the indoor placement mode for partitions, floor linoleum and wallpaper. Enter spawns a
 * preview piece at the ground point under the touch, or under the town camera's centre in store
 * mode. Touches then either pan the camera or drag the piece, and UpdatePos snaps it to the grid
 * and recolours the cube grid by isPlaceable. OkPlace and the Fill methods buy the piece first
 * when it is not yet owned, then send a replace or fill request. After each successful replace,
 * SetAutoNextPlace spawns the next piece one tile along autoPlaceDir, which OnTouchEnd and
 * UpdateDir keep updating from posData, lastGridPos and movedGridPos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class UIStatePlaceIndoorEtc : UIStatePlaceBase
{
	/// <summary>
	/// Set on every touch begin and cleared on touch end. While true, touch moves pan the camera
	/// instead of moving the piece.
	/// </summary>
	bool dragWorld;			// 땅을 드래그 중인지

	GameObject regionGridObj;
	/// <summary>
	/// Spawned hidden in Enter and shown by CreatePlaceTarget. UpdatePos resizes and recolours it,
	/// and it is kept in touchExcludes so drag raycasts pass through it.
	/// </summary>
	PlacementCubeGrid placementCubeGrid;		// 배치예정 표시

	/// <summary>
	/// Blueprint row for targetRefId, loaded in CreatePlaceTarget. Its Type chooses the branch in
	/// UpdatePos, the slot lookup, the auto-next step and the ShowMoveIndoor flags.
	/// </summary>
	Furniture furnitureRef;
	int targetRefId;
	/// <summary>
	/// Replaced by a fresh instance on every CreatePlaceTarget, which always makes it indoor with a
	/// 1x1 size and a zero pivot offset.
	/// </summary>
	PosLogicData posData;		// 배치하려는 곳. 위치등.

	/// <summary>
	/// Recomputed by every UpdatePos call. SetPlaceProp returns without sending anything while it
	/// is false.
	/// </summary>
	bool isPlaceable;		// 둘 수 있는가
	bool isStoreMode;		// 상점으로 들어감

	/// <summary>
	/// Tile of the last placement, set in SetPlaceProp. OnTouchEnd compares it with movedGridPos,
	/// the tile where the latest drag ended, to pick autoPlaceDir.
	/// </summary>
	GridPos lastGridPos;
	GridPos movedGridPos;
	/// <summary>
	/// FindAutoDirGrid steps gridY +1 for South, gridY −1 for North, gridX −1 for East and gridX +1
	/// for West. The wall and partition finders start from the same steps.
	/// </summary>
	QuavaRix.Blueprint.Direction autoPlaceDir;		// 자동 배치 방향

	/// <summary>
	/// The touch position is kept as lastTargetDragPos so that CalcStartPos in Enter can cast from
	/// where the user touched. isStoreMode marks a piece that may still need buying before it can
	/// be placed.
	/// </summary>
	public UIStatePlaceIndoorEtc( int targetRefId, Vector3 touchScreenPos, bool isStoreMode = false ) : base(UIState.PlaceIndoor)
	{
		this.targetRefId = targetRefId;

		lastTargetDragPos = touchScreenPos;

		this.isStoreMode = isStoreMode;
	}

	public override void Enter ()
	{
		base.Enter ();

		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget> ("Main HUD Widget").ShrinkAll ();
		ManagerBase<UIManager>.Instance.HideSideWidgets (false, false);

		ManagerBase<WidgetManager>.Instance.HideWidget("Place Indoor Widget");
		ManagerBase<WidgetManager>.Instance.ShowWidget("Furniture OnOff Button");

		// The first input target comes from GetTouchTarget. CreatePlaceTarget replaces it with the
		// spawned piece shortly after.
		ManagerBase<InputManager>.Instance.SetParams( GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask() );

		GameObject placeObj = ResourceHelper.SpawnPrefab( E_BUNDLE_TYPE.FX, "FX_PlacementCubeGrid" );
		placementCubeGrid = placeObj.GetComponent<PlacementCubeGrid>();
		// Must be spawned before CreatePlaceTarget runs, because CreatePlaceTarget and UpdatePos
		// use placementCubeGrid without a null check.
		placementCubeGrid.gameObject.SetActive(false);

		// The occupant texture opened here is refreshed in Update and closed in Leave.
		ManagerBase<GridSystem>.Instance.OpenOccupantTexture();

		regionGridObj = ResourceHelper.SpawnPrefab( E_BUNDLE_TYPE.FX, "FX_IndoorRegionGrid" );

		// 배치물 생성
		GrPos3 startPos = CalcStartPos();
		// The start point is truncated to an int tile and always faces South. Setting autoPlaceDir
		// to East afterwards makes the first automatic step go to gridX − 1.
		CreatePlaceTarget( new GridPos((int)startPos.X,(int)startPos.Y), Direction.South );
		autoPlaceDir = Direction.East;
	}

	public override void Leave ()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Furniture OnOff Button");

		ManagerBase<GridSystem>.Instance.CloseOccupantTexture();

		if (placementCubeGrid != null)
			UnityEngine.Object.Destroy(placementCubeGrid.gameObject);

		// The preview piece and the region grid are destroyed whether or not a placement happened.
		UnityEngine.Object.Destroy (targetObj);
		UnityEngine.Object.Destroy( regionGridObj );

		ManagerBase<FurnitureManager>.Instance.DestroyController( new InstanceID( IdentifierType.Furniture, 0 ) );		// 삭제.

		ManagerBase<FurnitureManager>.Instance.ShowAllFurniture();

		// The base Leave runs only after this state's objects and widgets have been torn down.
		base.Leave ();
	}

	public override void Update ()
	{
		// Placement itself is driven only by the touch callbacks. The per-frame work is limited to
		// refreshing the occupant texture.
		ManagerBase<GridSystem>.Instance.UpdateOccupantTexture();
	}

	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		// The hitObject argument is ignored and replaced by InputManager's selected object.
		hitObject = ManagerBase<InputManager>.Instance.GetSelectedObject();

		// A touch that starts on the piece or the cube grid, both listed in touchExcludes, drags
		// the piece. Any other touch, including one on nothing, pans the camera.
		if (hitObject != null && touchExcludes.Contains(hitObject.transform))
		{
			dragWorld = false;

			lastTargetDragPos = screenPos;
		}
		else
		{
			dragWorld = true;
		}

		// Camera motion is halted at the start of every touch, whichever mode the touch enters.
		GameManager.Scene.CameraController.StopCamera();


		return InputResult.Override;
	}

	public override InputResult OnTouchMove( Ray ray, Vector3 screenPos )
	{
		// While the accumulated drag distance is under 25, moves are swallowed, so neither panning
		// nor piece movement starts.
		if (ManagerBase<InputManager>.Instance.TouchDragDistance < 25f)
		{
			return InputResult.Override;
		}

		if( dragWorld )
		{
			ManagerBase<UIManager>.Instance.DeselectObject();

			PlayerCamera playerCamera = Camera.main.GetComponent<PlayerCamera>();
			playerCamera.TouchMoveDelta( ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos );

			return InputResult.Override;
		}
		else
		{
			lastTargetDragPos = screenPos;

			// RaycastAll returns hits in no guaranteed order, which is why the loop below searches
			// for the nearest one itself.
			RaycastHit[] hits = Physics.RaycastAll( ray.origin, ray.direction, 100f, LayerDef.maskForPlaceHang );

			if( hits == null || hits.Length == 0 )
			{
				return InputResult.Override;
			}

			float closestDistance = float.PositiveInfinity;		// 가장 가까운 점의 거리. (Indoor용)
			Vector3 placePos = Vector3.zero;			// 배치하려는 위치

			foreach( RaycastHit hit in hits )
			{
				// Hits on the piece, the cube grid or any of their children are skipped; otherwise
				// the ray would land on the preview itself and the piece would jump onto its own
				// surface.
				if( hit.transform != null && touchExcludes.Find( (t) => { return hit.transform == t || hit.transform.IsChildOf(t); }) != null)	// 제외 시킬 오브젝트면 패스
				{
					continue;
				}

				if( hit.distance < closestDistance )
				{
					closestDistance = hit.distance;
					placePos = hit.point;
				}
			}

			// The grid tile is taken from the nearest hit; if every hit was excluded, the piece
			// stays where it was.
			if( float.IsPositiveInfinity( closestDistance ) )
			{
				return InputResult.Override;
			}

			// The tile is derived from the nearest hit point, with the current tile passed in
			// alongside it.
			GridPos gridPos = MathFunctions.GetDragGridPos( posData.IsOutdoor, posData.GridPos, placePos );

			posData.SetGridPos(gridPos);

			// The rotated pivot offset's y is subtracted from world z, because logic positions map
			// x to x and y to z.
			Vector2 rotatedPivotOffset = posData.GetRotatedPivotOffset();
			placePos.x -= rotatedPivotOffset.x;
			placePos.z -= rotatedPivotOffset.y;


			Vector2 modelLogicPos = MathFunctions.GetLogicPosByPhysicPos( posData.IsOutdoor, placePos );
			posData.SetPlacePos( modelLogicPos );

			// This redraws the piece at the new tile and recomputes isPlaceable for the OnTouchEnd
			// UI.
			UpdatePos( posData.GridPos );
		}

		return InputResult.Override;
	}

	public override InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
	{
		if( targetObj != null )
		{
			// The move UI is refreshed with the latest isPlaceable and with flags telling it
			// whether the piece is a partition, linoleum or wallpaper.
			ShowMoveIndoor(furnitureRef.Type == FurnitureType.Partition, false,
				isPlaceable, false, false, furnitureRef.Type == FurnitureType.Linoleum, furnitureRef.Type == FurnitureType.Wallpaper, furnitureRef.Type == FurnitureType.Partition );

			movedGridPos = posData.GridPos;

			// Example for an East-facing wall: last placed at gridY 4 and dropped at gridY 6,
			// autoPlaceDir becomes South, so the next auto step goes to gridY 7. A drop at the
			// same gridY also gives South.
			if( furnitureRef.Type == FurnitureType.Partition )		// 벽일때, 자동 배치방향 설정. 남동방향으로 배치중이었다면, 북동.서남 으로 방향 바뀜.
			{
				if( posData.Direction == Direction.East )
				{
					if( movedGridPos.gridY > lastGridPos.gridY )
					{
						autoPlaceDir = Direction.South;
					}
					else if( movedGridPos.gridY < lastGridPos.gridY )
					{
						autoPlaceDir = Direction.North;
					}
					else
					{
						autoPlaceDir = Direction.South;
					}
				}
				else if( posData.Direction == Direction.South )
				{
					// A South-facing wall follows the drag along x. A smaller gridX picks East,
					// whose step is gridX − 1, and a larger gridX picks West. An unchanged gridX
					// defaults to East.
					if( movedGridPos.gridX < lastGridPos.gridX )
					{
						autoPlaceDir = Direction.East;
					}
					else if( movedGridPos.gridX > lastGridPos.gridX )
					{
						autoPlaceDir = Direction.West;
					}
					else
					{
						autoPlaceDir = Direction.East;
					}
				}
			}
			else													// 가구/장식/바닥/벽지 일때, 자동 배치 방향 설정. 남쪽방향으로 배치중이었다면, 동서남북으로 이동중에 손떼면 그 방향으로 배치방향 바뀜.
			{
				// The tests run in this order: x smaller, y larger, y smaller, x larger. A
				// diagonal drop from (5,5) to (4,6) therefore picks East. Dropping on the same
				// tile keeps the previous direction.
				if( movedGridPos.gridX != lastGridPos.gridX || movedGridPos.gridY != lastGridPos.gridY )
				{
					if( movedGridPos.gridX < lastGridPos.gridX )
					{
						autoPlaceDir = Direction.East;
					}
					else if( movedGridPos.gridY > lastGridPos.gridY )
					{
						autoPlaceDir = Direction.South;
					}
					else if( movedGridPos.gridY < lastGridPos.gridY )
					{
						autoPlaceDir = Direction.North;
					}
					else if( movedGridPos.gridX > lastGridPos.gridX )
					{
						autoPlaceDir = Direction.West;
					}
				}
			}

			// posData is updated before UpdatePos so that the final redraw and isPlaceable use the
			// settled position.
			posData.SetGridPosToPlacePos();
			UpdatePos( posData.GridPos );
		}

		dragWorld = false;
		// Resetting to the screen centre means a later CalcStartPos without a fresh touch casts
		// from the middle of the screen.
		lastTargetDragPos = new Vector3( Screen.width / 2, Screen.height / 2, 0 );

		return InputResult.Override;
	}



	#region 처음 생성될 위치 계산
	/// <summary>
	/// If the ground ray hits nothing, the freshly constructed GrPos3 is returned unchanged.
	/// </summary>
	GrPos3 CalcStartPos()
	{
		GrPos3 newStartPos = new GrPos3();

		Vector2 pointToUIScreen = GUIUtil.ScreenPointToUIScreen( ManagerBase<WidgetManager>.Instance.GetWidth(), lastTargetDragPos.x, lastTargetDragPos.y );
		Ray touchRay = new Ray();
		// In store mode the ray follows the town camera's forward axis, so the piece appears under
		// the view centre rather than under the touch.
		if( isStoreMode )
		{
			touchRay = new Ray( GameManager.Scene.TownCamera.transform.position, GameManager.Scene.TownCamera.transform.forward );
		}
		else
		{
			touchRay = GUIUtil.UIScreenPointToRay( ManagerBase<WidgetManager>.Instance.GetWidth(), pointToUIScreen );
		}
		// Only ground-layer colliders within 100 units are considered, and the nearest hit is
		// picked manually.
		RaycastHit[] hits = Physics.RaycastAll( touchRay.origin, touchRay.direction, 100f, LayerDef.maskForGround );
		if( hits != null && hits.Length > 0 )
		{
			float closestDistance = float.PositiveInfinity;
			Vector3 touchPoint = Vector3.zero;

			foreach( RaycastHit hit in hits )
			{
				if( hit.distance < closestDistance )
				{
					closestDistance = hit.distance;
					touchPoint = hit.point;
				}
			}

			// The ground point is converted as indoor, and x and y are truncated to short.
			// Example: logic (3.8, 5.2) gives start tile (3, 5).
			Vector2 modelPos = MathFunctions.GetLogicPosByPhysicPos( false, touchPoint );
			
			newStartPos.X = (short)modelPos.x;
			newStartPos.Y = (short)modelPos.y;
			newStartPos.Z = (short)touchPoint.y.ToHeightShort();
		}

		return newStartPos;
	}
	#endregion

	#region 배치하려는 prop 생성
	void CreatePlaceTarget( GridPos gridPos, Direction direction )
	{
		furnitureRef = BlueprintStorage.Instance.Tables.Furniture[ targetRefId ];

		if( furnitureRef.Type == FurnitureType.Partition )
		{
			// Partitions use their own furniture model. Linoleum and wallpaper share a generic
			// prefab whose material is swapped in below.
			targetObj = ResourceHelper.CreateFurniture( furnitureRef.BundleNumber, furnitureRef.ID, furnitureRef.Name );
		}
		else if( furnitureRef.Type == FurnitureType.Linoleum )
		{
			targetObj = ResourceHelper.SpawnPrefab( E_BUNDLE_TYPE.FX, "UI_Room_linoleum01" );
			Material materialRef = ResourceHelper.Load( E_BUNDLE_TYPE.Furniture, furnitureRef.BundleNumber, furnitureRef.Name, typeof(Material) ) as Material;
			// The blueprint material is copied, so the preview renderer gets its own material
			// rather than the loaded asset.
			Material material = new Material( materialRef );
			MeshRenderer meshRnderer = targetObj.transform.GetComponent<MeshRenderer>();
			meshRnderer.material = material;
		}
		else if( furnitureRef.Type == FurnitureType.Wallpaper )
		{
			targetObj = ResourceHelper.SpawnPrefab( E_BUNDLE_TYPE.FX, "UI_Room_wallpaper01" );
			Material materialRef = ResourceHelper.Load( E_BUNDLE_TYPE.Furniture, furnitureRef.BundleNumber, furnitureRef.Name, typeof(Material) ) as Material;
			Material material = new Material( materialRef );
			MeshRenderer meshRnderer = targetObj.transform.GetComponent<MeshRenderer>();
			meshRnderer.material = material;
		}

		// The exclude list is rebuilt for each new piece, so the previous, destroyed piece is no
		// longer listed.
		touchExcludes.Clear();

		if( targetObj != null )
		{
			touchExcludes.Add( targetObj.transform );
		}

		placementCubeGrid.gameObject.SetActive(true);
		touchExcludes.Add( placementCubeGrid.transform );

		// From here on, the InputManager target is the new piece.
		ManagerBase<InputManager>.Instance.SetParams( targetObj, GetMaxTouchDistance(), GetTouchLayerMask() );

		// 해당 위치에 일단 오브젝트 표시.
		posData = new PosLogicData();
		posData.SetIsOutdoor( false );
		posData.SetGridPos( gridPos );
		posData.SetDirection( direction );

		Vector2 placePos = MathFunctions.GetLogicPosByGridPos( posData.GridPos );
		posData.SetPlacePos( placePos );
		
		// Every piece is treated as a 1x1 footprint with no pivot shift, whatever the blueprint
		// says.
		posData.SetSizeOffset( new GrSize(){Width=1, Height=1}, new Vector2f(){X=0.0f, Y=0.0f} );

		UpdatePos( posData.GridPos );

		// In store mode the move UI is shown immediately. Otherwise it first appears on touch end
		// or after an automatic next placement.
		if (isStoreMode)
		{
			ShowMoveIndoor(furnitureRef.Type == FurnitureType.Partition, false, isPlaceable, false, false, furnitureRef.Type == FurnitureType.Linoleum, furnitureRef.Type == FurnitureType.Wallpaper, furnitureRef.Type == FurnitureType.Partition);
		}
	}
	#endregion

	#region 오브젝트와 grid 배치 갱신
	void UpdatePos( GridPos gridPos )		// targetObj 와 placementCubeGrid 의 위치 갱신
	{
		posData.SetGridPos( gridPos );

		GridRect modelGridRect = new GridRect();

		Direction forceDir = Direction.Undefined;

		if( furnitureRef.Type == FurnitureType.Wallpaper )
		{
			// The tile is snapped to the closest indoor edge, and forceDir overrides the facing,
			// so wallpaper always faces the wall it lands on.
			GridIndoorPlace indoorEdge = ManagerBase<GridSystem>.Instance.GetIndoorClosestEdge( posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, ref forceDir );
			posData.SetGridPos( new GridPos( indoorEdge.GridX, indoorEdge.GridY ) );
			posData.SetDirection( forceDir );

			modelGridRect = MathFunctions.GetGridRectBySize( indoorEdge.GridX, indoorEdge.GridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2() );

			if( posData.Direction == Direction.East || posData.Direction == Direction.West )
			{
				isPlaceable = ManagerBase<GridSystem>.Instance.IsMovable( false, indoorEdge.GridX, indoorEdge.GridY );
			}
			else
			{
				isPlaceable = ManagerBase<GridSystem>.Instance.IsMovable( false, indoorEdge.GridX, indoorEdge.GridY );
			}

			placementCubeGrid.SetArea( modelGridRect, 3.0f, 0, isPlaceable, true);

			float angle = MathFunctions.GetAngleFromDirection( posData.Direction );
			targetObj.transform.localEulerAngles = new Vector3( 0, angle, 0 );

			float targetPositionX;
			float targetPositionZ;
			// The piece is shifted 0.3 from the edge coordinate on the facing axis. Example: an
			// edge at gridX 2 facing East gives x 2.3, with z taken from PlacePos.y. South and
			// North edges use gridY − 0.3 on z.
			if( posData.Direction == Direction.East )
			{
				targetPositionX = indoorEdge.GridX+0.3f;
				targetPositionZ = posData.PlacePos.y;
			}
			else if( posData.Direction == Direction.West )
			{
				targetPositionX = indoorEdge.GridX-0.3f;
				targetPositionZ = posData.PlacePos.y;
			}
			else
			{
				targetPositionX = posData.PlacePos.x;
				targetPositionZ = indoorEdge.GridY-0.3f;
			}

			targetObj.transform.position = new Vector3( targetPositionX, 0, targetPositionZ );
		}
		else if( furnitureRef.Type == FurnitureType.Linoleum )
		{
			modelGridRect = MathFunctions.GetGridRectBySize( posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2() );

			if( posData.Direction == Direction.East || posData.Direction == Direction.West )
			{
				isPlaceable = ManagerBase<GridSystem>.Instance.IsMovable( false, posData.GridPos.gridX, posData.GridPos.gridY );
			}
			else
			{
				isPlaceable = ManagerBase<GridSystem>.Instance.IsMovable( false, posData.GridPos.gridX, posData.GridPos.gridY );
			}

			placementCubeGrid.SetArea( modelGridRect, 0.5f, 0, isPlaceable, true);

			float angle = MathFunctions.GetAngleFromDirection( posData.Direction );
			targetObj.transform.localEulerAngles = new Vector3( 0, angle, 0 );
			targetObj.transform.position = new Vector3( posData.PlacePos.x, 0, posData.PlacePos.y );
		}
		else if( furnitureRef.Type == FurnitureType.Partition )
		{
			modelGridRect = MathFunctions.GetGridRectBySize( posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2() );

			// Partition validity depends on both the tile and the facing, unlike linoleum and
			// wallpaper, which use IsMovable.
			isPlaceable = ManagerBase<GridSystem>.Instance.IsIndoorPartitionGrid( posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction );

			placementCubeGrid.SetArea( modelGridRect, 1.0f, 0, isPlaceable, true);

			float angle = MathFunctions.GetAngleFromDirection( posData.Direction );
			targetObj.transform.localEulerAngles = new Vector3( 0, angle, 0 );

			float targetPositionX = 0.0f;
			float targetPositionZ = 0.0f;
			// An East-facing partition sits at gridX − 0.5, so tile 5 gives x 4.5. A South-facing
			// one sits at gridY + 0.5. Any other facing leaves the position at 0 on both axes.
			if( posData.Direction == Direction.East )
			{
				targetPositionX = posData.GridPos.gridX-0.5f;
				targetPositionZ = posData.PlacePos.y;
			}
			else if( posData.Direction == Direction.South )
			{
				targetPositionX = posData.PlacePos.x;
				targetPositionZ = posData.GridPos.gridY+0.5f;
			}

			targetObj.transform.position = new Vector3( targetPositionX, 0, targetPositionZ );
		}
	}
	#endregion

	/// <summary>
	/// The piece's PlacePos is compared in XZ with each floor child's BoxCollider centre (local
	/// centre plus local position). Only children closer than 10 can be chosen, and the nearest one
	/// wins. Its name is parsed as the slot number, so names must be numeric or int.Parse throws. A
	/// return of 0 means no slot, and SetPlaceProp then aborts.
	/// </summary>
	int FindLinoleumSlot()		// 바닥 번호 찾기.
	{
		GameObject selectedLinoleum = null;
		float minDistance = 10.0f;
		HouseInteriorController houseInterior = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		if( houseInterior == null || houseInterior.GetGameObject() == null )
		{
			return 0;
		}
		Transform floorGroup = houseInterior.GetGameObject().transform.Find( "Indoor/floor" );
		for( int i=0; i < floorGroup.childCount; ++i )
		{
			BoxCollider col = floorGroup.GetChild(i).transform.GetComponent<BoxCollider>();
			Vector3 center = col.center + col.transform.localPosition;
			float distance = Vector2.Distance(posData.PlacePos, new Vector2( center.x, center.z ) );

			if( distance < minDistance )
			{
				selectedLinoleum = col.gameObject;
				minDistance = distance;
			}
		}

		if( selectedLinoleum != null )
		{
			return int.Parse(selectedLinoleum.name);
		}

		return 0;
	}

	int FindWallpaperSlot()		// 벽지 번호 찾기
	{
		GameObject selectedLinoleum = null;
		float minDistance = 10.0f;
		HouseInteriorController houseInterior = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		if( houseInterior == null || houseInterior.GetGameObject() == null )
		{
			return 0;
		}

		GameObject targetWall = null;
		// A North facing matches none of these walls, so the method returns 0 for it.
		if( posData.Direction == Direction.East )		// 왼쪽 벽밖에 없음.
		{
			targetWall = houseInterior.GetGameObject().transform.Find( "Indoor/left_wall" ).gameObject;
		}
		else if( posData.Direction == Direction.South )										// 앞면 벽
		{
			targetWall = houseInterior.GetGameObject().transform.Find( "Indoor/front_wall" ).gameObject;
		}
		else if( posData.Direction == Direction.West )		// 오른쪽 벽.
		{
			targetWall = houseInterior.GetGameObject().transform.Find( "Indoor/right_wall" ).gameObject;
		}

		if( targetWall == null )
		{
			return 0;	// 왼쪽벽이나 오른쪽벽 안에 들어가면 이게 걸림.
		}

		// The same nearest-BoxCollider search as for the floor, limited to within 10, runs over
		// the chosen wall's children.
		for( int i=0; i < targetWall.transform.childCount; ++i )
		{
			BoxCollider col = targetWall.transform.GetChild(i).transform.GetComponent<BoxCollider>();
			Vector3 center = col.center + col.transform.localPosition;
			float distance = Vector2.Distance(posData.PlacePos, new Vector2( center.x, center.z ) );

			if( distance < minDistance )
			{
				selectedLinoleum = col.gameObject;
				minDistance = distance;
			}
		}

		// Slots are numbered across walls: left, then front, then right. Example: with 6 left and
		// 8 front children, right-wall child "3" gives slot 3 + 6 + 8 = 17.
		if( selectedLinoleum != null )
		{
			if( posData.Direction == Direction.East )
			{
				return int.Parse(selectedLinoleum.name);
			}
			else if( posData.Direction == Direction.South )				// 왼쪽벽 갯수 + selectedLinoleum 번호
			{
				int leftWallCount = houseInterior.GetGameObject().transform.Find( "Indoor/left_wall" ).childCount;
				int slot = short.Parse(selectedLinoleum.name) + leftWallCount;
				return slot;
			}
			else if( posData.Direction == Direction.West )				// 왼쪽벽 갯수 + 앞쪽벽 갯수 + selectedLinoleum 번호
			{
				int leftWallCount = houseInterior.GetGameObject().transform.Find( "Indoor/left_wall" ).childCount
									+ houseInterior.GetGameObject().transform.Find( "Indoor/front_wall" ).childCount;
				int slot = short.Parse(selectedLinoleum.name) + leftWallCount;
				return slot;
			}
		}

		return 0;	// 못찾으면 0
	}

	int FindPartitionSlot()		// 파티션 번호 찾기
	{
		GameObject selectedLinoleum = null;
		float minDistance = 10.0f;
		HouseInteriorController houseInterior = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
		if( houseInterior == null || houseInterior.GetGameObject() == null )
		{
			return 0;
		}
		Transform floorGroup = houseInterior.GetGameObject().transform.Find( "Indoor/partition" );

		// The check point is nudged 0.3 off the tile, +y for South and −x for East. Tile (4,7)
		// facing South checks (4, 7.3) against each partition child's local position; collider
		// centres are not used here.
		Vector2 partitionCheckPos = new Vector2( posData.GridPos.gridX, posData.GridPos.gridY );
		if( posData.Direction == Direction.South )
		{
			partitionCheckPos += new Vector2( 0.0f, 0.3f );
		}
		else if( posData.Direction == Direction.East )
		{
			partitionCheckPos -= new Vector2( 0.3f, 0.0f );
		}

		for( int i=0; i < floorGroup.childCount; ++i )
		{
			Transform transform = floorGroup.GetChild(i);
			float distance = Vector2.Distance(partitionCheckPos, new Vector2( transform.localPosition.x, transform.localPosition.z ) );

			if( distance < minDistance )
			{
				selectedLinoleum = transform.gameObject;
				minDistance = distance;
			}
		}

		if( selectedLinoleum != null )
		{
			return int.Parse(selectedLinoleum.name);
		}

		return 0;
	}

	#region 배치. 확인창 ok, 바닥 채우기 ok
	/// <summary>
	/// A purchase is attempted only in store mode for an item missing from storage. The price is
	/// read in the order crystal, coin, heart, and the first nonzero one is used. With enough
	/// balance, a buy request is sent with SetPlaceProp on success and CancelPlace on failure. If
	/// all three prices are 0, nothing happens.
	/// </summary>
	public void OkPlace()
	{
		StorageFurnitureItemData furnitureData = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureStorage.GetItem( targetRefId );
		if( isStoreMode && furnitureData == null )
		{
			// This local shadows the furnitureRef field and reads the row fresh from the blueprint
			// table.
			QuavaRix.Blueprint.Furniture furnitureRef = BlueprintStorage.Instance.Tables.Furniture[ targetRefId ];
			if( furnitureRef == null )
			{
				return;
			}

			if( furnitureRef.BoardShopCrystal != 0 )
			{
				if( furnitureRef.BoardShopCrystal <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								SetPlaceProp();
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					// Short on crystals: the diamond shop opens, its cancel leads to CancelPlace,
					// and its ack does nothing.
					DiamondShopWidget diamondWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
					if( diamondWidget != null )
					{
						diamondWidget.ackHandler = () => { };
						diamondWidget.cancelHandler = () =>
						{
							CancelPlace();
						};
					}
				}
			}
			else if( furnitureRef.BoardShopCoin != 0 )
			{
				if( furnitureRef.BoardShopCoin <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								SetPlaceProp();
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					// Short on coins: a crystal payment prompt for the coin price appears.
					// Accepting it sends the same buy request; declining it cancels.
					GameObject go = GetUIStateHostage();
					ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, furnitureRef.BoardShopCoin, 0,
							GOAction.New( go ).OnLive(
								() =>
								{
									NetworkHelper.SendFurnitureItemBuy( targetRefId,
										GOAction.New( go ).OnLive(
											() =>
											{
												SetPlaceProp();
											}
										),
										GOAction.New( go ).OnLive(
											() =>
											{
												CancelPlace();
											}
										)
									);
								}
							),
							GOAction.New().OnLive(
								() =>
								{
									CancelPlace();
								}
							),
							0
					);
				}
			}
			else if( furnitureRef.BoardShopHeart != 0 )
			{
				if( furnitureRef.BoardShopHeart <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								SetPlaceProp();
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					// Short on hearts: the mode is left directly, without offering any payment.
					CancelPlace();
				}
			}
		}
		else
		{
			SetPlaceProp();
		}
	}

	/// <summary>
	/// The input target is cleared only when a piece exists. Store mode returns to the prop store
	/// view, and otherwise the mode switches to the indoor ready state.
	/// </summary>
	public void CancelPlace()
	{
		if( targetObj != null )
		{
			ManagerBase<InputManager>.Instance.SetParams( null, GetMaxTouchDistance(), GetTouchLayerMask() );
		}

		if( isStoreMode )
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView( "Prop Store Widget", GUIViewOption.Default, null );
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorReady());
		}
	}

	/// <summary>
	/// Uses the same purchase ladder as OkPlace, but a successful buy fills every floor slot. An
	/// owned item, or any item outside store mode, sends the fill, hides the cube grid and exits at
	/// once.
	/// </summary>
	public void FillLinoleum()
	{
		StorageFurnitureItemData furnitureData = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureStorage.GetItem( targetRefId );
		if( isStoreMode && furnitureData == null )
		{
			QuavaRix.Blueprint.Furniture furnitureRef = BlueprintStorage.Instance.Tables.Furniture[ targetRefId ];
			if( furnitureRef == null )
			{
				return;
			}

			if( furnitureRef.BoardShopCrystal != 0 )
			{
				if( furnitureRef.BoardShopCrystal <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								NetworkHelper.SendLinoleumAddAll( targetRefId );
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					DiamondShopWidget diamondWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
					if( diamondWidget != null )
					{
						diamondWidget.ackHandler = () => { };
						diamondWidget.cancelHandler = () =>
						{
							CancelPlace();
						};
					}
				}
			}
			else if( furnitureRef.BoardShopCoin != 0 )
			{
				if( furnitureRef.BoardShopCoin <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								NetworkHelper.SendLinoleumAddAll( targetRefId );
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					GameObject go = GetUIStateHostage();
					ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, furnitureRef.BoardShopCoin, 0,
							GOAction.New( go ).OnLive(
								() =>
								{
									NetworkHelper.SendFurnitureItemBuy( targetRefId,
										GOAction.New( go ).OnLive(
											() =>
											{
												NetworkHelper.SendLinoleumAddAll( targetRefId );
											}
										),
										GOAction.New( go ).OnLive(
											() =>
											{
												CancelPlace();
											}
										)
									);
								}
							),
							GOAction.New( go ).OnLive(
								() =>
								{
									CancelPlace();
								}
							),
							0
					);
				}
			}
			else if( furnitureRef.BoardShopHeart != 0 )
			{
				if( furnitureRef.BoardShopHeart <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								NetworkHelper.SendLinoleumAddAll( targetRefId );
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					CancelPlace();
				}
			}
		}
		else
		{
			NetworkHelper.SendLinoleumAddAll( targetRefId );
			placementCubeGrid.gameObject.SetActive(false);

			CancelPlace();
		}
	}

	/// <summary>
	/// Mirrors FillLinoleum, sending the wall-wide wallpaper fill instead.
	/// </summary>
	public void FillWallPaper()
	{
		StorageFurnitureItemData furnitureData = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureStorage.GetItem( targetRefId );
		if( isStoreMode && furnitureData == null )
		{
			QuavaRix.Blueprint.Furniture furnitureRef = BlueprintStorage.Instance.Tables.Furniture[ targetRefId ];
			if( furnitureRef == null )
			{
				return;
			}

			if( furnitureRef.BoardShopCrystal != 0 )
			{
				if( furnitureRef.BoardShopCrystal <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								NetworkHelper.SendWallPaperAddAll( targetRefId );
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					DiamondShopWidget diamondWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
					if( diamondWidget != null )
					{
						diamondWidget.ackHandler = () => { };
						diamondWidget.cancelHandler = () =>
						{
							CancelPlace();
						};
					}
				}
			}
			else if( furnitureRef.BoardShopCoin != 0 )
			{
				if( furnitureRef.BoardShopCoin <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								NetworkHelper.SendWallPaperAddAll( targetRefId );
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					GameObject go = GetUIStateHostage();
					ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, furnitureRef.BoardShopCoin, 0,
							GOAction.New( go ).OnLive(
								() =>
								{
									NetworkHelper.SendFurnitureItemBuy( targetRefId,
										GOAction.New( go ).OnLive(
											() =>
											{
												NetworkHelper.SendWallPaperAddAll( targetRefId );
											}
										),
										GOAction.New( go ).OnLive(
											() =>
											{
												CancelPlace();
											}
										)
									);
								}
							),
							GOAction.New( go ).OnLive(
								() =>
								{
									CancelPlace();
								}
							),
							0
					);
				}
			}
			else if( furnitureRef.BoardShopHeart != 0 )
			{
				if( furnitureRef.BoardShopHeart <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart )		// 구매 요청
				{
					NetworkHelper.SendFurnitureItemBuy( targetRefId,
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								NetworkHelper.SendWallPaperAddAll( targetRefId );
							}
						),
						GOAction.New( GetUIStateHostage() ).OnLive(
							() =>
							{
								CancelPlace();
							}
						)
					);
				}
				else
				{
					CancelPlace();
				}
			}
		}
		else
		{
			NetworkHelper.SendWallPaperAddAll( targetRefId );
			placementCubeGrid.gameObject.SetActive(false);

			CancelPlace();
		}
	}
	#endregion

	// 방향 회전
	public void UpdateDir()
	{
		if( posData == null)
		{
			return;
		}

		Direction newDirection = Direction.Undefined;

		// South and Undefined turn to East, and East turns back to South. Each case also sets
		// autoPlaceDir perpendicular to the new facing. Any other facing gets Undefined, and
		// autoPlaceDir is left as it was.
		switch( posData.Direction )
		{
		case Direction.Undefined:
		case Direction.South:
			newDirection = Direction.East;
			autoPlaceDir = Direction.South;
			break;
		case Direction.East:
			newDirection = Direction.South;
			autoPlaceDir = Direction.East;
			break;
		}

		// The logic position is read before the direction changes, so the rotated pivot offset for
		// the new direction is added to the old anchor.
		Vector2 currentLogicPos = posData.GetLogicPos();
		posData.SetDirection( newDirection );

		Vector2 placePos = currentLogicPos + posData.GetRotatedPivotOffset();
		posData.SetGridPos( new GridPos( placePos ) );

		UpdatePos( posData.GridPos );

		ShowMoveIndoor(furnitureRef.Type == FurnitureType.Partition, false, isPlaceable, false, false, furnitureRef.Type == FurnitureType.Linoleum, furnitureRef.Type == FurnitureType.Wallpaper, furnitureRef.Type == FurnitureType.Partition);
	}

	#region 자동 배치
	void SetPlaceProp()		// 배치
	{
		// touchExcludes is emptied even when the piece is not placeable and the method returns
		// early.
		touchExcludes.Clear();

		if( !isPlaceable )
		{
			return;
		}

		// Both tiles are set to the placed tile, so the next OnTouchEnd measures the drag from
		// this placement.
		lastGridPos = movedGridPos = posData.GridPos;

		int slotNo = 0;

		if( furnitureRef.Type == FurnitureType.Linoleum )		// 번호
		{
			slotNo = FindLinoleumSlot();
			if( slotNo == 0 )
			{
				return;
			}

			// A single-entry replace request is sent for the found slot. SetAutoNextPlace runs
			// only through the success callback, so a failed request leaves the current piece in
			// place.
			NetworkHelper.SendLinoleumReplace( new System.Collections.Generic.List< Linoleum >()
				{
					new Linoleum()
					{
						SlotNo = (short)slotNo,
						FurnitureRef = targetRefId
					}
				}, 
				GOAction.New( GetUIStateHostage() ).OnLive( 
					() =>
					{
						SetAutoNextPlace((short)slotNo);
					}
				)
			);
		}
		else if( furnitureRef.Type == FurnitureType.Wallpaper )
		{
			slotNo = FindWallpaperSlot();
			if( slotNo == 0 )
			{
				return;
			}

			NetworkHelper.SendWallpaperReplace( new System.Collections.Generic.List< WallPaper >()
				{
					new WallPaper()
					{
						SlotNo = (short)slotNo,
						FurnitureRef = targetRefId
					}
				}, 
				GOAction.New( GetUIStateHostage() ).OnLive( 
					() =>
					{
						SetAutoNextPlace((short)slotNo);
					}
				)
			);
		}
		else if( furnitureRef.Type == FurnitureType.Partition )
		{
			slotNo = FindPartitionSlot();
			if( slotNo == 0 )
			{
				return;
			}

			NetworkHelper.SendPartitionReplace( new System.Collections.Generic.List< Partition >()
				{
					new Partition()
					{
						SlotNo = (short)slotNo,
						FurnitureRef = targetRefId
					}
				}, 
				GOAction.New( GetUIStateHostage() ).OnLive( 
					() =>
					{
						SetAutoNextPlace((short)slotNo);
					}
				)
			);

			// Only partitions clear the input target right after sending. The next
			// CreatePlaceTarget sets a new target again.
			ManagerBase<InputManager>.Instance.SetParams( null, GetMaxTouchDistance(), GetTouchLayerMask() );
		}

	}

	void SetAutoNextPlace( short slotNo )		// 다음 배치 자동으로.
	{
		// 성공했으면,

		UnityEngine.Object.Destroy (targetObj);

		GridPos newGridPos = new GridPos();
		if( furnitureRef.Type == FurnitureType.Linoleum )		// Linoleum
		{
			newGridPos = FindAutoDirGrid();

			// Up to four tries: while the candidate tile is missing or not movable, autoPlaceDir
			// rotates and a new candidate is taken. After a success the remaining passes change
			// nothing. If all four fail, the last candidate is still used, and UpdatePos then
			// marks it not placeable.
			for( int i=0; i < 4; ++i )
			{
				Grid grid = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );
				if( grid == null || !ManagerBase<GridSystem>.Instance.IsMovable( false, grid.GridX, grid.GridY ) )
				{
					autoPlaceDir = MathFunctions.GetNextDirection( autoPlaceDir );
					newGridPos = FindAutoDirGrid();
				}
			}

			CreatePlaceTarget( newGridPos, Direction.South );
		}
		else if( furnitureRef.Type == FurnitureType.Wallpaper )		// wallpaper
		{
			newGridPos = FindAutoWallGrid();
			CreatePlaceTarget( newGridPos, posData.Direction );			// placeDirection 은 갱신됨.
		}
		else if( furnitureRef.Type == FurnitureType.Partition )		// partition
		{
			newGridPos = FindAutoPartitionGrid();
			CreatePlaceTarget( newGridPos, posData.Direction );			// placeDirection 은 갱신됨.
		}

		ShowMoveIndoor(furnitureRef.Type == FurnitureType.Partition, false,
			isPlaceable, false, false, furnitureRef.Type == FurnitureType.Linoleum, furnitureRef.Type == FurnitureType.Wallpaper, furnitureRef.Type == FurnitureType.Partition );
	}

	/// <summary>
	/// Example: from (3,5) with East the result is (2,5), and with South it is (3,6).
	/// </summary>
	GridPos FindAutoDirGrid()		// 다음 위치 찾기
	{
		GridPos newGridPos = posData.GridPos;

		switch( autoPlaceDir )
		{
		case Direction.South:
			++newGridPos.gridY;

			break;
		case Direction.North:
			--newGridPos.gridY;

			break;
		case Direction.East:
			--newGridPos.gridX;

			break;
		case Direction.West:
			++newGridPos.gridX;

			break;
		}

		return newGridPos;
	}

	GridPos FindAutoWallGrid()		// 다음 벽지 위치 찾기
	{
		GridPos newGridPos = posData.GridPos;

		// The piece moves one tile along autoPlaceDir. If that tile is outside the area, the step
		// is undone and the walk turns instead. At the South end it faces North and heads North;
		// at the North end it faces North and heads West; at the East end it faces West and heads
		// South; at the West end it faces East and heads South.
		switch( autoPlaceDir )
		{
		case Direction.South:
			++newGridPos.gridY;

			Grid gridSouth = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridSouth == null || !ManagerBase<GridSystem>.Instance.IsInArea( false, gridSouth.GridX, gridSouth.GridY ) )
			{
				--newGridPos.gridY;
				posData.SetDirection( Direction.North );
				autoPlaceDir = Direction.North;
			}
			break;
		case Direction.North:
			--newGridPos.gridY;

			Grid gridNorth = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridNorth == null || !ManagerBase<GridSystem>.Instance.IsInArea( false, gridNorth.GridX, gridNorth.GridY ) )
			{
				++newGridPos.gridY;
				posData.SetDirection( Direction.North );
				autoPlaceDir = Direction.West;
			}
			break;
		case Direction.East:
			--newGridPos.gridX;

			Grid gridEast = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridEast == null || !ManagerBase<GridSystem>.Instance.IsInArea( false, gridEast.GridX, gridEast.GridY ) )
			{
				++newGridPos.gridX;
				posData.SetDirection( Direction.West );
				autoPlaceDir = Direction.South;
			}
			break;
		case Direction.West:
			++newGridPos.gridX;
				
			Grid gridWest = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridWest == null || !ManagerBase<GridSystem>.Instance.IsInArea( false, gridWest.GridX, gridWest.GridY ) )
			{
				--newGridPos.gridX;
				posData.SetDirection( Direction.East );
				autoPlaceDir = Direction.South;
			}
			break;
		}

		return newGridPos;
	}

	GridPos FindAutoPartitionGrid()		// 다음 벽위치 찾기
	{
		GridPos newGridPos = posData.GridPos;

		// The piece moves one tile along autoPlaceDir, keeping the current facing. If the new tile
		// is not a partition tile for that facing, it jumps two back and reverses direction.
		// Example: heading South from gridY 4 with 5 invalid gives gridY 3 and North.
		switch( autoPlaceDir )
		{
		case Direction.South:
			++newGridPos.gridY;

			Grid gridSouth = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridSouth == null || !ManagerBase<GridSystem>.Instance.IsIndoorPartitionGrid( gridSouth.GridX, gridSouth.GridY, posData.Direction ) )
			{
				newGridPos.gridY -=2;
				autoPlaceDir = Direction.North;
			}
			break;
		case Direction.North:
			--newGridPos.gridY;

			Grid gridNorth = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridNorth == null || !ManagerBase<GridSystem>.Instance.IsIndoorPartitionGrid( gridNorth.GridX, gridNorth.GridY, posData.Direction ) )
			{
				newGridPos.gridY +=2;
				autoPlaceDir = Direction.South;
			}
			break;
		case Direction.East:
			--newGridPos.gridX;

			Grid gridEast = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridEast == null || !ManagerBase<GridSystem>.Instance.IsIndoorPartitionGrid( gridEast.GridX, gridEast.GridY, posData.Direction ) )
			{
				newGridPos.gridX +=2;
				autoPlaceDir = Direction.West;
			}
			break;
		case Direction.West:
			++newGridPos.gridX;

			Grid gridWest = ManagerBase<GridSystem>.Instance.GetGrid( false, newGridPos );

			if( gridWest == null || !ManagerBase<GridSystem>.Instance.IsIndoorPartitionGrid( gridWest.GridX, gridWest.GridY, posData.Direction ) )
			{
				newGridPos.gridX -=2;
				autoPlaceDir = Direction.East;
			}
			break;
		}

		return newGridPos;
	}
	#endregion
}
