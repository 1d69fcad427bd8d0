/*
 * Coroutine job that takes the player out of their house back to the town's outdoors. The steps
 * match leaving a building: build prevWorldScene from the old scene, raise before-changing,
 * unload, switch the context to the bare town, restore the avatar, then raise preparing and
 * changed with the old ids. Unlike the building case, the avatar can be put back at a remembered
 * position from the warp context. Afterwards it pushes a fade-in while in transition, a spawn
 * notice, and a train job for a train warp.
 */
using System;
using System.Collections;
using UnityEngine;

using Core;

public class LeaveHouseJob : IJob {
    /// <summary>
    /// Holds the scene being left; read by ApplyPayloadToScene and by the preparing and changed
    /// events.
    /// </summary>
    private WorldSceneData prevWorldScene;

    /// <summary>
    /// May be null; every use checks for null or uses a type test that is false on null.
    /// </summary>
    private WarpContext warpCtx;

    public LeaveHouseJob() {
    }

    public LeaveHouseJob(WarpContext warpCtx) {
        this.warpCtx = warpCtx;
    }

    private void ClearPrevScene() {
        // With TownID 0 nothing is unloaded and the scene type is untouched.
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
        // InvalidID and zeros for building, interior and refs leave only the town as the current
        // scene.
        GameManager.SetCurrentScene(
            ManagerBase<DataManager>.Instance.GetWorldScene().TownID,
            InstanceID.InvalidID,   
            0,
            InstanceID.InvalidID,
            0,
            0L
        );
    }

    private void ApplyPayloadToScene() {
        // Only reloads a model when the house had a building id.
        if (prevWorldScene.BuildingID != InstanceID.InvalidID)
        {
            BuildingController building = ManagerBase<BuildingManager>.Instance.FindController(prevWorldScene.BuildingID);
            building.EnsureModelLoaded();
        }

        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        // The saved position is used only when warpCtx and its preScene exist and both the town
        // and interior of the new current scene equal those in preScene; for example preScene town
        // 3 against current town 3 with the same interior restores prePos, while any mismatch
        // falls back to Reposition.
        if (warpCtx != null && warpCtx.preScene != null && ManagerBase<DataManager>.Instance.GetWorldScene().TownID == warpCtx.preScene.TownID && ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID == warpCtx.preScene.InteriorID)
        {
            myAvatar.Position = warpCtx.prePos;
            // Setting PositionChanged alongside Position flags the new value.
            myAvatar.PositionChanged = true;
        }
        else
        {
           myAvatar.Reposition(false, false, InstanceID.InvalidID, Vector3.zero);
        }

        ManagerBase<UIManager>.Instance.currentAvatarRT = ManagerBase<UIManager>.Instance.residentAvatarRT;
    }

    public IEnumerator Do() {
        prevWorldScene = new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene());

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, "SCENE_BEFORE_CHANGING (@LeaveHouseJob)", prevWorldScene);
        // One frame passes after each step so listeners and loading can act in between.
        yield return null;

        DateTime startTime = DateTime.Now;

        ClearPrevScene();
        yield return null;

        SwitchToNewSceneContext();
        yield return null;

        ApplyPayloadToScene();
        yield return null;

        // Outdoor event arguments are built from the previous scene's ids.
        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_PREPARING, "SCENE_PREPARING (@LeaveHouseJob)", new OutdoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_CHANGED, "SCENE_CHANGED (@LeaveHouseJob)", new OutdoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        // Fade-in is pushed only while the UI is in Transition; its callback then runs tutorial,
        // UI reset and quest NPC setup.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition)
        {
            JobHelper.Push(delegate {
                SceneHelper.GetSceneChangeFX().FadeIn(delegate {
                    ManagerBase<CutsceneManager>.Instance.StartNextTutorial();
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                    ManagerBase<QuestManager>.Instance.MainQuestNpcSetting();
                });
            });
        }

        GameManager.UnloadUnusedAssets(true);

        JobHelper.Push(delegate {
            ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetComponent<CharacterNetSync>().NotifySpawn(ManagerBase<DataManager>.Instance.GetP2PGroupID());
        });

        // Only a WarpToTakeTrainContext adds the train job, using its townID.
        if (warpCtx is WarpToTakeTrainContext) {
            JobHelper.Push(Jobs.TakeTrain(((WarpToTakeTrainContext)warpCtx).townID));
        }
    }
}
