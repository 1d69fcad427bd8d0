/*
 * Coroutine job that takes the player out of a building and back to the outdoor town scene. Do
 * first builds prevWorldScene from the scene being left and raises the before-changing event. It
 * then unloads the current scene, points the scene context at the town with no building or
 * interior, and restores the exited building's model and the avatar, yielding one frame between
 * steps. After the preparing and changed events it queues follow-up jobs: a fade-in while the UI
 * is in transition, a network spawn notice, and a train trip when the warp context asks for one.
 */
using System;
using System.Collections;
using UnityEngine;

using Core;

public class LeaveBuildingJob : IJob {
    /// <summary>
    /// Built at the start of Do, before the scene context changes; ApplyPayloadToScene reads its
    /// BuildingID and both later events carry its ids.
    /// </summary>
    private WorldSceneData prevWorldScene;

    /// <summary>
    /// Stays null with the parameterless constructor, so the `is` check at the end of Do is false
    /// and no train job is queued.
    /// </summary>
    private WarpContext warpCtx;

    public LeaveBuildingJob() {
    }

    public LeaveBuildingJob(WarpContext warpCtx) {
        this.warpCtx = warpCtx;
    }

    private void ClearPrevScene() {
        // A TownID of 0 skips all unloading and leaves the scene type as it was.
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
        // Keeps the current town but passes InvalidID and zero for the building and interior ids
        // and refs, which selects the town's outdoors.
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
        // Skipped when the previous scene had no building.
        if (prevWorldScene.BuildingID != InstanceID.InvalidID)
        {
            BuildingController buildingController = ManagerBase<BuildingManager>.Instance.FindController(prevWorldScene.BuildingID);
            buildingController.EnsureModelLoaded();

            // For a shop, the `as` cast yields its ShopController; ShopChanged is cleared before
            // the action mark and time check are refreshed.
            if (prevWorldScene.BuildingID.idType == IdentifierType.Shop)
            {
                ShopController shop = buildingController as ShopController;
                shop.GetData().ShopChanged = false;
                shop.UpdateActionMark();
                shop.UpdateTimeCheck();
            }
        }

        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        myAvatar.Reposition(false, false, InstanceID.InvalidID, Vector3.zero);

        // Points the avatar render texture back at the resident one.
        ManagerBase<UIManager>.Instance.currentAvatarRT = ManagerBase<UIManager>.Instance.residentAvatarRT;
    }

    public IEnumerator Do() {
        prevWorldScene = new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene());

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, "SCENE_BEFORE_CHANGING (@LeaveBuildingJob)", prevWorldScene);
        // Each `yield return null` waits one frame; SysJobManager.Run passes the yielded value
        // straight through.
        yield return null;

        DateTime startTime = DateTime.Now;

        ClearPrevScene();
        yield return null;

        SwitchToNewSceneContext();
        yield return null;

        ApplyPayloadToScene();
        yield return null;

        // The event arguments describe the scene that was left, not the new one.
        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_PREPARING, "SCENE_PREPARING (@LeaveBuildingJob)", new OutdoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_CHANGED, "SCENE_CHANGED (@LeaveBuildingJob)", new OutdoorSceneChangedEventArgs(prevWorldScene.TownID, prevWorldScene.BuildingID, prevWorldScene.BuildingRefID, prevWorldScene.InteriorID, prevWorldScene.InteriorRefID));
        yield return null;

        // The inner delegate is FadeIn's callback, so tutorial, UI state and quest NPC setup are
        // deferred until it is invoked.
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

        // Pushed as a separate job rather than run inline.
        JobHelper.Push(delegate {
            ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetComponent<CharacterNetSync>().NotifySpawn(ManagerBase<DataManager>.Instance.GetP2PGroupID());
        });

        if (warpCtx is WarpToTakeTrainContext) {
            JobHelper.Push(Jobs.TakeTrain(((WarpToTakeTrainContext)warpCtx).townID));
        }
    }
}
