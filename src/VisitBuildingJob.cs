/*
 * Coroutine job that moves the player into the interior of a building, with shop, aquarium and
 * beauty shop handled specially. The constructor takes the building id, an optional visitTown flag
 * for entering as part of arriving in a town, and an optional warp context holding an earlier
 * position. Do runs the same frame-by-frame order as the other scene jobs: build prevWorldScene,
 * raise before-changing, unload the old scene, set the new building scene, set up the avatar,
 * indoor grid and NPCs, then raise preparing and changed. SwitchToNewSceneContext stores
 * buildingData, which ApplyPayloadToScene casts, so that order must hold. In transition it
 * finishes with a load-finished message or spawn notice, plus a fade-in.
 */
using AquariumData = QuavaRix.AquariumData;
using System;
using System.Collections;
using UnityEngine;

using Core;

public class VisitBuildingJob : IJob {
    private WorldSceneData prevWorldScene;

    private bool visitTown;
    private InstanceID buildingID;
    private WarpContext warpCtx;

    /// <summary>
    /// Filled by SwitchToNewSceneContext and read by ApplyPayloadToScene.
    /// </summary>
    private BuildingData buildingData;

    public VisitBuildingJob(InstanceID buildingID, bool visitTown = false, WarpContext warpCtx = null) {
        this.buildingID = buildingID;
        this.visitTown = visitTown;
        this.warpCtx = warpCtx;
    }

    private void ClearPrevScene() {
        if (ManagerBase<DataManager>.Instance.GetWorldScene().TownID != 0)
        {
            if (ManagerBase<DataManager>.Instance.IsOutdoor())
            {
                GameManager.UnloadOutdoor();
            }
            else
            {
                GameManager.UnloadIndoor();
            }

            GameManager.SetCurrentSceneType(SceneType.TownIdle);
        }
    }

    private void SwitchToNewSceneContext() {
        buildingData = ManagerBase<DataManager>.Instance.GetBuilding(buildingID);

        // Stays 0 for any other id type, and the same value is passed as both the building and
        // interior ref; a shop whose ShopRef.ID is 12 gives 12 for both.
        int refID = 0;
        switch (buildingID.idType)
        {
            case IdentifierType.Shop:
                // Each cast relies on idType matching the data's runtime type; a mismatch throws
                // InvalidCastException.
                refID = ((ShopData)buildingData).ShopRef.ID;
                break;
            case IdentifierType.Aquarium:
                refID = ((AquariumData)buildingData).AquariumRef.ID;
                break;
            case IdentifierType.BeautyShop:
                refID = ((BeautyShopData)buildingData).BeautyShopRef.ID;
                break;
        }

        GameManager.SetCurrentScene(
            ManagerBase<DataManager>.Instance.GetWorldScene().TownID,
            buildingData.BuildingId,
            refID,
            buildingData.InteriorId,
            refID,
            0L
        );
    }

