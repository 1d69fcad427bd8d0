/*
 * Coroutine job that moves the player into their own house. It follows the common scene-change
 * order but takes house data from GetHouse, applies room decoration, and treats the interior as
 * optional. When visitTown is set the town is marked configured, the avatar is attached to a
 * random lie or sit spot, and town-load-finished is sent if the player is not riding; otherwise a
 * spawn notice is pushed. houseData is set by SwitchToNewSceneContext and read by
 * ApplyPayloadToScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Core;

public class VisitHouseJob : IJob {
    private WorldSceneData prevWorldScene;

    private WarpContext warpCtx;
    private HouseData houseData;
    /// <summary>
    /// True when entering the house is part of arriving in a town.
    /// </summary>
    private bool visitTown;

    public VisitHouseJob(bool visitTown = false, WarpContext warpCtx = null) {
        this.warpCtx = warpCtx;
        this.visitTown = visitTown;
    }

    private void ClearPrevScene() {
        // Unloads only when the current TownID is not 0, choosing outdoor or indoor unload.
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
        houseData = ManagerBase<DataManager>.Instance.GetHouse();

        // The building ref comes from HouseRef while the interior ref is the interior id's numeric
        // id cast to int.
        GameManager.SetCurrentScene(
            GetInstance().GetWorldScene().TownID,
            houseData.BuildingId,
            houseData.HouseRef.ID,
            houseData.InteriorId,
            (int)houseData.InteriorId.id,
            0L
        );
    }

    /// <summary>
    /// Shorthand for the DataManager singleton.
    /// </summary>
    private static DataManager GetInstance() {
        return ManagerBase<DataManager>.Instance;
    }

    private void ApplyPayloadToScene() {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        // Uses the saved position only when the new scene's town and interior equal those in
        // warpCtx.preScene.
        if (warpCtx != null && ManagerBase<DataManager>.Instance.GetWorldScene().TownID == warpCtx.preScene.TownID && ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID == warpCtx.preScene.InteriorID)
        {
            myAvatar.Position = warpCtx.prePos;
            myAvatar.PositionChanged = true;
        }
        else
        {
            myAvatar.Reposition(false, false, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID, Vector3.zero);
        }

        HouseInteriorData interior = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(houseData.InteriorId);
        // With no interior data there is no grid load and no decoration, but NPC loading and the
        // avatar picture still run.
        if (interior != null) {
            HouseInteriorController ahouseInteriorController = ManagerBase<InteriorManager>.Instance.CreateController(interior);

            Vector2 indoorGridSize;
            CData.GridByteData indoorGridData = ahouseInteriorController.GetIndoorGridData(out indoorGridSize);

            Vector2 indoorEdgeSize;
            CData.GridByteData indoorEdgeData = ahouseInteriorController.GetIndoorEdgeData(out indoorEdgeSize);

            ManagerBase<GridSystem>.Instance.LoadIndoor(indoorGridData, indoorGridSize, indoorEdgeData, indoorEdgeSize);

            // Decoration is applied after the grid is loaded.
            ahouseInteriorController.ApplyRoomDeco();
        }

        ManagerBase<NPCManager>.Instance.Load();

        ManagerBase<UIManager>.Instance.PrepareResidentAvatarPicture();
    }

    private void RestAtHome() {
        // Lie spots come first in the list and sit spots are appended, so each is one candidate.
        List<FurnitureController> controllerList = ManagerBase<FurnitureManager>.Instance.FindControllersWith<TraitPropActionPointLie>();
        controllerList.AddRange(ManagerBase<FurnitureManager>.Instance.FindControllersWith<TraitPropActionPointSit>());
        if (controllerList.Count > 0)
        {
            // The int overload excludes its upper bound, so with 2 lie and 3 sit spots index is 0
            // to 4, each equally likely; with no spots nothing is attached.
            int index = UnityEngine.Random.Range(0, controllerList.Count);
            PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            TraitPropActionPoint traitPropActionPoint = controllerList[index].GetObject().GetTraitPropActionPoint();
            CharacterHelper.SetPropAttached(playerCharacter, traitPropActionPoint, null);
        }
    }

    public IEnumerator Do() {
        prevWorldScene = new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene());

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, "SCENE_BEFORE_CHANGING (@VisitHouseJob)", prevWorldScene);
        yield return null;

        DateTime startTime = DateTime.Now;

        ClearPrevScene();
        yield return null;

        SwitchToNewSceneContext();
        yield return null;

        ApplyPayloadToScene();
        yield return null;

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_PREPARING, "SCENE_PREPARING (@VisitHouseJob)", new IndoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        if (visitTown)
        {
            ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.SceneEvent, "TOWN_CONFIGURED (@VisitHouseJob)");
            GameManager.SetTownConfigured();
            // One frame passes between marking the town configured and attaching the avatar to
            // furniture.
            yield return null;

            RestAtHome();

            if (visitTown && !ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().onRiding)
            {
                NetworkHelper.SendTownLoadFinished();
            }
        }
        else
        {
            // Outside a town arrival only the spawn notice is pushed, and RestAtHome is not
            // called.
            JobHelper.Push(delegate {
                ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetComponent<CharacterNetSync>().NotifySpawn(ManagerBase<DataManager>.Instance.GetP2PGroupID());
            });
        }

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_CHANGED, "SCENE_CHANGED (@VisitHouseJob)", new IndoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        // The fade-in is pushed only in Transition, and its callback restores the basic UI state.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition)
        {
            JobHelper.Push(delegate {
                SceneHelper.GetSceneChangeFX().FadeIn(delegate {
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                });
            });
        }

        GameManager.UnloadUnusedAssets(true);
    }
}
