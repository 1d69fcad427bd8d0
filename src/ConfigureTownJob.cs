/*
 * Builds the town scene from a TownBag payload as a single job, whose yield return null steps fall
 * on separate frames when it runs on JobManager's coroutine. Do first snapshots the scene being
 * left and calls SwitchToNewSceneContext to register the town data. It then rebuilds the world
 * scene and calls ApplyPayloadToScene and ApplyLivestocks to place buildings, slots, animals, NPCs
 * and fishing state. Most payload pieces are applied at once through JobHelper.Run, while work
 * given to JobHelper.Push waits in JobManager's queue until this job and the rest of its batch
 * have finished. Outdoor arrivals end with the prepare and changed scene events and a fade-in.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using QuavaRix;
using Core;
using Vector3 = UnityEngine.Vector3;

public class ConfigureTownJob : IJob
{
    /// <summary>
    /// Built at the start of Do; its IDs are passed as the previous scene in the outdoor scene
    /// events sent after the new town is set up.
    /// </summary>
    private WorldSceneData prevWorldScene;
    private long townID;
    private AvatarBag avatarBag;
    private TownBag townBag;
    /// <summary>
    /// When true, Do skips the outdoor scene events, SetTownConfigured and the fade-in block.
    /// </summary>
    private bool visitIndoor;
    /// <summary>
    /// Optional; when its pre-scene matches the current town and interior, the avatar returns to
    /// prePos instead of being reset.
    /// </summary>
    private WarpContext warpCtx;

    /// <summary>
    /// A townID of -1 makes the constructor fill townBag through DataHelper.GetNpcTown; any other
    /// ID uses the bag as given.
    /// </summary>
    public ConfigureTownJob(long townID, TownBag townBag, bool visitIndoor, WarpContext warpCtx = null)
    {
        this.townID = townID;
        this.townBag = townBag;
        this.warpCtx = warpCtx;
        this.visitIndoor = visitIndoor;

        if (townID == -1)
        {
            DataHelper.GetNpcTown(townBag);
            this.townBag.RoadShop = townBag.RoadShop;
            this.townBag.NpcTownRoadShopItemList = townBag.NpcTownRoadShopItemList;
        }
    }

    /// <summary>
    /// Registers the new town as the current scene and copies the bag's town-level data into
    /// DataManager's TownData, replacing null lists with empty ones so each list on TownData is
    /// non-null afterwards. Returns the previous town ID, which is read before SetCurrentScene
    /// runs.
    /// </summary>
    private long SwitchToNewSceneContext()
    {
        long prevTownID = ManagerBase<DataManager>.Instance.GetWorldScene().TownID;

        GameManager.SetCurrentScene(townID, InstanceID.InvalidID);
        ManagerBase<DataManager>.Instance.GetGameSession().P2pGroupID = townBag.GroupId;

        TownData town = ManagerBase<DataManager>.Instance.AddTown(townID);
        town.TownCreatedAt = townBag.TownCreatedAt;
        town.AvatarRelation = townBag.AvatarRelation;
        town.Name = townBag.TownName;

        // Dwellers
        town.Dwellers = new List<DwellerData>();
        // Without dweller info the capacity is 0 and the list stays empty; info with a null
        // DwellerList keeps the bag's capacity but adds no dwellers.
        if (townBag.DwellerInfo != null)
        {
            town.DwellerActionCapacity = townBag.DwellerInfo.DwellerActionCapacity;
            if (townBag.DwellerInfo.DwellerList != null)
            {
                for (int i = 0; i < townBag.DwellerInfo.DwellerList.Count; ++i)
                    town.Dwellers.Add(new DwellerData(townBag.DwellerInfo.DwellerList[i]));
            }
        }
        else
        {
            town.DwellerActionCapacity = 0;
        }
        town.DwellerMissions = townBag.DwellerMissionList ?? new List<QuavaRix.DwellerMission>();
        town.DwellerOrders = townBag.DwellerOrderList ?? new List<QuavaRix.DwellerOrder>();

        town.SetPondFishingContest(townBag.PondFishingContest);
        town.ChatGroupState = townBag.ChatGroupState;

        // Road shop
        town.RoadShop = townBag.RoadShop;
        // A present road shop always ends up with a non-null item list, while a missing road shop
        // stays null.
        if (town.RoadShop != null && town.RoadShop.RoadShopItemList == null)
            town.RoadShop.RoadShopItemList = new List<QuavaRix.RoadShopItem>();
        town.NpcRoadShopItems = townBag.NpcTownRoadShopItemList ?? new List<QuavaRix.NpcTownRoadShopItem>();

        // Resident
        if (townBag.Resident != null)
        {
            // SetResident runs before the social preview below, which reads the resident through
            // GetResident.
            ManagerBase<DataManager>.Instance.SetResident(townBag.Resident);

            // A friend entry for the resident is refreshed from the payload when one exists; a
            // resident who is not found as a friend is left alone.
            QuavaRix.FriendPaperItem friend = ManagerBase<DataManager>.Instance.GetFriend().FindFriend(townBag.Resident.AvatarId);
            if (friend != null)
            {
                friend.Relation = townBag.AvatarRelation;
                friend.LevelPoint = townBag.Resident.LevelPoint;
                friend.Nickname = townBag.Resident.Nickname;
            }

            SocialData social = ManagerBase<DataManager>.Instance.GetAvatarSocialInfo(townBag.Resident.AvatarId);
            if (social != null)
                social.SetAvatarPreview(ManagerBase<DataManager>.Instance.GetResident(), ManagerBase<DataManager>.Instance.GetHouse(), town.FavorRef, town.FavorPoint);
        }

        ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.TownRelation, townBag.Relation.ToString());
        ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.TownID, townID.ToString());
        GameManager.SetCurrentTownScenePhase(TownScenePhase.Prepare);

        return prevTownID;
    }

    /// <summary>
    /// Applies the payload to the rebuilt scene in a fixed order: avatar position, outdoor grid,
    /// buildings, field and shellfish slots, animals, mail, NPCs, boats and fishing. Each
    /// JobHelper.Run drains its routine inside this call and ignores its yields, while each
    /// JobHelper.Push is queued and runs after this job ends.
    /// </summary>
    private void ApplyPayloadToScene()
    {
        GameManager.ResetGameMode();

        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

        // prePos is restored only when the warp's pre-scene has the same town and interior IDs as
        // the current world scene; in every other case the avatar is repositioned.
        if (warpCtx != null && ManagerBase<DataManager>.Instance.GetWorldScene().TownID == warpCtx.preScene.TownID && ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID == warpCtx.preScene.InteriorID)
        {
            myAvatar.Position = warpCtx.prePos;
            myAvatar.PositionChanged = true;
        }
        else
        {
            // Reset position to prevent bugs from left over position data 
            // (e.g. exiting from avocado town to shabby town causes the player to stay 
            // in position above where the house would be since the previous position is outside of determining the grid for the shabby town).
            myAvatar.Reposition(false, false, InstanceID.InvalidID, Vector3.zero);
        }
        // Walkable setting of the outdoor scenes
        ManagerBase<GridSystem>.Instance.LoadOutdoor(GameManager.GetMapType());

        // Each building piece is applied only when present; a null entry leaves that part of the
        // scene untouched by this job.
        if (townBag.House != null) JobHelper.Run(Jobs.ApplyHouseInfo(townBag.House));
        if (townBag.ShopList != null) JobHelper.Run(Jobs.ApplyShopInfo(townBag.ShopList));
        if (townBag.WareHouseList != null) JobHelper.Run(Jobs.ApplyWareHouseInfo(townBag.WareHouseList));

        // Extensible Building Objects
        if (townBag.SlotBuildingList != null) JobHelper.Run(Jobs.ApplySlotBuildingInfo(townBag.SlotBuildingList));
        if (townBag.FarmList != null) JobHelper.Run(Jobs.ApplyFarmList(townBag.FarmList));
        if (townBag.RanchList != null) JobHelper.Run(Jobs.ApplyRanchList(townBag.RanchList));
        if (townBag.FieldDecoList != null) JobHelper.Run(Jobs.ApplyFieldDecoList(townBag.FieldDecoList));
        if (townBag.FactoryList != null) JobHelper.Run(Jobs.ApplyFactoryList(townBag.FactoryList));
        if (townBag.Aquarium != null) JobHelper.Run(Jobs.ApplyAquariumInfo(townBag.Aquarium));
        if (townBag.BeautyShop != null) JobHelper.Run(Jobs.ApplyBeautyShopInfo(townBag.BeautyShop));
        if (townBag.TreeList != null) JobHelper.Run(Jobs.ApplyTreeList(townBag.TreeList));
        if (townBag.SpecialtyMakerList != null) JobHelper.Run(Jobs.ApplySpecialtyMakerList(townBag.SpecialtyMakerList));
        if (townBag.NamePlateList != null) JobHelper.Run(Jobs.ApplyNamePlateList(townBag.NamePlateList));
        if (townBag.Laboratory != null) JobHelper.Run(Jobs.ApplyLaboratoryInfo(townBag.Laboratory));
        if (townBag.FacilityList != null) JobHelper.Run(Jobs.ApplyfacilityList(townBag.FacilityList));

        // FieldSlots are already part of the map and are loaded with it, all that remains is to map
        // model objects, which is handled in SiteManager below:
        FieldSlot[] slots = GameManager.Scene.FieldSlot.GetComponentsInChildren<FieldSlot>(true);
        // Registers the scene's FieldSlot components, inactive ones included, in
        // DataManager.FieldSlots under their slotIndex.
        slots.All(a => ManagerBase<DataManager>.Instance.FieldSlots[a.slotIndex] = a);

        // Filled by SiteManager.LoadSlots through ref and then handed to the animal group
        // controller, so the site slots must load before the controller is created.
        List<int> activeSlots = null;
        ManagerBase<SiteManager>.Instance.LoadSlots(townBag.SiteList, ref activeSlots);
        // Shellfish slots load before the shellfish list is applied.
        ManagerBase<ShellfishManager>.Instance.LoadSlots();
        if (townBag.ShellfishList != null) JobHelper.Run(Jobs.ApplyShellfishList(townBag.ShellfishList));

        // the animal mgr requires an index of site slots for its own owner index
        ManagerBase<AnimalManager>.Instance.CreateAnimalGroupController(activeSlots);

        // Animals are placed only for an avatar above level 5 with full assets loaded and a list
        // present; for example, level 5 skips them and level 6 applies them.
        if (myAvatar.Level > 5 && ResourceHelper.IsFullAssetsLoaded() && townBag.AnimalList != null)
            JobHelper.Run(Jobs.ApplyAnimalList(townBag.AnimalList));

        if (townBag.LetterList != null) JobHelper.Run(Jobs.ApplyLetterList(townBag.LetterList));
        if (townBag.PackageList != null) JobHelper.Run(Jobs.ApplyPackageList(townBag.PackageList));
        if (townBag.PosyList != null) JobHelper.Run(Jobs.ApplyPosyList(townBag.PosyList));

        // The ad request is queued, so it starts after this job. Its callback checks town
        // activity, IsInMyTown and letter-ad readiness at the moment it fires, so a result that
        // arrives after leaving does nothing.
        JobHelper.Push(() =>
        {
            GameManager.Tools.GetComponentInChildren<FyberAdapter>().Request(result =>
            {
                if (result == FyberAdapter.FyberAdResult.Ready && GameManager.IsTownActive() &&
                    ManagerBase<DataManager>.Instance.IsInMyTown() && GameManager.Tools.ads.IsReadyLetterAd())
                {
                    JobHelper.Run(Jobs.ApplyLetterAd());
                }
            });
        });
       
        // Dialogs
        ManagerBase<DialogManager>.Instance.SpawnSystemTalk();

        ManagerBase<AvatarManager>.Instance.RemapAvatarID(myAvatar);
        ManagerBase<NPCManager>.Instance.Load();
        ManagerBase<NPCManager>.Instance.RegisterAgents();
        if (townBag.Raft != null) JobHelper.Run(Jobs.SetRaft(townBag.Raft));
        if (townBag.BoatList != null) JobHelper.Run(Jobs.SetBoatList(townBag.BoatList));
        // Unlike the guarded pieces above, this runs without a null check on FieldPoint.
        JobHelper.Run(Jobs.ApplyTownFieldPoint(townBag.FieldPoint));

        // Build reference image for resident
        ManagerBase<UIManager>.Instance.PrepareResidentAvatarPicture();

        // Fish information management
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // Fishing data is refreshed and the next fishing is reserved only in IsInMyTown; the
            // action cue is queued in any town.
            ManagerBase<DataManager>.Instance.GetPropManage().RefreshDataList();
            JobHelper.Push(Jobs.ReserveNextPondFishing());
        }
        JobHelper.Push(Jobs.ApplyPondFishingActionCue());

        // Makes the guidebook and its item list non-null before TrackPondFishingContest runs
        // below.
        myAvatar.FishGuidebook = townBag.FishBook ?? new QuavaRix.FishBook();        
        myAvatar.FishGuidebook.FishBookItemList = myAvatar.FishGuidebook.FishBookItemList ?? new List<QuavaRix.FishBookItem>();        
        JobHelper.Run(Jobs.TrackPondFishingContest());

        // These are queued last, so quest NPCs and dwellers update after this job and after
        // everything pushed above.
        JobHelper.Push(ManagerBase<QuestManager>.Instance.UpdateQuestNpcs());
        JobHelper.Push(Jobs.SpawnActiveDwellers());        
    }

    /// <summary>
    /// Runs as its own step in Do, a frame after ApplyPayloadToScene when run on JobManager.
    /// EnsureModelLoaded comes before the livestock list, and a null RanchList skips both.
    /// </summary>
    private void ApplyLivestocks()
    {
        if (townBag.RanchList != null)
        {
            ManagerBase<RanchManager>.Instance.EnsureModelLoaded();
            JobHelper.Run(Jobs.ApplyLivestockList(townBag.RanchList));
        }
    }

    /// <summary>
    /// Each yield return null ends a frame when this runs on JobManager; JobHelper.Run would
    /// instead drain the whole sequence in one call.
    /// </summary>
    public IEnumerator Do()
    {
        // Cache previous scene
        prevWorldScene = new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene());
        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, "SCENE_BEFORE_CHANGING (@ConfigureTownJob)", prevWorldScene);
        yield return null;

        System.DateTime startTime = System.DateTime.Now;

        SwitchToNewSceneContext();
        yield return null;

        GameManager.RebuildWorldScene(13);
        yield return null;

        ApplyPayloadToScene();
        yield return null;
        ApplyLivestocks();
        yield return null;

        yield return null;

        // Payment data is requested only in IsInMyTown, and only after this job ends, because the
        // request is queued.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
            JobHelper.Push(() =>
            {
                BlueprintStorage.Instance.RequestPaymentData();
            });

        // Indoor visits skip this block, so SetTownConfigured, both scene events and the fade-in
        // happen only for outdoor arrivals.
        if (!visitIndoor)
        {
            GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_PREPARING, "SCENE_PREPARING (@ConfigureTownJob)",
                new OutdoorSceneChangedEventArgs(
                    prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID,
                    prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
            yield return null;

            ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.SceneEvent, "TOWN_CONFIGURED (@ConfigureTownJob)");
            // The configured flag is set between SCENE_PREPARING and SCENE_CHANGED, a frame after
            // the first event when run on JobManager.
            GameManager.SetTownConfigured();
            GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_CHANGED, "SCENE_CHANGED (@ConfigureTownJob)",
                new OutdoorSceneChangedEventArgs(
                    prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID,
                    prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
            yield return null;

            // The fade-in and the state changes after it happen only if the UI is still in
            // Transition when this step is reached.
            if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition)
            {
                JobHelper.Push(() =>
                {
                    SceneHelper.GetSceneChangeFX().FadeIn(() =>
                    {
                        // The road shop warp is cleared before the timer starts, so a later
                        // fade-in finds no such warp; the widget opens 3 seconds after this
                        // fade-in.
                        if (ManagerBase<DataManager>.Instance.GetMyAvatar().WarpCtx is WarpToOpenRoadShop)
                        {
                            ManagerBase<DataManager>.Instance.GetMyAvatar().WarpCtx = null;

                            ManagerBase<TimerManager>.Instance.RunAfter(3.0f, (timer) =>
                            {
                                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("RoadShop Widget"));
                            });
                        }

                        ManagerBase<CutsceneManager>.Instance.StartNextTutorial();
                        ManagerBase<UIManager>.Instance.ChangeToBasicState();                            
                        
                        ManagerBase<QuestManager>.Instance.MainQuestNpcSetting();
                    });
                });

                // NOTE: Just break Touch Blocker for Avatar-Selection Camera
                // Otherwise, ConfigureTownJob can't call UIManager.ChangeState(),
                // if LoadingProgress(touch blocker) was not broken.
                if (!ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().onRiding)
                    NetworkHelper.SendTownLoadFinished();
            }
        }
        // Notice
        if (townBag.RealTimeNotice != null)
            JobHelper.Push(Jobs.ApplyRealTimeNotice(townBag.RealTimeNotice));

        // BeginnerGuide Popup
        BeginnerGuide.SpawnBeginnerGuide();

        // Unloads now, and also queues Jobs.UnloadUnusedAssets to run after the jobs pushed
        // earlier in this method.
        GameManager.UnloadUnusedAssets(true);
        JobHelper.Push(Jobs.UnloadUnusedAssets());

        ManagerBase<EventLogManager>.Instance.SnapshotLog();
        JobHelper.Push(Jobs.InstallEventNotifications());
        // Queued last, so the heartbeat starts after the event notifications job.
        JobHelper.Push(() =>
        {
            FunplusAdapter.StartHeartBeat();
        });
    }
}
