/*
 * Runs the UI state in which one furniture item is dragged, rotated and placed inside the house.
 * Enter spawns the placement grid overlays and creates a preview furniture controller with
 * instance id 0 at a ground point under the last touch. Touch handlers then move either the camera
 * or the preview. UpdatePos checks each cell position for placeability and updates the grids.
 * OkPlace checks the price in store mode before SetPlaceProp sends the placement. CancelPlace
 * returns to the store or the ready state. Leave destroys the grids and the preview controllers.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class UIStatePlaceIndoor : UIStatePlaceBase
{
    // ========================================
    // Properties
    // ========================================
    // Member Variables
    private bool            dragWorld;
    /// <summary>
    /// Indoor region grid spawned on Enter and destroyed on Leave.
    /// </summary>
    private GameObject      regionGridObj;

    private PlacementGrid       placementGrid;      //바닥용
    private PlacementCubeGrid   placementCubeGrid;  //벽면설치용
    /// <summary>
    /// Controller of the preview object; its position data is kept in step with posData after every
    /// change.
    /// </summary>
    private FurnitureController     targetCtrl;
    // 타겟
    private IdentifierType targetIdType = IdentifierType.Undefined;
    private int targetRefId = 0;

    // Pos Data
    private PosLogicData posData;
    /// <summary>
    /// Result of the last UpdatePos check; SetPlaceProp sends a placement only when it is true.
    /// </summary>
    private bool isPlaceable = false;
    /// <summary>
    /// Wall furniture and windows snap to the closest wall edge and use hanging height; every other
    /// item sits on the floor grid.
    /// </summary>
    private bool isWallType = false;
    private FurnitureFillterType filterType;
    private bool isCarpetType = false;  //카펫인지 확인
    /// <summary>
    /// Height found by the last placeability check, written by the GridSystem through ref; it
    /// becomes the Z of the sent position.
    /// </summary>
    private float checkHeight = 0.0f;
    /// <summary>
    /// Hanging height for wall items, starting at the top (3.0 minus the object height) and changed
    /// in 0.5 steps by MoveUp and MoveDown.
    /// </summary>
    private float hangingHeight = 0.0f;

    /// <summary>
    /// True when the item comes from the prop store; confirmation then checks and pays the price,
    /// and cancelling goes back to the store.
    /// </summary>
    private bool    isStoreMode; //상점에서 구매한 가구/벽지일경우 다시 확인UI

    // ========================================
    // Constructor
    // ========================================
    public UIStatePlaceIndoor(IdentifierType targetIdType, int targetRefId, Vector3 touchScreenPos, bool isStoreMode = false) : base(UIState.PlaceIndoor)
    {
        this.targetIdType = targetIdType;
        this.targetRefId = targetRefId;

        // The touch position is kept so CalcStartPos can find the world point under it when Enter
        // creates the preview.
        lastTargetDragPos = touchScreenPos;
        this.isStoreMode = isStoreMode;
    }

    // ========================================
    // Implements
    // ========================================
    public override void Enter()
    {
        base.Enter();

        // 기본 위젯 숨김
        ManagerBase<WidgetManager>.Instance.HideWidget("Place Indoor Widget");
        
        // 인풋매니져 설정
        ManagerBase<InputManager>.Instance.SetParams(GetTouchTarget(),
                                                     GetMaxTouchDistance(),
                                                     GetTouchLayerMask());

        // The grids are spawned hidden here because CreatePlaceTarget, called last, shows them and
        // adds them to touchExcludes.
        GameObject obj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid");
        placementGrid = obj.GetComponent<PlacementGrid>();
        placementGrid.gameObject.SetActive(false);
        GameObject objcubeGrid = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementCubeGrid");
        placementCubeGrid = objcubeGrid.GetComponent<PlacementCubeGrid>();
        placementCubeGrid.gameObject.SetActive(false);

        ManagerBase<GridSystem>.Instance.OpenOccupantTexture();

        // 그리드 생성
        regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_IndoorRegionGrid");

        // 배치 타겟 생성
        CreatePlaceTarget();
    }
    public override void Leave()
    {
        ManagerBase<GridSystem>.Instance.CloseOccupantTexture();

        // 그리드
        if (placementGrid != null)
            GameObject.Destroy(placementGrid.gameObject);
        if (placementCubeGrid != null)
            GameObject.Destroy(placementCubeGrid.gameObject);

        GameObject.Destroy(regionGridObj);

        //프리뷰용 가구는 거짓으로 만들기에 별도 삭제처리
        ManagerBase<FurnitureManager>.Instance.DestroyController(new InstanceID(IdentifierType.Furniture, 0));
        ManagerBase<FurnitureManager>.Instance.DestroyController(new InstanceID(IdentifierType.Mannequin, 0));

        base.Leave();
    }
    public override void Update()
    {
        // 젠 텍스쳐 업데이트
        ManagerBase<GridSystem>.Instance.UpdateOccupantTexture();
    }

    /// <summary>
    /// The passed hitObject is replaced by the InputManager's selected object. If it is the preview
    /// or a grid, the touch drags the object; otherwise it drags the camera.
    /// </summary>
    public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        // 터치오브젝트 체크
        hitObject = ManagerBase<InputManager>.Instance.GetSelectedObject();

        // 터치대상 오브젝트이면, 오브젝트를 이동함
        if (hitObject != null && touchExcludes.Contains(hitObject.transform))
        {
            dragWorld = false;
            lastTargetDragPos = screenPos;
        }
        else
        {
            dragWorld = true;
        }
        
        // 카메라 컨트롤 중단
        GameManager.Scene.CameraController.StopCamera();
        
        return InputResult.Override;
    }

    public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
    {
        // Moves under 25 units of drag distance are ignored, so a tap does not shift the camera or
        // the object.
        if( ManagerBase<InputManager>.Instance.TouchDragDistance < 25 )
        {
            return InputResult.Override;
        }

        // 화면이동
        if (dragWorld == true)
        {
            ManagerBase<UIManager>.Instance.DeselectObject();

            PlayerCamera cameraController = Camera.main.GetComponent<PlayerCamera>();
            cameraController.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);
        }
        // 오브젝트 이동
        else
        {
            // 터치위치
            lastTargetDragPos = screenPos;

            // 터치미스
            RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction,
                                                   100.0f, LayerDef.maskForPlaceHang);
            if (hits == null || hits.Length == 0)
                return InputResult.Override;
            
            // 제일 가까운 레이캐스트 선택
            float closestDistance = float.PositiveInfinity;
            Vector3 closestHit    = Vector3.zero;
            // The closest hit is kept, skipping hits on the preview, the grids or their children,
            // so the object is not placed on itself.
            foreach (RaycastHit hit in hits)
            {
                if (hit.transform != null)
                {
                    // 체크제외오브젝트, 인식제외 오브젝트는 무시한다.
                    if (touchExcludes.Find(t => (hit.transform == t) || hit.transform.IsChildOf(t)) != null)
                        continue;
                }

                if (hit.distance < closestDistance)
                {
                    closestDistance = hit.distance;
                    closestHit      = hit.point;
                }
            }

            if (float.IsPositiveInfinity(closestDistance))
                return InputResult.Override;

            GridPos hitPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, closestHit);
            if (isWallType)
            {
                posData.SetGridPos(hitPos);

                UpdatePos(posData.GridPos);

                // 오브젝트의 피벗을 감안한 위치 연산
                closestHit.x -= posData.PivotOffset.X;
                closestHit.z -= posData.PivotOffset.Y;

                Vector2 newLogicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, closestHit);
                Vector2 lastLogicPos = posData.GetLogicPos();
                // For each axis, the component with the smaller magnitude is kept. For example, a
                // new x of -3.5 against a previous 2.0 keeps 2.0, while a new x of 1.2 is kept.
                newLogicPos.x = Mathf.Abs(newLogicPos.x) > Mathf.Abs(lastLogicPos.x) ? lastLogicPos.x : newLogicPos.x;
                newLogicPos.y = Mathf.Abs(newLogicPos.y) > Mathf.Abs(lastLogicPos.y) ? lastLogicPos.y : newLogicPos.y;
                targetCtrl.GetPosData().SetPlacePos(newLogicPos);


                targetCtrl.GetPosData().SetGridPos(posData.GridPos);
                targetCtrl.GetPosData().SetDirection(posData.Direction);

                targetCtrl.UpdatePlacePhysics(true, checkHeight);
            }
            else
            {
                posData.SetGridPos(hitPos);

                Vector2 pivotOffset = posData.GetRotatedPivotOffset();

                // 오브젝트의 피벗을 감안한 위치 연산
                closestHit.x -= pivotOffset.x;
                closestHit.z -= pivotOffset.y;

                Vector2 newLogicPos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, closestHit);

                //스케치북같은 벽걸이형 가구는 회전하지 않은 채로 피벗을 잡아야 하므로 PlacePos를 먼저 처리한다.
                posData.SetPlacePos(newLogicPos);

                UpdatePos(posData.GridPos);
                targetCtrl.GetPosData().SetPlacePos(posData.PlacePos);
                targetCtrl.GetPosData().SetGridPos(posData.GridPos);
                targetCtrl.GetPosData().SetDirection(posData.Direction);

                targetCtrl.UpdatePlacePhysics(true, checkHeight);
            }
        }

        return InputResult.Override;
    }

    /// <summary>
    /// On release, the preview snaps from its free drag position to the grid cell. The move
    /// controls are shown again, and the drag position resets to the screen centre.
    /// </summary>
    public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
    {
        // 완료후 리포지션
        if (targetObj != null)
        {
            targetCtrl.GetPosData().SetGridPos(posData.GridPos);
            targetCtrl.GetPosData().SetDirection(posData.Direction);
            targetCtrl.GetPosData().SetGridPosToPlacePos();

            targetCtrl.UpdatePlacePhysics(true, checkHeight);

            UpdatePos(posData.GridPos);
            ShowMoveIndoor(!isWallType, isWallType, isPlaceable, false, false, false, false, false);
        }

        dragWorld = false;
        // Screen width and height are halved with integer division, so odd sizes round down.
        lastTargetDragPos = new Vector3((Screen.width / 2), Screen.height / 2, 0.0f);

        return InputResult.Override;
    }
    
    // ========================================
    // Functions
    // ========================================
    QuavaRix.GrPos3 CalcStartPos()
    {
        QuavaRix.GrPos3 p = new QuavaRix.GrPos3();

        //drag UI 가  drag 를 시작한 곳과 위치가 다를 수 있기 대문에,
        //screen 좌표를 UI좌표로 변경하여, 화면에 drag 시작된 UI 의 자리를 찾는다.
        Vector2 lastTargetDragUIPos = GUIUtil.ScreenPointToUIScreen(ManagerBase<WidgetManager>.Instance.GetWidth(), lastTargetDragPos.x, lastTargetDragPos.y);

        //시작은 항상  입력저택에서  시작한다.
        //시작할 곳의 Pos 설정을 한다.
        Ray last = new Ray();
        if( isStoreMode )
        {
            last = new Ray( GameManager.Scene.TownCamera.transform.position, GameManager.Scene.TownCamera.transform.forward);
        }
        else
        {
            last = GUIUtil.UIScreenPointToRay(ManagerBase<WidgetManager>.Instance.GetWidth(), lastTargetDragUIPos);
        }

        RaycastHit[] hits = Physics.RaycastAll(last.origin, last.direction,
                                               100f, LayerDef.maskForGround);

        if( hits != null && hits.Length > 0 )
        {
            //제일 가까운 레이캐스트 선택
            float   closestDistance = float.PositiveInfinity;
            Vector3 closestHit      = Vector3.zero;
            foreach (RaycastHit hit in hits)
            {
                if (hit.distance < closestDistance)
                {
                    closestDistance = hit.distance;
                    closestHit      = hit.point;
                }
            }

            // Logic coordinates are cut to short for X and Y, and the hit height is converted for
            // Z.
            Vector2 pos = MathFunctions.GetLogicPosByPhysicPos(false, closestHit);
            p.X = (short)pos.x;
            p.Y = (short)pos.y;
            p.Z = closestHit.y.ToHeightShort();
        }

        return p;
    }

    // 배치 타겟 생성
    void CreatePlaceTarget()
    {
        // Builds the preview from a new FurnitureData facing south at the start position. Here
        // posData is set up, carpet and wall types are detected, and the first UpdatePos call
        // fills isPlaceable and checkHeight.
        QuavaRix.GrPos3 startPos = CalcStartPos();

        //가구 생성
        FurnitureData newData = new FurnitureData();
        newData.Set(new InstanceID(targetIdType, 0), targetRefId);
        newData.SetPos(startPos, QuavaRix.Blueprint.Direction.South);

        FurnitureController newCtrl = ManagerBase<FurnitureManager>.Instance.CreateController(newData);
        targetCtrl = newCtrl;
        targetObj = newCtrl.GetGameObject();

        // 터치반응 제외대상 리스트에 추가
        touchExcludes.Clear();
        if (targetObj != null)
        {
            touchExcludes.Add(targetObj.transform);
        }

        // 배치 그리드 설정
        placementGrid.gameObject.SetActive(true);
        touchExcludes.Add(placementGrid.transform);
        placementCubeGrid.gameObject.SetActive(true);
        touchExcludes.Add(placementCubeGrid.transform);

        targetCtrl.SetOverlayRenderMode(true);

        // Touch input now targets the preview object, so dragging it goes to OnTouchBegin and the
        // object-move path.
        ManagerBase<InputManager>.Instance.SetParams(targetObj, GetMaxTouchDistance(), GetTouchLayerMask());

        // 포지션 계산을 위한 기초 데이터
        checkHeight = 0.0f; //배치 할 수 있는 최대의 높이
        posData = new PosLogicData();
        posData.SetIsOutdoor(false);
        posData.SetGridPos(new GridPos(startPos.X, startPos.Y));
        posData.SetDirection(QuavaRix.Blueprint.Direction.South);
        posData.SetPlacePos(targetCtrl.GetPosData().PlacePos);
        posData.SetSizeOffset(targetCtrl.GetPosData().AreaSize, targetCtrl.GetPosData().PivotOffset);

        filterType = targetCtrl.GetData().FurnitureRef.Fillter;
        // A FurnitureRef with Placement 0 is treated as a carpet and checked without object
        // height.
        isCarpetType = targetCtrl.GetData().FurnitureRef.Placement == 0;
        isWallType = (filterType == FurnitureFillterType.WallFurniture || filterType == FurnitureFillterType.Window);
        // Wall items start as high as possible under the 3.0 ceiling. For example, an object 1.2
        // high starts at 1.8.
        hangingHeight = 3.0f - targetCtrl.GetData().ObjHeight;

        // 포지션 업데이트
        UpdatePos(posData.GridPos);

        // 포지션 정확히 그리드 포지션으로 맞추기
        Vector2 newLogicPos = MathFunctions.GetLogicPosByGridPos(posData.GridPos);
        posData.SetPlacePos(newLogicPos);
        targetCtrl.GetPosData().SetGridPos(posData.GridPos);
        targetCtrl.GetPosData().SetDirection(posData.Direction);
        targetCtrl.GetPosData().SetGridPosToPlacePos();

        targetCtrl.UpdatePlacePhysics(true, checkHeight);

        if( isStoreMode == true )
        {
            ShowMoveIndoor(!isWallType, isWallType, isPlaceable, false, false, false, false, false);
        }
    }

    // 위치 업데이트
    void UpdatePos(GridPos gridPos)
    {
        // Wall items are first moved to the closest indoor wall edge, which also sets their
        // direction. Each type is then checked in its own way, and checkHeight is refreshed
        // through ref. Both grid overlays show the checked area and whether it is placeable.
        posData.SetGridPos(gridPos);
        GridRect area = new GridRect();
        if (isWallType)
        {
            Direction dir = Direction.Undefined;
            GridIndoorPlace res = ManagerBase<GridSystem>.Instance.GetIndoorClosestEdge(
                    posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, ref dir);

			posData.SetGridPos(new GridPos(res.GridX, res.GridY));
            posData.SetDirection(dir);

            area = MathFunctions.GetGridRectBySize(res.GridX, res.GridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());

            isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceableIndoorHangable(area, targetCtrl.GetData().ObjHeight, hangingHeight, ref checkHeight);
        }
        else
        {
            area = MathFunctions.GetGridRectBySize(posData.GridPos.gridX,
                                                   posData.GridPos.gridY,
                                                   posData.Direction,
                                                   posData.AreaSize,
                                                   posData.PivotOffset.ToUnityVector2());

            if (isCarpetType)
                isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceableIndoorCarpet(area);
            else
                isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceableIndoor(area, targetCtrl.GetData().ObjHeight, ref checkHeight);
        }

        placementGrid.SetArea(area, checkHeight, isPlaceable, true);
        placementCubeGrid.SetArea(area, targetCtrl.GetData().ObjHeight, checkHeight, isPlaceable, true);
    }

    // 프롭 설치
    void SetPlaceProp()
    {
        // 터치반응 제외대상 리스트 삭제
        touchExcludes.Clear();

        // 성공시
        if (isPlaceable == true)
        {
            // The interior point total from before placing is kept so the House tooltip can
            // compare it with the new value.
            int beforePoint = ManagerBase<DataManager>.Instance.GetMyHouse().InteriorPoint;

            // 설치FX
            GameManager.SceneMain.StartCoroutine(PlaceFx(posData.AreaSize.Width, new Vector3()));

            //현재위치 동기화
            QuavaRix.GrPos3    temp_ResultPos = new QuavaRix.GrPos3();
                            temp_ResultPos.X = posData.GetGrPosbyGrid().X;
                            temp_ResultPos.Y = posData.GetGrPosbyGrid().Y;
                            temp_ResultPos.Z = checkHeight.ToHeightShort();

            StorageFurnitureItemData itemData = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureStorage.GetItem( targetRefId );

            if( true == isStoreMode )
            {
                // In store mode, an item the player already has unused copies of is placed
                // directly. Otherwise it is bought first, and placed only in the buy success
                // callback; a failed buy cancels placement.
                if ( ( itemData != null ) && ( itemData.UnusedCount > 0 ) )
                {
                    NetworkHelper.SendDecoItemAdd(targetRefId, temp_ResultPos, posData.Direction, GOAction.New(GetUIStateHostage()).OnLive(() =>
                    {
                        ( ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip House" ) as TooltipHouse ).UpdateView( beforePoint );

                        CancelPlace();
                    }));
                }
                else
                {
                    GameObject      actionHost = GetUIStateHostage();
                    NetworkHelper.SendFurnitureItemBuy(targetRefId, GOAction.New(actionHost).OnLive(() =>
                    {
                        NetworkHelper.SendDecoItemAdd(targetRefId, temp_ResultPos, posData.Direction, GOAction.New(actionHost).OnLive(() =>
                        {
                            ( ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip House" ) as TooltipHouse ).UpdateView( beforePoint );

                            CancelPlace();
                        }));
                    }), GOAction.New( actionHost ).OnLive(()=>
                    {
                        CancelPlace();
                    }));
                }
            }
            else
            {
                NetworkHelper.SendDecoItemAdd(targetRefId, temp_ResultPos, posData.Direction, GOAction.New(GetUIStateHostage()).OnLive(() =>
                {
                    ( ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip House" ) as TooltipHouse ).UpdateView( beforePoint );

                    CancelPlace();
                }));
            }
           
        }

        targetCtrl.SetOverlayRenderMode(false);

        ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
    }

    // 설치 확인
    public void OkPlace()
    {
        if( isStoreMode == true )
        {
            QuavaRix.Blueprint.Furniture   temp_Data = BlueprintStorage.Instance.Tables.Furniture[ targetRefId ];

            if( temp_Data == null )
            {
                return;
            }

            if( temp_Data.BoardShopCrystal != 0 )
            {
                if( temp_Data.BoardShopCrystal <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal )
                {
                    SetPlaceProp();
                }
                else
                {
                    DiamondShopWidget widget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;

                    if ( widget != null )
                    {
                        widget.ackHandler    = () => 
                        {

                        };

                        widget.cancelHandler = () =>
                        {
                            CancelPlace();
                        };
                    }    
                }
            }
            else if( temp_Data.BoardShopCoin != 0 )
            {
                if( temp_Data.BoardShopCoin <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin )
                {
                    SetPlaceProp();
                }
                else
                {
                    ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, temp_Data.BoardShopCoin, 0,
                        GOAction.New( GetUIStateHostage() ).OnLive( () =>
                        {
                            SetPlaceProp();
                        } ),
                        GOAction.New( GetUIStateHostage() ).OnLive( () =>
                        {
                            CancelPlace();
                        })
                   );
                }
            }
            else if( temp_Data.BoardShopHeart != 0 )
            {
                if( temp_Data.BoardShopHeart <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart )
                {
                    SetPlaceProp();
                }
                else
                {
                    //구매재화가 부족하다는 창.
                    CancelPlace();
                }
            }
        }
        else
        {
            SetPlaceProp();
        }
    }

    // 설치 취소
    public void CancelPlace()
    {
        if (targetCtrl != null)
        {
            targetCtrl.SetOverlayRenderMode(false);
            ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
        }
        
        if( isStoreMode == true )
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
        }
        else
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorReady());
        }
    }

    // 방향회전
    public void UpdateDir()
    {
        if (null == posData)
            return;

        QuavaRix.Blueprint.Direction newDir = QuavaRix.Blueprint.Direction.Undefined;

        switch (posData.Direction)
        {
            case QuavaRix.Blueprint.Direction.Undefined:
            case QuavaRix.Blueprint.Direction.South:   newDir = QuavaRix.Blueprint.Direction.West;  break;
            case QuavaRix.Blueprint.Direction.West:    newDir = QuavaRix.Blueprint.Direction.North; break;
            case QuavaRix.Blueprint.Direction.North:   newDir = QuavaRix.Blueprint.Direction.East;  break;
            case QuavaRix.Blueprint.Direction.East:    newDir = QuavaRix.Blueprint.Direction.South; break;
        }
        
        Vector2 prevCenter = posData.GetLogicPos();
        posData.SetDirection(newDir);

        Vector2 offset = posData.GetRotatedPivotOffset();  //회전된 피벗만큼 gridPos는 다시 보정값을 설정해줘야 한다.
        Vector2 newGridPos = prevCenter + offset;
        posData.SetGridPos(new GridPos(newGridPos));

        // 포지션 업데이트
        UpdatePos(posData.GridPos);

        targetCtrl.GetPosData().SetGridPos(posData.GridPos);
        targetCtrl.GetPosData().SetDirection(posData.Direction);
        targetCtrl.UpdatePlacePhysics(false, checkHeight);

        ShowMoveIndoor(!isWallType, isWallType, isPlaceable, false, false, false, false, false);
    }

    /// <summary>
    /// Raises the hang height by 0.5, capped so the top stays at or below 3.0. For example, an
    /// object 1.2 high at 1.8 would reach 2.3 + 1.2 = 3.5, so it stays at 1.8.
    /// </summary>
    public void MoveUp()
    {
        hangingHeight += 0.5f;
        if (hangingHeight + targetCtrl.GetData().ObjHeight > 3.0f)
        {
            hangingHeight = 3.0f - targetCtrl.GetData().ObjHeight;
        }

        // 포지션 업데이트
        UpdatePos(posData.GridPos);

        // 포지션 정확히 그리드 포지션으로 맞추기
        posData.SetGridPosToPlacePos();

        targetCtrl.UpdatePlacePhysics(true, hangingHeight);
    }

    /// <summary>
    /// Lowers the hang height by 0.5, not below 0. After the physics update, it is raised to at
    /// least checkHeight, so later moves start from the lowest height the check allows.
    /// </summary>
    public void MoveDown()
    {
        hangingHeight -= 0.5f;
        if (hangingHeight < 0.0f)
        {
            hangingHeight = 0.0f;
        }

        // 포지션 업데이트
        UpdatePos(posData.GridPos);

        // 포지션 정확히 그리드 포지션으로 맞추기
        posData.SetGridPosToPlacePos();

        targetCtrl.UpdatePlacePhysics(true, hangingHeight);

        // 설치가능한 값보다 물리적으로 더 내려갈수없다.
        hangingHeight = Mathf.Max(hangingHeight, checkHeight);
    }
}
