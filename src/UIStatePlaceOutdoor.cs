/*
 * Runs the outdoor placement mode. A temporary preview of the chosen item is built near the touch
 * point, dragged and rotated over the ground grid, and then either committed by a network request
 * or thrown away. Enter builds the preview through CalcStartPos and CreatePlaceTarget and spawns
 * grid overlays. The touch handlers move either the camera or the preview and call UpdatePos,
 * which recomputes isPlaceable and redraws the placement grid. OkPlace checks price and money, and
 * SetPlaceProp sends the request; for auto-place kinds, SetAutoNextPlace then builds a new preview
 * beside the last one. Leave, CancelPlace and ClearObjects remove what Enter and CreatePlaceTarget
 * created.
 */
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class UIStatePlaceOutdoor : UIStatePlaceBase
{
    /// <summary>
    /// True while the current touch pans the camera instead of dragging the preview. OnTouchBegin
    /// sets it from whether the touched object is in touchExcludes, and OnTouchEnd resets it.
    /// </summary>
    private bool dragWorld;
    /// <summary>
    /// Box collider parented to the preview object so the preview can be touched on the
    /// overlay_touchable layer. It is reused across CreatePlaceTarget calls and destroyed in
    /// ClearObjects.
    /// </summary>
    private GameObject selectedCollider;
    private RegionGrid regionGrid;
    /// <summary>
    /// Second estate overlay, raised 2 units above the first and set to Estate2. Both overlays
    /// exist only when the target is not livestock.
    /// </summary>
    private RegionGrid regionGrid2;
    private PlacementGrid placementGrid;
    /// <summary>
    /// Ranch outline overlays spawned in Enter for livestock placement, one per ranch that can take
    /// the animal. Leave destroys them.
    /// </summary>
    private List<GameObject> ranchGrids = new List<GameObject>();
    private GridObjectController targetCtrl;
    private int targetRefId;
    private IdentifierType targetType;
    /// <summary>
    /// Prices charged in OkPlace and SetAutoPlace. Only the first nonzero one, in crystal, coin,
    /// heart order, is checked. CreatePlaceTarget may overwrite them from reference data.
    /// </summary>
    private int propPriceCoin;
    private int propPriceCrystal;
    private int propPriceHeart;
    private bool isStoreMode;
    /// <summary>
    /// Working position of the preview: cell, logic place position, direction and area. After each
    /// change it is copied into targetCtrl's pos data.
    /// </summary>
    private PosLogicData posData;
    /// <summary>
    /// Result of the last UpdatePos: whether the current rectangle can take the item.
    /// </summary>
    private bool isPlaceable;
    private bool isRotatable;
    private bool isFloorTile;
    /// <summary>
    /// Set for farms, floor-tile-like artifacts and livestock. For these, OkPlace places repeatedly
    /// through SetAutoPlace instead of placing once.
    /// </summary>
    private bool isAutoPlace;
    /// <summary>
    /// Cell of the last committed placement, set in SetPlaceProp. OnTouchEnd compares it with
    /// movedGridPos, the cell at the last touch release, to choose autoPlaceDir.
    /// </summary>
    private GridPos lastGridPos;
    private GridPos movedGridPos;
    /// <summary>
    /// Side on which SetAutoNextPlace puts the next preview relative to the last one. As
    /// FindAutoDirGrid shows, East means decreasing gridX.
    /// </summary>
    private QuavaRix.Blueprint.Direction autoPlaceDir;
    /// <summary>
    /// Ranch found under the preview by UpdatePos for livestock. A value of 0 means none was found
    /// and makes the spot unplaceable.
    /// </summary>
    private long selectedRanchId;
    /// <summary>
    /// Ranch type the animal needs, set in CreatePlaceTarget. Enter and UpdatePos filter ranches by
    /// it.
    /// </summary>
    private RanchType livestockType;
    /// <summary>
    /// Makes ClearObjects destroy the previews only once, until CreatePlaceTarget resets it.
    /// </summary>
    private bool isCleared;
    /// <summary>
    /// Makes the drop sound play only on the first touch release of this state.
    /// </summary>
    private bool playDropSound;
    /// <summary>
    /// Set when OkPlace takes the auto-place path. It stops the move menu from showing on touch
    /// release until the next drag clears it.
    /// </summary>
    private bool isAutoPlaceState;
    /// <summary>
    /// Computed once in Enter: whether the player already owns unplaced copies of this item. When
    /// it is set, SetAutoNextPlace stops as soon as those copies run out instead of buying more.
    /// </summary>
    private bool isUnusedDeco;

    /// <summary>
    /// The touch position is stored as lastTargetDragPos, which CalcStartPos reads in Enter to find
    /// the starting cell. coin, crystal and heart are the prices unless CreatePlaceTarget replaces
    /// them.
    /// </summary>
    public UIStatePlaceOutdoor(int targetRefId, IdentifierType targetType, Vector3 touchScreenPos, int coin, int crystal, int heart, bool isStoreMode = false)
        : base(UIState.PlaceOutdoor)
    {
        this.targetRefId = targetRefId;
        this.targetType = targetType;
        lastTargetDragPos = touchScreenPos;
        propPriceCoin = coin;
        propPriceCrystal = crystal;
        propPriceHeart = heart;
        this.isStoreMode = isStoreMode;
    }

    public override void Enter()
    {
        base.Enter();

        // needUpdate is left unset while a tutorial exists. OnTouchMove follows the same rule.
        if (!ManagerBase<UIManager>.Instance.HasTutorial())
        {
            needUpdate = true;
        }

        ManagerBase<WidgetManager>.Instance.HideWidget("PropSelect Widget");

        // The touch target first comes from the base class. CreatePlaceTarget replaces it with the
        // preview object.
        ManagerBase<InputManager>.Instance.SetParams(GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask());
        // CreatePlaceTarget must run before the livestock branch below, because it sets
        // livestockType, which filters the ranches.
        GrPos startPos = CalcStartPos();
        CreatePlaceTarget(startPos);

        // All three checks use > 0, so an item with no unplaced copies counts as bought rather
        // than owned.
        isUnusedDeco = ((targetType == IdentifierType.FieldDeco && ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) > 0)
            || (targetType == IdentifierType.SpecialtyMaker && ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(targetRefId) > 0)
            || (targetType == IdentifierType.NamePlate && ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) > 0));

        // Non-livestock items get the estate overlays. Livestock only needs outlines of the
        // ranches it could join.
        if (targetType != IdentifierType.Livestock)
        {
            ManagerBase<GridSystem>.Instance.OpenOccupantTexture();
            GameObject regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
            regionGrid = regionGridObj.GetComponent<RegionGrid>();
            regionGrid.gridAttribute = GridAttributes.Estate;

            GameObject regionGridObj2 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
            regionGridObj2.transform.position = new Vector3(0, 2, 0);
            regionGrid2 = regionGridObj2.GetComponent<RegionGrid>();
            regionGrid2.gridAttribute = GridAttributes.Estate2;
        }
        else
        {
            Dictionary<long, RanchData> ranches = ManagerBase<DataManager>.Instance.GetRanches();
            foreach (KeyValuePair<long, RanchData> pair in ranches)
            {
                // Skips ranches of another type, ranches without a live controller, ranches not in
                // Normal state, and full ranches. These are the same tests UpdatePos uses to
                // accept a ranch.
                if (livestockType != pair.Value.RanchRef.Type)
                    continue;

                RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(pair.Key);
                if (ranchCtrl == null)
                    continue;

                if (ranchCtrl.GetData().RanchState != RanchState.Normal)
                    continue;

                if (ranchCtrl.GetData().IsFull())
                    continue;

                PosLogicData posData = ranchCtrl.GetPosData();
                // The rectangle comes from the ranch's cell, direction, size and pivot. The
                // overlay object itself sits at the ground height under the ranch's cell.
                GridRect rect = MathFunctions.GetGridRectBySize(posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());
                GameObject ranchGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RanchRegionGrid");
                float height = MathFunctions.GetRaycastHeightByGridPos(posData.IsOutdoor, posData.GridPos, LayerDef.maskForGround);
                ranchGridObj.transform.position = new Vector3(0, height, 0);
                ranchGrids.Add(ranchGridObj);
                RanchRegionGrid ranchRegionGrid = ranchGridObj.GetComponent<RanchRegionGrid>();
                ranchRegionGrid.gridOccupant = GridOccupants.Ranch;
                ranchRegionGrid.gridRect = rect;
            }
        }
        // Default side for the first auto-placed copy. OnTouchEnd may change it after a drag.
        autoPlaceDir = QuavaRix.Blueprint.Direction.East;
        // Prop effects stay paused for the whole state. Leave resumes them.
        ManagerBase<PropFXManager>.Instance.Pause();
    }
    
    /// <summary>
    /// Destroys the preview controller in every manager CreatePlaceTarget may have used, with the
    /// same 0 passed to the data's Set, so it does not need to know which kind was built.
    /// Building-manager kinds are keyed by an InstanceID built from targetType. Once isCleared is
    /// set, further calls do nothing until the next CreatePlaceTarget.
    /// </summary>
    private void ClearObjects()
    {
        if (isCleared)
            return;

        ManagerBase<FactoryManager>.Instance.DestroyController(0); 
        ManagerBase<FarmManager>.Instance.DestroyController(0);
        ManagerBase<FieldDecoManager>.Instance.DestroyController(0);
        ManagerBase<NamePlateManager>.Instance.DestroyController(0);
        ManagerBase<SpecialtyMakerManager>.Instance.DestroyController(0);
        ManagerBase<FloorTileManager>.Instance.DestroyController(0);
        ManagerBase<RanchManager>.Instance.DestroyController(0);
        ManagerBase<TreeManager>.Instance.DestroyController(0);
        ManagerBase<BuildingManager>.Instance.DestroyController(new InstanceID(targetType, 0));
        ManagerBase<FacilityManager>.Instance.DestroyController(0);
        ManagerBase<LivestockManager>.Instance.DestroyController(0, 0);
        isCleared = true;
        if (selectedCollider != null)
        {
            UnityEngine.Object.Destroy(selectedCollider);
        }
    }
    
    /// <summary>
    /// Removes the overlays created in Enter and CreatePlaceTarget and resumes prop effects. The
    /// preview controllers themselves are removed by ClearObjects, not here.
    /// </summary>
    public override void Leave()
    {
        ManagerBase<GridSystem>.Instance.CloseOccupantTexture();
        if(placementGrid != null)
        {
            UnityEngine.Object.Destroy(placementGrid.gameObject);
            placementGrid = null;
        }

        if (regionGrid != null)
        {
            UnityEngine.Object.Destroy(regionGrid.gameObject);
            regionGrid = null;
        }

        if (regionGrid2 != null)
        {
            UnityEngine.Object.Destroy(regionGrid2.gameObject);
            regionGrid2 = null;
        }

        for(int i = 0; i < ranchGrids.Count; i++)
        {
            UnityEngine.Object.Destroy(ranchGrids[i]);
        }

        ManagerBase<PropFXManager>.Instance.Resume();
        base.Leave();
    }
    
    /// <summary>
    /// The hitObject parameter is replaced by the input manager's selection. Touching the preview
    /// or its placement grid (the touchExcludes) starts an item drag and records the screen
    /// position. Touching anything else pans the camera. Camera motion is stopped in both cases.
    /// </summary>
    public override InputResult OnTouchBegin(UnityEngine.GameObject hitObject, UnityEngine.Ray ray, Vector3 screenPos)
    {
        hitObject = ManagerBase<InputManager>.Instance.GetSelectedObject();
        if (hitObject != null && touchExcludes.Contains(hitObject.transform))
        {
            dragWorld = false;
            lastTargetDragPos = screenPos;
        }
        else
        {
            dragWorld = true;
        }

        GameManager.Scene.CameraController.StopCamera();
        return InputResult.Override;
    }
    
    public override InputResult OnTouchMove(UnityEngine.Ray ray, Vector3 screenPos)
    {
        // Moves shorter than 25 units of drag distance are ignored, so a plain tap never moves the
        // item.
        if (ManagerBase<InputManager>.Instance.TouchDragDistance < 25.0f)
            return InputResult.Override;

        if (dragWorld)
        {
            // Camera panning is blocked in tutorial mode.
            if (ManagerBase<UIManager>.Instance.IsTutorialMode())
                return InputResult.Override;
            PlayerCamera cam = Camera.main.GetComponent<PlayerCamera>();
            cam.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);
            return InputResult.Override;
        }
        
        if (!ManagerBase<UIManager>.Instance.HasTutorial())
        {
            needUpdate = true;
        }

        lastTargetDragPos = screenPos;
        
        // Casts at most 100 units and only against the ground layers.
        RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100.0f, LayerDef.maskForGround);
        if (hits == null || hits.Length == 0)
            return InputResult.Override;
        
        // Keeps the nearest ground hit but skips the placement grid and the dragged item,
        // including their children. Otherwise the ray would land on the item itself. If every hit
        // is excluded, the item stays where it was.
        float dist = float.PositiveInfinity;
        UnityEngine.Vector3 hitPoint = UnityEngine.Vector3.zero;
        foreach (RaycastHit hit in hits)
        {
            if (hit.transform != null && touchExcludes.Find(t => hit.transform == t || hit.transform.IsChildOf(t)) != null)
            {
                continue;
            }

            if (hit.distance >= dist)
            {
                continue;
            }

            dist = hit.distance;
            hitPoint = hit.point;
        }
        if (float.IsPositiveInfinity(dist))
            return InputResult.Override;
        // The cell comes from the hit point together with the current cell. The logic place
        // position is computed separately, from the hit point with the rotated pivot removed.
        GridPos gridPos = MathFunctions.GetDragGridPos(posData.IsOutdoor, posData.GridPos, hitPoint);
        posData.SetGridPos(gridPos);

        // Example: a hit at x 10.5, z 4.0 with a rotated pivot of (0.5, 1.0) becomes 10.0, 3.0
        // before conversion to a logic position.
        Vector2 pivottOffset = posData.GetRotatedPivotOffset();
        hitPoint.x -= pivottOffset.x;
        hitPoint.z -= pivottOffset.y;
        Vector2 placePos = MathFunctions.GetLogicPosByPhysicPos(posData.IsOutdoor, hitPoint);
        posData.SetPlacePos(placePos);

        // UpdatePos recomputes isPlaceable and redraws the grid before the controller is moved, so
        // the menu shown below reflects the new cell.
        UpdatePos(posData.GridPos);

        // The controller gets UpdatePhysics(true) throughout dragging. SetPlaceProp later calls it
        // with false once the item is committed.
        targetCtrl.GetPosData().SetPlacePos(placePos);
        targetCtrl.GetPosData().SetGridPos(posData.GridPos);
        targetCtrl.GetPosData().SetDirection(posData.Direction);
        targetCtrl.UpdatePhysics(true);
        // Any drag leaves the auto-place state, so the move menu shows again.
        isAutoPlaceState = false;
        ShowMoveOutdoor(isRotatable, isPlaceable, false, false);
        return InputResult.Override;
    }
    
    public override InputResult OnTouchEnd(UnityEngine.Ray ray, Vector3 screenPos)
    {
        if (targetObj != null)
        {
            targetCtrl.GetPosData().SetGridPos(posData.GridPos);
            targetCtrl.GetPosData().SetDirection(posData.Direction);
            // Snaps the preview from its free drag position to the position of its cell.
            targetCtrl.GetPosData().SetGridPosToPlacePos();
            targetCtrl.UpdatePhysics(true);

            movedGridPos = posData.GridPos;
            // Chooses the side for the next auto-placed copy from the move since the last
            // placement, testing in this order: x decreased gives East, y increased gives South, y
            // decreased gives North, x increased gives West. Example: last (10,10) and now (8,12)
            // gives East, because the x test comes first even though y also rose.
            if (movedGridPos.gridX != lastGridPos.gridX || movedGridPos.gridY != lastGridPos.gridY)
            {
                if (movedGridPos.gridX < lastGridPos.gridX)
                {
                    autoPlaceDir = QuavaRix.Blueprint.Direction.East;
                }
                else if (movedGridPos.gridY > lastGridPos.gridY)
                {
                    autoPlaceDir = QuavaRix.Blueprint.Direction.South;
                }
                else if (movedGridPos.gridY < lastGridPos.gridY)
                {
                    autoPlaceDir = QuavaRix.Blueprint.Direction.North;
                }
                else if (movedGridPos.gridX > lastGridPos.gridX)
                {
                    autoPlaceDir = QuavaRix.Blueprint.Direction.West;
                }
            }
            // In the T_BuyChicken tutorial step, a drop on an invalid spot is moved onto a
            // matching ranch.
            if (!isPlaceable && ManagerBase<UIManager>.Instance.IsTutorialMode())
            {
                if (ManagerBase<UIManager>.Instance.GetTutorialWhitelist().context == "T_BuyChicken")
                {
                    SetForcePlaceablePos();
                }
            }

            // Only the listed kinds play the drop sound. The flag is set for every kind, so no
            // later release plays it either.
            if (!playDropSound)
            {
                switch (targetType)
                {
                case IdentifierType.Shop:
                case IdentifierType.Aquarium:
                case IdentifierType.BeautyShop:
                case IdentifierType.Ranch:
                case IdentifierType.FieldDeco:
                case IdentifierType.Factory:
                case IdentifierType.NamePlate:
                case IdentifierType.Laboratory:
                case IdentifierType.Facility:
                case IdentifierType.SpecialtyMaker:
                    {
                        ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Object-Drop", 0.8f, false, posData.PlacePos);
                    }
                    break;
                }
                playDropSound = true;
            }
            
            if (!isAutoPlaceState)
            {
                ShowMoveOutdoor(isRotatable, isPlaceable, false, false);
            }
        }
        
        dragWorld = false;
        // Resets the stored drag position to the screen center, using integer halves of the screen
        // size.
        lastTargetDragPos = new Vector3(Screen.width/2, Screen.height/2, 0);
        return InputResult.Override;
    }

    /// <summary>
    /// Moves the preview to the cell of the first ranch of the needed type that has a controller,
    /// and UpdatePos recomputes isPlaceable there. If no such ranch exists, the preview stays where
    /// it was.
    /// </summary>
    private void SetForcePlaceablePos()
    {
        Dictionary<long, RanchData> ranches = ManagerBase<DataManager>.Instance.GetRanches();
        foreach (KeyValuePair<long, RanchData> pair in ranches)
        {
            if (pair.Value.RanchRef.Type == livestockType)
            {
                RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(pair.Value.RanchID);
                if (ranchCtrl == null)
                    continue;

                UpdatePos(ranchCtrl.GetPosData().GridPos);

                targetCtrl.GetPosData().SetGridPos(posData.GridPos);
                targetCtrl.GetPosData().SetGridPosToPlacePos();
                targetCtrl.UpdatePhysics(true);
                break;
            }
        }
    }
    /// <summary>
    /// Finds the starting cell. In store mode the ray goes straight out of the town camera;
    /// otherwise it passes through the stored touch point, converted to UI screen space. The
    /// nearest ground hit within 100 units becomes a logic position. With no hit, grPos is returned
    /// as constructed.
    /// </summary>
    private GrPos CalcStartPos()
    {
        GrPos grPos = new GrPos();
        Vector2 uiScreenPos = GUIUtil.ScreenPointToUIScreen(ManagerBase<WidgetManager>.Instance.GetWidth(), lastTargetDragPos.x, lastTargetDragPos.y);

        Ray ray = new Ray();
        if (isStoreMode)
        {
            ray = new Ray(GameManager.Scene.TownCamera.transform.position, GameManager.Scene.TownCamera.transform.forward);
        }
        else
        {
            ray = GUIUtil.UIScreenPointToRay(ManagerBase<WidgetManager>.Instance.GetWidth(), uiScreenPos);
        }
        RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, 100.0f, LayerDef.maskForGround);
        if (hits != null && hits.Length > 0)
        {
            float dist = float.PositiveInfinity;
            UnityEngine.Vector3 hitPoint = UnityEngine.Vector3.zero;
            foreach (RaycastHit hit in hits)
            {
                if (hit.distance >= dist)
                {
                    continue;
                }

                dist = hit.distance;
                hitPoint = hit.point;
            }
            
            // The position is always converted as outdoor, and the casts to short truncate toward
            // zero: logic (12.7, 5.2) becomes 12, 5, and -1.5 becomes -1.
            UnityEngine.Vector2 placePos = MathFunctions.GetLogicPosByPhysicPos(true, hitPoint);
            grPos.X = (short)placePos.x;
            grPos.Y = (short)placePos.y;
        }
        return grPos;
    }

    /// <summary>
    /// Builds the preview for targetType at grPos facing South, stores its controller, ID and
    /// object, and connects input and the touch box to it. It is called from Enter and again from
    /// SetAutoNextPlace for each follow-up copy, so the per-preview flags are reset first.
    /// </summary>
    private void CreatePlaceTarget(GrPos grPos)
    {
        isCleared = false;
        isFloorTile = false;
        isAutoPlace = false;

        if (targetType == IdentifierType.Factory)
        {
            FactoryData newData = new FactoryData();
            newData.Set(0, targetRefId);
            newData.SetPos(grPos, QuavaRix.Blueprint.Direction.South);
            newData.SetState(FactoryState.Normal, ManagerBase<NetworkManager>.Instance.Now);

            FactoryController ctrl = ManagerBase<FactoryManager>.Instance.CreateController(newData);
            ctrl.Spawn();
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
        }
        else if (targetType == IdentifierType.Ranch)
        {
            RanchData newData = new RanchData();
            newData.Set(0, targetRefId);
            newData.SetPos(grPos, QuavaRix.Blueprint.Direction.South);
            newData.SetState(RanchState.Normal, ManagerBase<NetworkManager>.Instance.Now);

            RanchController ctrl = ManagerBase<RanchManager>.Instance.CreateController(newData);
            ctrl.Spawn();
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
        }
        else if (targetType == IdentifierType.Farm)
        {
            FarmData newData = new FarmData();
            newData.Set(0, targetRefId);
            newData.SetPos(grPos, QuavaRix.Blueprint.Direction.South);
            newData.SetCrop(0, System.DateTime.MinValue);
            FarmController ctrl = ManagerBase<FarmManager>.Instance.CreateController(newData);
            ctrl.Spawn();
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
            isAutoPlace = true;
        }
        else if (targetType == IdentifierType.FieldDeco)
        {
            ArtifactData newData = new ArtifactData();
            newData.Set(0, targetRefId);
            newData.SetPos(new GrPos { X = grPos.X, Y = grPos.Y }, QuavaRix.Blueprint.Direction.South);

            // Floor tiles, fences and waterways go through the floor tile manager and are
            // auto-placed. Other decorations are placed one at a time. Neither path calls Spawn.
            if (newData.ArtifactRef.Type == ArtifactType.FloorTile || 
                newData.ArtifactRef.Type == ArtifactType.Fence ||
                newData.ArtifactRef.Type == ArtifactType.Waterway)
            {
                FloorTileController ctrl = ManagerBase<FloorTileManager>.Instance.CreateController(newData);
                targetCtrl = ctrl;
                targetInstance = ctrl.ID;
                targetObj = ctrl.GetGameObject();
                isFloorTile = true;
                isAutoPlace = true;
            }
            else
            {
                FieldDecoController ctrl = ManagerBase<FieldDecoManager>.Instance.CreateController(newData);
                targetCtrl = ctrl;
                targetInstance = ctrl.ID;
                targetObj = ctrl.GetGameObject();   
            }
            // If an unplaced copy is owned, the prices given to the constructor stay. Otherwise
            // the reference prices apply, and SetPlaceProp buys the item before placing it.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) <= 0)
            {
                propPriceCrystal = newData.ArtifactRef.PriceCrystal;
                propPriceCoin = newData.ArtifactRef.PriceCoin;
                propPriceHeart = newData.ArtifactRef.PriceHeart;    
            }
        }
        else if (targetType == IdentifierType.NamePlate)
        {
            NamePlateData newData = new NamePlateData();
            newData.Set(0, targetRefId);
            newData.SetPos(new GrPos { X = grPos.X, Y = grPos.Y }, QuavaRix.Blueprint.Direction.South);
            newData.SetNamePlateDesc(string.Empty);

            NamePlateController ctrl = ManagerBase<NamePlateManager>.Instance.CreateController(newData);
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();

            if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) <= 0)
            {
                propPriceCrystal = newData.ArtifactRef.PriceCrystal;
                propPriceCoin = newData.ArtifactRef.PriceCoin;
                propPriceHeart = newData.ArtifactRef.PriceHeart;
            }
        }
        else if (targetType == IdentifierType.SpecialtyMaker)
        {
            SpecialtyMakerData newData = new SpecialtyMakerData();
            newData.Set(0, targetRefId);
            newData.SetPos(grPos, QuavaRix.Blueprint.Direction.South);
            SpecialtyMakerController ctrl = ManagerBase<SpecialtyMakerManager>.Instance.CreateController(newData);
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();

            if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(targetRefId) <= 0)
            {
                propPriceCrystal = newData.SpecialtyMakerRef.PriceCrystal;
                propPriceCoin = newData.SpecialtyMakerRef.PriceCoin;
                propPriceHeart = newData.SpecialtyMakerRef.PriceHeart;
            }
        }
        else if (targetType == IdentifierType.Tree)
        {
            TreeData newData = new TreeData();
            newData.Set(0, targetRefId);
            newData.SetGridPos(grPos);
            newData.SetTreeState(TreeState.Growing, System.DateTime.MaxValue, 0);
            TreeController ctrl = ManagerBase<TreeManager>.Instance.CreateController(newData);
            ctrl.Spawn();
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
        }
        else if (targetType == IdentifierType.Livestock)
        {
            LivestockData newData = new LivestockData();
            newData.Set(0, targetRefId, 0, System.DateTime.MaxValue);
            newData.SetPos(grPos);
            // livestockType must be set here, because Enter and UpdatePos read it.
            livestockType = newData.LivestockRef.Type;
            LivestockController ctrl = ManagerBase<LivestockManager>.Instance.CreateController(IdentifierType.Livestock, newData);
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
            isAutoPlace = true;

            // The coin price for livestock is always recomputed, replacing the constructor's coin
            // value. The crystal and heart prices are left as given.
            propPriceCoin = DataHelper.calcCurrentLiveStockPrice(newData.LivestockRef);
        }
        else if (targetType == IdentifierType.Shop)
        {
            ShopData newData = new ShopData();
            newData.Set(0, targetRefId, grPos, QuavaRix.Blueprint.Direction.South);
            ShopController ctrl = ManagerBase<BuildingManager>.Instance.CreateController(newData);
            ctrl.Spawn();
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
        }
        else if (targetType == IdentifierType.Aquarium)
        {
            AquariumData newData = new AquariumData();
            newData.Set(0, targetRefId, grPos, QuavaRix.Blueprint.Direction.South);
            newData.SetBuildingState(ManagerBase<NetworkManager>.Instance.Now, AquariumState.Normal);
            AquariumController ctrl = ManagerBase<BuildingManager>.Instance.CreateController(newData);
            // Aquarium, laboratory and facility previews are spawned only while no controller is
            // stored yet, which means on the first call in this state.
            if (targetCtrl == null)
            {
                ctrl.Spawn();
            }
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
            
        }
        else if (targetType == IdentifierType.Laboratory)
        {
            LaboratoryData newData = new LaboratoryData();
            newData.Set(0, targetRefId, grPos, QuavaRix.Blueprint.Direction.South);
            newData.SetBuildingState(ManagerBase<NetworkManager>.Instance.Now, LaboratoryState.Normal);
            LaboratoryController ctrl = ManagerBase<BuildingManager>.Instance.CreateController(newData);
            if (targetCtrl == null)
            {
                ctrl.Spawn();
            }

            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
        }
        else if (targetType == IdentifierType.Facility)
        {
            FacilityData newData = new FacilityData();
            newData.Set(0, targetRefId);
            newData.SetPos(grPos, QuavaRix.Blueprint.Direction.South);
            newData.SetState(FacilityState.Normal, ManagerBase<NetworkManager>.Instance.Now);

            FacilityController ctrl = ManagerBase<FacilityManager>.Instance.CreateController(newData);
            if (targetCtrl == null)
            {
                ctrl.Spawn();
            }
            targetCtrl = ctrl;
            targetInstance = ctrl.ID;
            targetObj = ctrl.GetGameObject();
        }

        // Overlay rendering stays on until SetPlaceProp or CancelPlace turns it off.
        targetCtrl.SetOverlayRenderMode(true);
        ManagerBase<InputManager>.Instance.SetParams(targetObj, GetMaxTouchDistance(), GetTouchLayerMask());

        // The placement grid is created once and reused for every follow-up preview.
        if (placementGrid == null)
        {
            GameObject placementGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid");
            placementGrid = placementGridObj.GetComponent<PlacementGrid>();
        }
        placementGrid.gameObject.SetActive(true);

        // The excludes are rebuilt for the new preview. SetPlaceProp clears them.
        touchExcludes.Clear();
        if (placementGrid != null)
        {
            touchExcludes.Add(placementGrid.transform);
        }
        if (targetObj != null)
        {
            touchExcludes.Add(targetObj.transform);
        }
        // posData is reset to outdoor, the start cell and South, whatever the data constructor
        // set.
        posData = targetCtrl.GetPosData();
        posData.SetIsOutdoor(true);
        posData.SetGridPos(new GridPos(grPos.X, grPos.Y));
        posData.SetDirection(QuavaRix.Blueprint.Direction.South);
        UpdatePos(posData.GridPos);

        // The logic place position is derived from the cell, and then the controller is snapped to
        // that position.
        UnityEngine.Vector2 placePos = MathFunctions.GetLogicPosByGridPos(posData.GridPos);
        posData.SetPlacePos(placePos);

        targetCtrl.GetPosData().SetGridPos(posData.GridPos);
        targetCtrl.GetPosData().SetDirection(posData.Direction);
        targetCtrl.GetPosData().SetGridPosToPlacePos();
        targetCtrl.UpdatePhysics(true);

        // Farms, livestock, trees and floor-tile-like items cannot be rotated.
        isRotatable = targetInstance.idType != IdentifierType.Farm &&
            targetInstance.idType != IdentifierType.Livestock && 
            targetInstance.idType != IdentifierType.Tree &&
            !isFloorTile;

        if (selectedCollider == null)
        {
            selectedCollider = new GameObject("TouchBox", typeof(BoxCollider));
        }
        selectedCollider.transform.parent = targetObj.transform;
        selectedCollider.transform.localPosition = Vector3.zero;
        // The collider measures Width × max(Width, Height) × Height. For example, an area of 3 by
        // 2 gives a box of 3 × 3 × 2, so its vertical size follows the larger side.
        int size = Mathf.Max((int)targetCtrl.GetPosData().AreaSize.Width, (int)targetCtrl.GetPosData().AreaSize.Height);
        selectedCollider.GetComponent<BoxCollider>().size = new Vector3(targetCtrl.GetPosData().AreaSize.Width, size, targetCtrl.GetPosData().AreaSize.Height);
        selectedCollider.layer = LayerDef.overlay_touchable;

        // In store mode the move menu appears at once. Otherwise it waits for the first touch.
        if (isStoreMode)
        {
            ShowMoveOutdoor(isRotatable, isPlaceable, false, false);
        }
    }
    
    /// <summary>
    /// Sets the cell, builds the item's rectangle from cell, direction, size and pivot, recomputes
    /// isPlaceable, and redraws the placement grid at the ground height under the cell. That height
    /// is clamped to at least -1, so a raycast height of -5 is drawn at -1.
    /// </summary>
    private void UpdatePos(GridPos gridPos)
    {
        posData.SetGridPos(gridPos);
        
        GridRect rect = MathFunctions.GetGridRectBySize(posData.GridPos.gridX, posData.GridPos.gridY, posData.Direction, posData.AreaSize, posData.PivotOffset.ToUnityVector2());
        float height = Mathf.Max(MathFunctions.GetRaycastHeightByGridPos(posData.IsOutdoor, posData.GridPos, LayerDef.maskForGround), -1);

        if (targetType == IdentifierType.Livestock)
        {
            // Livestock is placeable only inside a ranch of its type that is in Normal state and
            // not full. An ID of 0 means no ranch contains the rectangle.
            selectedRanchId = ManagerBase<RanchManager>.Instance.IsInRectRanchId(rect, livestockType);
            RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(selectedRanchId);
            isPlaceable = selectedRanchId != 0 && ranchCtrl != null && ranchCtrl.GetData().RanchState == RanchState.Normal && !ranchCtrl.GetData().IsFull();
            placementGrid.SetArea(rect, height, isPlaceable, true);
        }
        else
        {
            // Other items ask the grid system whether the outdoor rectangle is free.
            isPlaceable = ManagerBase<GridSystem>.Instance.IsPlaceable(posData.IsOutdoor, rect);
            placementGrid.SetArea(rect, height, isPlaceable, true);
        }
    }
    
    /// <summary>
    /// Commits the preview. It first clears touchExcludes, and returns there if the spot is not
    /// placeable. Otherwise it plays the effect and sound, records the cell for the next auto-place
    /// direction, destroys the temporary controller where the kind needs it, and sends the add or
    /// buy request with nextFun as the completion. Finally it takes the preview out of overlay
    /// mode, marks its cells as occupied, and stops input from targeting it.
    /// </summary>
    private void SetPlaceProp(GOAction nextFun)
    {
        touchExcludes.Clear();
        if (!isPlaceable)
        {
            return;
        }
        // The placement effect is sized by the area width.
        GameManager.SceneMain.StartCoroutine(PlaceFx(posData.AreaSize.Width, Vector3.zero));
        lastGridPos = movedGridPos = posData.GridPos;
        PlayPlaceOkaySound();

        // The protocol position is taken before any preview controller is destroyed below.
        GrPos grPos = posData.GetGrPosbyGrid();
        switch (targetInstance.idType)
        {
        case IdentifierType.Factory:
            {
                ManagerBase<FactoryManager>.Instance.DestroyController(0);
                NetworkHelper.SendFactoryAdd(targetRefId, grPos, posData.Direction, nextFun);    
            }
            break;
        case IdentifierType.Farm:
            {
                ManagerBase<FarmManager>.Instance.DestroyController(0);
                NetworkHelper.SendFarmAdd(targetRefId, grPos, nextFun);    
            }
            break;
        case IdentifierType.Ranch:
            {
                ManagerBase<RanchManager>.Instance.DestroyController(0);
                NetworkHelper.SendRanchAdd(targetRefId, grPos, posData.Direction, nextFun);    
            }
            break;
        case IdentifierType.FieldDeco:
            {
                // With an unplaced copy in stock, the item is simply placed. Otherwise it is
                // bought first and placed from the buy's success callback, and a failed buy
                // returns to the basic state. Both callbacks are wrapped with GOAction on the
                // state's host object.
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) > 0)// "인벤토리에 가지고 있는 소품의 수" - "필드에 배치된 수"
                {
                    NetworkHelper.SendFieldDecoAdd(targetRefId, grPos, posData.Direction, nextFun);
                }
                else
                {
                    NetworkHelper.SendArtifactItemBuy(targetRefId, GOAction.New(GetUIStateHostage()).OnLive(() =>
                        {
                            NetworkHelper.SendFieldDecoAdd(targetRefId, grPos, posData.Direction, nextFun);
                        }),
                        GOAction.New(GetUIStateHostage()).OnLive(() =>
                        {
                            ManagerBase<UIManager>.Instance.ChangeToBasicState();
                        }));
                }
                break;
            }
        case IdentifierType.NamePlate:
            {
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) > 0)
                {
                    NetworkHelper.SendNamePlateAdd(targetRefId, grPos, posData.Direction, nextFun);
                }
                else
                {
                    NetworkHelper.SendArtifactItemBuy(targetRefId, GOAction.New(GetUIStateHostage()).OnLive(() =>
                    {
                        NetworkHelper.SendNamePlateAdd(targetRefId, grPos, posData.Direction, nextFun);
                    }),
                    GOAction.New(GetUIStateHostage()).OnLive(() =>
                    {
                        ManagerBase<UIManager>.Instance.ChangeToBasicState();
                    }));
                }
                
                break;
            }
        case IdentifierType.SpecialtyMaker:
            {
                // The request is sent only when an unplaced copy exists. With none, nothing is
                // sent and nextFun is never invoked.
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(targetRefId) > 0)
                {
                    NetworkHelper.SendSpecialtyMakerAdd(targetRefId, grPos, posData.Direction, nextFun);
                }
            }
            break;
        case IdentifierType.Tree:
            {
                ManagerBase<TreeManager>.Instance.DestroyController(0);
                NetworkHelper.SendTreeAdd(targetRefId, grPos, nextFun);
            }
            break;
        case IdentifierType.Livestock:
            {
                ManagerBase<LivestockManager>.Instance.DestroyController(0, 0);
                // The ranch chosen by UpdatePos is narrowed to int for the request.
                NetworkHelper.SendLivestockBuy(targetRefId, (int)selectedRanchId, nextFun);
            }
            break;
        case IdentifierType.Aquarium:
            {
                ManagerBase<BuildingManager>.Instance.DestroyController(new InstanceID(IdentifierType.Aquarium, 0));
                NetworkHelper.SendAquariumAdd(targetRefId, grPos, posData.Direction, nextFun);
            }
            break;
        case IdentifierType.Laboratory:
            {
                ManagerBase<BuildingManager>.Instance.DestroyController(new InstanceID(IdentifierType.Laboratory, 0));
                NetworkHelper.SendLaboratoryAdd(targetRefId, grPos, posData.Direction, nextFun);
            }
            break;
        case IdentifierType.Facility:
            {
                ManagerBase<FacilityManager>.Instance.DestroyController(0);
                NetworkHelper.SendFacilityAdd(targetRefId, grPos, posData.Direction, nextFun);
            }
            break;
        }
        // These run as soon as the request is sent, before any reply arrives.
        targetCtrl.UpdatePhysics(false);
        targetCtrl.SetGridOccupant();
        targetCtrl.SetOverlayRenderMode(false);

        ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
        needUpdate = false;
    }
    
    /// <summary>
    /// Rotates the preview a quarter turn, cycling South or Undefined to West, West to North, North
    /// to East, and East to South. The new cell is the old logic position plus the pivot offset
    /// rotated for the new direction. UpdatePos then rechecks placeability, and the controller is
    /// snapped to the new cell.
    /// </summary>
    public void UpdateDir()
    {
        // This is a public method, so posData may still be unset if it is called before Enter.
        if (posData == null)
            return;

        QuavaRix.Blueprint.Direction direction = QuavaRix.Blueprint.Direction.Undefined;
        switch (posData.Direction)
        {
        case QuavaRix.Blueprint.Direction.South:
        case QuavaRix.Blueprint.Direction.Undefined:
            direction = QuavaRix.Blueprint.Direction.West;
            break;
        case QuavaRix.Blueprint.Direction.West:
            direction = QuavaRix.Blueprint.Direction.North;
            break;
        case QuavaRix.Blueprint.Direction.North:
            direction = QuavaRix.Blueprint.Direction.East;
            break;
        case QuavaRix.Blueprint.Direction.East:
            direction = QuavaRix.Blueprint.Direction.South;
            break;
        }
        
        Vector2 lastPos = posData.GetLogicPos();
        posData.SetDirection(direction);
        Vector2 movePos = lastPos + posData.GetRotatedPivotOffset();
        posData.SetGridPos(new GridPos(movePos));
        UpdatePos(posData.GridPos);

        targetCtrl.GetPosData().SetGridPos(posData.GridPos);
        targetCtrl.GetPosData().SetDirection(posData.Direction);
        targetCtrl.GetPosData().SetGridPosToPlacePos();
        targetCtrl.UpdatePhysics(true);
        ShowMoveOutdoor(isRotatable, isPlaceable, false, false);
    }
    
    /// <summary>
    /// Auto-place kinds go to SetAutoPlace, which places and then continues with a new copy. Items
    /// with all prices at zero are placed directly. Otherwise only the first nonzero price, in
    /// crystal, coin, heart order, is checked against the avatar's money: crystal 0, coin 100,
    /// heart 5 checks only the 100 coins.
    /// </summary>
    public void OkPlace()
    {
        if (isAutoPlace)
        {
            SetAutoPlace();
            isAutoPlaceState = true;
            return;
        }

        if (propPriceCrystal == 0 && propPriceCoin == 0 && propPriceHeart == 0)
        {
            SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
            {
                SucceedPlace();
            }));
        }
        else
        {
            if (propPriceCrystal != 0)
            {
                if (propPriceCrystal <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal)
                {
                    SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                    {
                        SucceedPlace();
                    }));
                }
                else
                {
                    // When crystals are short, the diamond shop opens. Accepting there does
                    // nothing in this state, and cancelling cancels the placement.
                    DiamondShopWidget diamondLackWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
                    if (diamondLackWidget != null)
                    {
                        diamondLackWidget.ackHandler = new Core.Action(() =>
                            {
                            });
                        diamondLackWidget.cancelHandler = new Core.Action(() =>
                            {
                                CancelPlace();
                            });
                    }
                }
            }
            else if (propPriceCoin != 0)
            {
                if (propPriceCoin <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin)
                {
                    SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                    {
                        SucceedPlace();
                    }));
                }
                else
                {
                    // When coins are short, a crystal payment for the coin amount is offered;
                    // accepting places the item and refusing cancels. The host object is read
                    // once, so all three callbacks use the same one.
                    GameObject actionHost = GetUIStateHostage();
                    ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, propPriceCoin, 0,
                        GOAction.New(actionHost).OnLive(() =>
                            {
                                SetPlaceProp(GOAction.New(actionHost).OnLive(() =>
                                    {
                                        SucceedPlace();
                                    }));
                            }),
                        GOAction.New(actionHost).OnLive(() =>
                            {
                                CancelPlace();
                            }));
                }
            }
            else if (propPriceHeart != 0)
            {
                if (propPriceHeart <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart)
                {
                    SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                    {
                        SucceedPlace();
                    }));
                }
                else
                {
                    // When hearts are short, placement is cancelled without a prompt.
                    CancelPlace();
                }
            }
        }
    }
    
    /// <summary>
    /// Turns off overlay mode and input targeting for the preview, signals that field props
    /// changed, and switches to the store widget or back to the ready state. ClearObjects runs
    /// after the state change. SucceedPlace also calls this method after a successful placement
    /// outside tutorials.
    /// </summary>
    public void CancelPlace()
    {
        if (targetCtrl != null)
        {
            targetCtrl.SetOverlayRenderMode(false);
            ManagerBase<InputManager>.Instance.SetParams(null, GetMaxTouchDistance(), GetTouchLayerMask());
        }
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.TOWN_FIELDPROP_CHANGED);
        if (isStoreMode)
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget");
        }
        else
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
        }

        ClearObjects();
    }

    /// <summary>
    /// Outside tutorials, a successful placement ends the state through CancelPlace. In tutorial
    /// mode the whitelist count is decremented and stored. For T_BuyChicken, T_BuyFarm and
    /// T_BuyBakery, a count reaching 0 returns with no state change; in every other case the basic
    /// state is entered. Example: a count of 1 in T_BuyFarm becomes 0, and the state stays.
    /// </summary>
    private void SucceedPlace()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            UIManager.TutorialWhitelistElement element = ManagerBase<UIManager>.Instance.GetTutorialWhitelist();
            element.count--;
            ManagerBase<UIManager>.Instance.SetTutorialWhitelist(element);
            
            if (element.context == "T_BuyChicken" && element.count <= 0)
            {
                return;
            }

            if (element.context == "T_BuyFarm" && element.count <= 0)
            {
                return;
            }

            if (element.context == "T_BuyBakery" && element.count <= 0)
            {
                return;
            }
            
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
        else
        {
            CancelPlace();
        }
    }
    
    /// <summary>
    /// Only livestock plays a placement sound, chosen by the animal's ranch type from the blueprint
    /// table. Other kinds, and other ranch types, play nothing.
    /// </summary>
    private void PlayPlaceOkaySound()
    {
        if (targetInstance.idType == IdentifierType.Livestock)
        {
            QuavaRix.Blueprint.Livestock animal = BlueprintStorage.Instance.Tables.Livestock[targetRefId];
            switch (animal.Type)
            {
            case RanchType.Egg:
                {
                    ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Ranch-Chicken-Select", 0.7f, false, targetObj.transform.position);
                }
                break;
            case RanchType.Milk:
                {
                    ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Ranch-Cow-Select", 0.7f, false, targetObj.transform.position);
                }
                break;
            case RanchType.Pork:
                {
                    ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Ranch-Pig-Select", 0.7f, false, targetObj.transform.position);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Runs the same price checks as OkPlace, but each success continues with SetAutoNextPlace
    /// instead of finishing. On an unplaceable spot it only re-shows the move menu and places
    /// nothing.
    /// </summary>
    private void SetAutoPlace()
    {
        if (isPlaceable)
        {
            if (propPriceCrystal == 0 && propPriceCoin == 0 && propPriceHeart == 0)
            {
                SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                {
                    SetAutoNextPlace();
                }));
            }
            else
            {
                if (propPriceCrystal != 0)
                {
                    if (propPriceCrystal <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal)
                    {
                        SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                        {
                            SetAutoNextPlace();
                        }));
                    }
                    else
                    {
                        DiamondShopWidget diamondLackWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
                        if (diamondLackWidget != null)
                        {
                            diamondLackWidget.ackHandler = new Core.Action(() =>
                                {
                                });
                            diamondLackWidget.cancelHandler = new Core.Action(() =>
                                {
                                    CancelPlace();
                                });
                        }
                    }
                }
                else if (propPriceCoin != 0)
                {
                    if (propPriceCoin <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin)
                    {
                        SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                        {
                            SetAutoNextPlace();
                        }));
                    }
                    else
                    {
                        GameObject actionHost = GetUIStateHostage();
                        ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, propPriceCoin, 0,
                            GOAction.New(actionHost).OnLive(() =>
                            {
                                SetPlaceProp(GOAction.New(actionHost).OnLive(() =>
                                    {
                                        SetAutoNextPlace();
                                    }));
                            }),
                            GOAction.New(actionHost).OnLive(() =>
                            {
                                CancelPlace();
                            }));
                    }
                }
                else if (propPriceHeart != 0)
                {
                    if (propPriceHeart <= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart)
                    {
                        SetPlaceProp(GOAction.New(GetUIStateHostage()).OnLive(() =>
                        {
                            SetAutoNextPlace();
                        }));
                    }
                    else
                    {
                        CancelPlace();
                    }
                }
            }
        }
        else
        {
            ShowMoveOutdoor(isRotatable, isPlaceable, false, false);
        }
    }

    private void SetAutoNextPlace()
    {
        // Except for field decorations, the chain ends once the field count reaches the allowed
        // count; for example, 5 allowed with 5 in the field stops here. In tutorial mode the state
        // returns to basic; otherwise placement is cancelled.
        if (targetType != IdentifierType.FieldDeco && ManagerBase<DataManager>.Instance.GetPropManage().PossibleCount(targetType, targetRefId) <= ManagerBase<DataManager>.Instance.GetPropManage().InFieldCount(targetType, targetRefId))
        {
            if (ManagerBase<UIManager>.Instance.IsTutorialMode())
            {
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
            }
            else
            {
                CancelPlace();
            }
            return;
        }

        // If the chain began with owned unplaced decorations, it ends once they are used up rather
        // than buying more.
        if (isUnusedDeco && ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(targetRefId) == 0)
        {
            CancelPlace();
            return;
        }

        // Starts from the cell next to the last one on autoPlaceDir. In each of four passes, an
        // occupied cell turns the direction with GetNextDirection and recomputes from the same
        // origin. The loop never exits early, and the cell from the final pass is the one used.
        GridPos gridPos = FindAutoDirGrid();
        for (int i = 0; i < 4; i++)
        {
            Grid grid = ManagerBase<GridSystem>.Instance.GetGrid(true, gridPos);
            if (grid.TestOccupant(GridOccupants.Site | GridOccupants.Farm | GridOccupants.Ranch | GridOccupants.Building | GridOccupants.Prop | GridOccupants.Tree | GridOccupants.FloorTile | GridOccupants.Fence))
            {
                autoPlaceDir = MathFunctions.GetNextDirection(autoPlaceDir);
                gridPos = FindAutoDirGrid();
            }
        }
        // A fresh preview is built there, reusing the placement grid and the touch box.
        CreatePlaceTarget(gridPos.ToProtocolPos());
        ShowMoveOutdoor(isRotatable, isPlaceable, false, false);
    }

    /// <summary>
    /// Offsets the current cell by one item footprint toward autoPlaceDir: South adds Height to y,
    /// North subtracts it, East subtracts Width from x, and West adds it. Example: cell (10,5),
    /// area 2 by 3, East gives (8,5). Livestock keeps its cell, so the next animal starts where the
    /// last one stood.
    /// </summary>
    private GridPos FindAutoDirGrid()
    {
        GridPos gridPos = posData.GridPos;
        if (targetType == IdentifierType.Livestock)
        {
            return posData.GridPos;
        }
        
        switch (autoPlaceDir)
        {
        case QuavaRix.Blueprint.Direction.South:
            {
                gridPos.gridY += posData.AreaSize.Height;
            }
            break;
        case QuavaRix.Blueprint.Direction.North:
            {
                gridPos.gridY -= posData.AreaSize.Height;
            }
            break;
        case QuavaRix.Blueprint.Direction.East:
            {
                gridPos.gridX -= posData.AreaSize.Width;
            }
            break;
        case QuavaRix.Blueprint.Direction.West:
            {
                gridPos.gridX += posData.AreaSize.Width;
            }
            break;
        }
        return gridPos;
    }

    /// <summary>
    /// When a site finishes opening, the estate overlays are rebuilt the same way Enter builds
    /// them, for non-livestock placement only. The method always returns false.
    /// </summary>
    public override bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;
            if (eventType == E_WORLD_EVENT.SITE_OPEN_FINISH)
            {
                if (targetType != IdentifierType.Livestock)
                {
                    if (regionGrid != null)
                    {
                        UnityEngine.Object.Destroy(regionGrid.gameObject);
                        regionGrid = null;
                    }

                    if (regionGrid2 != null)
                    {
                        UnityEngine.Object.Destroy(regionGrid2.gameObject);
                        regionGrid2 = null;
                    }

                    GameObject regionGridObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
                    regionGrid = regionGridObj.GetComponent<RegionGrid>();
                    regionGrid.gridAttribute = GridAttributes.Estate;

                    GameObject regionGridObj2 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RegionGrid");
                    regionGridObj2.transform.position = new Vector3(0, 2, 0);
                    regionGrid2 = regionGridObj2.GetComponent<RegionGrid>();
                    regionGrid2.gridAttribute = GridAttributes.Estate2;
                }
            }
        }
        return false;
    }
}