    private void ApplyPayloadToScene() {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        // Restores prePos when the new current scene's town and interior equal those stored in
        // warpCtx.preScene.
        if (warpCtx != null && ManagerBase<DataManager>.Instance.GetWorldScene().TownID == warpCtx.preScene.TownID && ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID == warpCtx.preScene.InteriorID)
        {
            myAvatar.Position = warpCtx.prePos;
            myAvatar.PositionChanged = true;
        }
        else
        {
            // Unlike the leave jobs, Reposition receives the current InteriorID rather than
            // InvalidID.
            myAvatar.Reposition(false, false, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID, Vector3.zero);
        }

        // Each branch fetches the interior data, creates its controller, reads the grid and edge
        // layers with their sizes and loads them into GridSystem; other id types load no indoor
        // grid.
        if (buildingID.idType == IdentifierType.Shop)
        {
            ShopInteriorData interiorData = ManagerBase<DataManager>.Instance.GetInterior<ShopInteriorData>(((ShopData)buildingData).InteriorId);
            ShopInteriorController interiorController = ManagerBase<InteriorManager>.Instance.CreateController(interiorData);

            Vector2 indoorGridSize;
            CData.GridByteData indoorGridData = interiorController.GetIndoorGridData(out indoorGridSize);

            Vector2 indoorEdgeSize;
            CData.GridByteData indoorEdgeData = interiorController.GetIndoorEdgeData(out indoorEdgeSize);

            ManagerBase<GridSystem>.Instance.LoadIndoor(indoorGridData, indoorGridSize, indoorEdgeData, indoorEdgeSize);
        }
        else if (buildingID.idType == IdentifierType.Aquarium)
        {
            AquariumInteriorData interiorData = ManagerBase<DataManager>.Instance.GetInterior<AquariumInteriorData>(((AquariumData)buildingData).InteriorId);
            AquariumInteriorController interiorController = ManagerBase<InteriorManager>.Instance.CreateController(interiorData);

            Vector2 indoorGridSize;
            CData.GridByteData indoorGridData = interiorController.GetIndoorGridData(out indoorGridSize);

            Vector2 indoorEdgeSize;
            CData.GridByteData indoorEdgeData = interiorController.GetIndoorEdgeData(out indoorEdgeSize);

            ManagerBase<GridSystem>.Instance.LoadIndoor(indoorGridData, indoorGridSize, indoorEdgeData, indoorEdgeSize);
        }
        else if (buildingID.idType == IdentifierType.BeautyShop)
        {
            BeautyShopInteriorData interiorData = ManagerBase<DataManager>.Instance.GetInterior<BeautyShopInteriorData>(((BeautyShopData)buildingData).InteriorId);
            BeautyShopInteriorController interiorController = ManagerBase<InteriorManager>.Instance.CreateController(interiorData);

            Vector2 indoorGridSize;
            CData.GridByteData indoorGridData = interiorController.GetIndoorGridData(out indoorGridSize);

            Vector2 indoorEdgeSize;
            CData.GridByteData indoorEdgeData = interiorController.GetIndoorEdgeData(out indoorEdgeSize);

            ManagerBase<GridSystem>.Instance.LoadIndoor(indoorGridData, indoorGridSize, indoorEdgeData, indoorEdgeSize);
        }

        // NPCs load after the indoor grid is in place.
        ManagerBase<NPCManager>.Instance.Load();

        ManagerBase<UIManager>.Instance.PrepareResidentAvatarPicture();
    }

    public IEnumerator Do() {
        prevWorldScene = new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene());

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, "SCENE_BEFORE_CHANGING (@VisitBuildingJob)", prevWorldScene);
        yield return null;

        DateTime startTime = DateTime.Now;

        ClearPrevScene();
        yield return null;

        SwitchToNewSceneContext();
        yield return null;

        ApplyPayloadToScene();
        yield return null;

        // Indoor event arguments still carry the previous scene's ids.
        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_PREPARING, "SCENE_PREPARING (@VisitBuildingJob)", new IndoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        // When arriving in a town, it is marked configured between the preparing and changed
        // events, so listeners of SCENE_CHANGED see it configured.
        if (visitTown)
        {
            ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.SceneEvent, "TOWN_CONFIGURED (@VisitBuildingJob)");
            GameManager.SetTownConfigured();
        }

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_CHANGED, "SCENE_CHANGED (@VisitBuildingJob)", new IndoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition)
        {
            // In transition, a town arrival while not riding sends town-load-finished; otherwise a
            // spawn notice is pushed. Outside transition neither is sent.
            if (visitTown && !ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().onRiding)
            {
                NetworkHelper.SendTownLoadFinished();
            }
            else
            {
                JobHelper.Push(delegate {
                    ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetComponent<CharacterNetSync>().NotifySpawn(ManagerBase<DataManager>.Instance.GetP2PGroupID());
                });
            }

            // The fade-in is pushed in either case and resets the UI to its basic state in its
            // callback.
            JobHelper.Push(delegate {
                SceneHelper.GetSceneChangeFX().FadeIn(delegate {
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                });
            });
        }

        // Unused assets are released last, after the scene events.
        GameManager.UnloadUnusedAssets(true);
    }
}
