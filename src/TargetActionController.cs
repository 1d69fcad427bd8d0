/*
 * Keeps the registry of target actions and decides which of them a tapped object offers. Reset
 * fills the list in a fixed order that acts as priority. QueryAvailableActions runs each action's
 * FilterTarget and UpdateTarget on the target, then returns a single RunAsDefault action or the
 * Active and Inactive ones for the menu. Claimed actions are replaced by fresh instances so their
 * stored context survives. OnSelect shows the menu and points the camera, OnClick hides it and
 * runs the chosen action, OnDeselect rebuilds the list, and long presses pick a placement state by
 * identifier type.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;

public class TargetActionController
{
    //사용가능한 모든 액션을 담을 리스트
    private List<ITargetAction> actions = new List<ITargetAction>();

    //Target Touch Down(null) or Target Touch Press(클릭했을 때 아이콘 객체 정보를 가져온다(State Flag, Identity 객체)) 후, 
    //flag에 따라, InputTarget으로 변환후, Target(IconObject 원본)을 전달함
    private List<ITargetAction> availActions = new List<ITargetAction>();
    /// <summary>
    /// Cleared at the start of each query that passes the touch check, then filled by it for
    /// callers to read afterwards.
    /// </summary>
    public List<ITargetAction> AvailiableActions { get { return availActions; } }

    /// <summary>
    /// Order matters because a query takes the first RunAsDefault found while nothing is collected
    /// yet. AquariumActionReward precedes AquariumActionSelect, so a full reward wins over plain
    /// selection. If the reward is not default and Enter or Upgrade turns Active, the later Select
    /// default is ignored and the menu is shown.
    /// </summary>
    public void Reset()
    {
        actions.Clear();

        // Friend
        actions.Add(new FriendActionInfo());
		actions.Add(new FriendOneToOneChat ());
        actions.Add(new FriendActionTrade());

        // Dweller
        actions.Add(new NpcActionDwellerInfo());
        actions.Add(new NpcActionDwellerMission());
        actions.Add(new NpcActionDwellerOrder());
        actions.Add(new NpcActionVisitorActionReward());

        //Npc
        actions.Add(new NpcActionTimeTalk()); 
        actions.Add(new NpcActionTalk());
        actions.Add(new NpcActionDpRefresh());
        actions.Add(new NpcActionMakeover());

        // House(Residential Building)
        actions.Add(new HouseActionUpgrade());
        actions.Add(new HouseActionEnter());
        actions.Add(new HouseActionSelect());

        // Slot Building
        actions.Add(new SlotBuildingActionRepair());
        actions.Add(new DockActionShipStuff());
        actions.Add(new SlotBuildingActionSelect());
        actions.Add(new DeliveryPotActionShipStuff());

        // Shop
        actions.Add(new ShopActionEnter());
        actions.Add(new ShopActionUpgrade());
        actions.Add(new ShopActionRepair());
        actions.Add(new ShopActionSelect());

        // Aquarium
        actions.Add(new AquariumActionReward());
        actions.Add(new AquariumActionEnter());
        actions.Add(new AquariumActionUpgrade());
        actions.Add(new AquariumActionSelect());
        actions.Add(new AquariumTankActionSelect());
        actions.Add(new AquariumToolActionSelect());
        actions.Add(new AquariumTankActionFeed());

        // Laboratory
        actions.Add(new LaboratoryActionSelect());

        // BeatuyShop
        actions.Add(new BeautyShopActionEnter());
        actions.Add(new BeautyShopActionUpgrade());
        actions.Add(new BeautyShopActionRepair());
        actions.Add(new BeautyShopActionSelect());

        // Shellfish
        actions.Add(new ShellfishGather());

        // WildAnimal
        actions.Add(new WildAnimalSelect());
			
		//Warehouse
		actions.Add(new WarehouseActionSelect());

        // Letter
        actions.Add(new LetterActionSelect());
        actions.Add(new LetterAdvertActionSelect());
        actions.Add(new PackageActionSelect());

        // Posy
        actions.Add(new PosyActionSelect());

        // Site
        actions.Add(new SiteActionSelect());

        // Factory
        actions.Add(new FactoryActionSelect());

        // Field Decoration
        actions.Add(new FurnitureAndFieldDecoActionSelect());
        actions.Add(new DisplayActionSelect());

        // Post Box
        actions.Add(new PostBoxActionSelect());

        // Order Board
        actions.Add(new OrderBoardActionSelect());

        // RoadShop
        actions.Add(new RoadShopActionSelect());

        // Roulette
        actions.Add(new RouletteActionSelect());

        // Gacha
        actions.Add(new GachaActionSelect());

        // Bingo Board
        actions.Add(new BingoActionSelect());

        // Fish Guidebook
        actions.Add(new FishGuidebookActionSelect());

        // TalkTree
        actions.Add(new TalktreeAchievementSelect());
        actions.Add(new TalktreeClothCategorySelect());
        actions.Add(new TalktreeFurnitureCategorySelect());
        actions.Add(new TalktreeAllCategorySelect());
        actions.Add(new TalktreeTalkSelect());
        actions.Add(new TalktreeActionSelect());

        // Broken Bridge
        actions.Add(new BrokenBridgeActionSelect());

        // Pond
        actions.Add(new PondActionSelect());

        // Town Name
        actions.Add(new TownNameActionSelect());

        // Warp
        actions.Add(new WarpActionSelect());

        // Event Shop
        actions.Add(new EventShopActionSelect());

        // Name Plate
        actions.Add(new NamePlateActionSelect());

        // Facility
        actions.Add(new FacilityActionSelect());

        // Tree Harvest
        actions.Add(new TreeActionHarvest());
        actions.Add(new TreeActionCut());
        actions.Add(new TreeActionSelect());

        // Farming
        actions.Add(new FarmActionHarvestCrop());
        actions.Add(new FarmActionWaterCrop());
        actions.Add(new FarmActionSelect());

        // Ranch
        actions.Add(new RanchActionFeed());
        actions.Add(new RanchActionGather());
        actions.Add(new RanchActionSelect());

        // Specialty Maker
        actions.Add(new SpecialtyMakerSelect());

    }

    /// <summary>
    /// 인게임 State UIPickOutdoorOnEditingObject에서 사용
    /// </summary>
    public ActionState QueryAvailableActions(Ray inputRay, Vector3 inputScreenPos, PlayerCharacter playerCharacter, ref GameObject target)
    {
        // Untouchable targets or those without TraitTouchable return before the clear, so
        // availActions keeps its previous contents.
        var traitTouchable = target.GetComponent<TraitTouchable>();
        if (traitTouchable == null || !traitTouchable.IsTouchable()) { return ActionState.Unavailable; }
        availActions.Clear();
        for (int i = 0; i < actions.Count; ++i)
        {
            ITargetAction action = actions[i];
            // FilterTarget can replace target by ref. The replacement persists for the remaining
            // actions, and identity is re-read from the current target on each pass.
            Identity identity = target.GetComponent<Identity>();
            action.FilterTarget(ref target, ref identity);
            var state = action.UpdateTarget(new InputTarget
            {
                inputRay = inputRay,
                inputScreenPos = inputScreenPos,
                target = target,
                identity = identity
            });
            // A RunAsDefault result wins only while nothing has been collected: it becomes the
            // sole entry and the method returns at once. Once any Active or Inactive action is
            // gathered, later defaults are skipped.
            if (state == ActionState.RunAsDefault)
            {
                if (availActions.Count == 0)
                {
                    availActions.Clear();
                    availActions.Add(action);
                    // The claimed instance keeps its context in availActions while a fresh
                    // instance takes its slot, so the next query cannot overwrite it.
                    actions[i] = action.New();
                    return ActionState.RunAsDefault;
                }
            }
            else if (state == ActionState.Active || state == ActionState.Inactive)
            {
                availActions.Add(action);
                actions[i] = action.New();
            }
        }
        // Active here means a menu of one or more entries; Unavailable means no action applied.
        return availActions.Count > 0 ? ActionState.Active : ActionState.Unavailable;
    }

    public void OnSelect(GameObject target)
    {
        ShowActionMenuWidget(target);

        Vector3 targetPos = Vector3.zero;
        // Objects with a PhysicalObject supply their own look-at point; others use their transform
        // position.
        if (target.GetComponent<PhysicalObject>() != null)
        {
            // 감실이 뒤로 이동된 집 우선 
            targetPos = target.GetComponent<PhysicalObject>().GetTargetLookAtPosition();
        }
        else
        {
            targetPos = target.transform.position;
        }

        GameManager.Scene.CameraController.SetLookAtTarget(targetPos);
    }

    public void OnDeselect()
    {
        // reset actions because driver object state can be changes
        Reset();
        GameManager.Scene.CameraController.ReleaseLookAtTarget();
        HideActionMenu();
    }

    public void OnClick(ITargetAction action)
    {
        HideActionMenu();
        action.Run();
    }

    /// <summary>
    /// Runs an action without the menu. UpdateTarget is re-run on the given target with no ray,
    /// screen position or FilterTarget call. Run happens only for Active or RunAsDefault, so
    /// Inactive and Unavailable results do nothing.
    /// </summary>
    public void RunAction(ITargetAction action, GameObject target)
    {
        action.UpdateTarget(new InputTarget { target = target, identity = target.GetComponent<Identity>() });
        if (action.State == ActionState.Active || action.State == ActionState.RunAsDefault)
        {
            action.Run();
        }
    }

    /// <summary>
    /// True only when the Target Action Widget exists and reports itself expanded.
    /// </summary>
    public bool IsButtonActive()
    {
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
        if (widget != null && widget.IsExpanded())
        {
            return true;
        }
        return false;
    }

    void ShowActionMenuWidget(GameObject target)
    {
        PlayTargetActionSound(target);
        // BackscreenEmpty is shown together with the menu and is the first widget hidden in
        // HideActionMenu.
        ManagerBase<WidgetManager>.Instance.ShowWidget("Target Action Widget", target.transform);
        ManagerBase<WidgetManager>.Instance.ShowWidget("BackscreenEmpty");
    }

    /// <summary>
    /// Closes the menu along with the crop, fishing rod, lock and construction widgets, such as the
    /// countdown that AquariumActionSelect opens.
    /// </summary>
    public void HideActionMenu()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("BackscreenEmpty");

        ManagerBase<WidgetManager>.Instance.HideWidget("Target Action Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("Crop Seed Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("Crop Info Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("Fishing Rod Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("LevelLock Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("Field Point Lock Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("UnderConstruction Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("LevelLock Widget");
    }

    void PlayTargetActionSound(GameObject target)
    {
        Identity identity = target.GetComponent<Identity>();
        if (identity == null) { return; }

        // SE(유형별)
        IdentifierType idType = identity.instanceID.idType;
        // Only farms with a crop, ranches of the three listed types and factories get a selection
        // sound; other types play none.
        if (idType == IdentifierType.Farm)
        {
            // The instance id is cast to int for the farm lookup, as it is for the ranch lookup
            // below.
            FarmData data = ManagerBase<DataManager>.Instance.GetFarm((int)identity.instanceID.id);
            if (data != null && data.HasCrop())
            {
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Crop-Select", 0.5f, false, target);
            }
        }
        else if (idType == IdentifierType.Ranch)
        {
            RanchData data = ManagerBase<DataManager>.Instance.GetRanch((int)identity.instanceID.id);
            if (data != null)
            {
                switch(data.RanchRef.Type)
                {
                    case QuavaRix.Blueprint.RanchType.Egg:
                        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Ranch-Chicken-Select", 0.7f, false, target);
                        break;
                    case QuavaRix.Blueprint.RanchType.Milk:
                        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Ranch-Cow-Select", 0.7f, false, target);
                        break;
                    case QuavaRix.Blueprint.RanchType.Pork:
                        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Ranch-Pig-Select", 0.7f, false, target);
                        break;
                }
            }
        }
        else if (idType == IdentifierType.Factory)
        {
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Factory-Select", 1.0f, false, target);
        }
    }

    /// <summary>
    /// A long press needs the player's own town and an Identity. Most listed types always qualify.
    /// Houses need the avatar level to reach the HouseEnter permit level, and shops or beauty shops
    /// with a Dummy blueprint are refused, while ones whose data is not found still return true.
    /// </summary>
    public bool CanHandleLongPress(GameObject target)
    {
        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            return false;
        }
        
        var identity = target.GetComponent<Identity>();
        if (identity == null)
        {
            return false;
        }
        switch (identity.instanceID.idType)
        {
            case IdentifierType.Tree:
            case IdentifierType.WareHouse:
            case IdentifierType.Aquarium:
            case IdentifierType.Farm:
            case IdentifierType.Ranch:
            case IdentifierType.FieldDeco:
            case IdentifierType.Factory:
            case IdentifierType.Furniture:
            case IdentifierType.Mannequin:
            case IdentifierType.NamePlate:
            case IdentifierType.Laboratory:
            case IdentifierType.Facility:
            case IdentifierType.SpecialtyMaker:                             //특산물 제조기 기능

                return true;
            case IdentifierType.House:
                // For example, with a permit level of 5, an avatar at level 4 is refused and one
                // at level 5 is allowed.
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.HouseEnter))
                {
                    return false;
                }
                return true;
            case IdentifierType.Shop:
                ShopData shop = ManagerBase<DataManager>.Instance.GetBuilding(identity.instanceID) as ShopData;
                if (shop != null && shop.ShopRef.Dummy)
                {
                    return false;
                }
                return true;
            case IdentifierType.BeautyShop:
                BeautyShopData beautyShop = ManagerBase<DataManager>.Instance.GetBuilding(identity.instanceID) as BeautyShopData;
                if (beautyShop != null && beautyShop.BeautyShopRef.Dummy)
                {
                    return false;
                }
                return true;
        }
        return false;
    }

    /// <summary>
    /// None of CanHandleLongPress's town, level or Dummy checks are repeated here. Furniture and
    /// mannequins go to indoor placement, the other listed types go to outdoor placement, and
    /// unlisted types do nothing.
    /// </summary>
    public void HandleLongPress(GameObject target)
    {
        var identity = target.GetComponent<Identity>();
        if (identity == null)
        {
            return;
        }
        switch (identity.instanceID.idType)
        {
            case IdentifierType.Tree:
            case IdentifierType.House:
            case IdentifierType.Shop:
            case IdentifierType.WareHouse:
            case IdentifierType.Aquarium:
            case IdentifierType.BeautyShop:
            case IdentifierType.Farm:
            case IdentifierType.Ranch:
            case IdentifierType.FieldDeco:
            case IdentifierType.Factory:
            case IdentifierType.NamePlate:
            case IdentifierType.Laboratory:
            case IdentifierType.Facility:
            case IdentifierType.SpecialtyMaker:                                     //특산물 제조기
                ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorSelect(identity, false));
                break;
            case IdentifierType.Furniture:
            case IdentifierType.Mannequin:
                ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorSelect(identity, false));
                break;
        }
    }

    /// <summary>
    /// Returns the first action in the current list with the given button ID, or null.
    /// AquariumActionEnter and BeautyShopActionEnter both use BuildingEnter, so of those two the
    /// aquarium one, listed earlier, is returned.
    /// </summary>
    public ITargetAction GetAction(ActionButtonID id)
    {
        return actions.Find(a => a.ButtonID == id);
    }
}
