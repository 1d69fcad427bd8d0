/// <summary>
/// The town side of GameManager: the current town and interior, the map, the town's configured
/// state, the game mode, and the scene events of town changes.
/// </summary>
public static partial class GameManager
{
    private static int mapType;

    /// <summary>
    /// Makes the town, building and interior the current scene: DataManager and the blackboard take
    /// them, the scene type becomes outdoor or indoor (waking that type's managers), and the NPCs
    /// follow.
    /// </summary>
    public static void SetCurrentScene(long townID, InstanceID buildingID, int buildingRefID, InstanceID interiorID, int interiorRefID, long interiorOwnerID)
    {
        DataManager dataManager = ManagerBase<DataManager>.Instance;
        dataManager.SetCurrentScene(townID, buildingID, buildingRefID, interiorID, interiorRefID, interiorOwnerID);
        dataManager.SetSceneDataToBlackboard();

        SetCurrentSceneType(dataManager.IsOutdoor() ? global::SceneType.Outdoor : global::SceneType.Indoor);

        ManagerBase<NPCManager>.Instance.SetCurrentScene();
    }

    /// <summary>
    /// The outdoor scene of a town.
    /// </summary>
    public static void SetCurrentScene(long townID, InstanceID interiorID)
    {
        SetCurrentScene(townID, InstanceID.InvalidID, 0, interiorID, 0, 0L);
    }

    /// <summary>
    /// Sets the map of the town's world; the grid, the NPC waypoints and the ground's fleet are read
    /// for this map.
    /// </summary>
    public static void RebuildWorldScene(int mapType)
    {
        GameManager.mapType = mapType;
        // The ground and its decoration come up with the world of the map, for the town now current (the ground
        // spawns the map's raft fleet as it wakes).
        if (Scene.Ground != null)
            Scene.Ground.SetActive(true);
        if (Scene.GroundDeco != null)
            Scene.GroundDeco.SetActive(true);
    }

    public static int GetMapType()
    {
        return mapType;
    }

    /// <summary>
    /// The town is configured: its jobs may run and it is active from now on.
    /// </summary>
    public static void SetTownConfigured()
    {
        townConfigured = true;
        CurrentTownScenePhase = TownScenePhase.Loaded;
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.TOWN_CONFIGURED);
    }

    /// <summary>
    /// Back to playing alone; with notify the change is announced as when co-op begins or ends.
    /// </summary>
    public static void ResetGameMode(bool notify = false)
    {
        CurrentMode = GameMode.Single;
        if (notify)
        {
            ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.GAME_MODE_CHANGED);
        }
    }

    public static void SetCoOpMode(bool coOp)
    {
        CurrentMode = coOp ? GameMode.CoOp : GameMode.Single;
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.GAME_MODE_CHANGED);
    }

    /// <summary>
    /// Records a step of a scene change for the event log and hands the event to the listeners at
    /// once, so they see it while the scene is in the state it names.
    /// </summary>
    public static void OnSceneEvent(E_WORLD_EVENT sceneEvent, string logText, object args)
    {
        ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.SceneEvent, logText);
        ManagerBase<WorldEventManager>.Instance.SendEvent(sceneEvent, args, true);
        ManagerBase<WorldEventManager>.Instance.FlushEvents();
    }

    public static void UnloadUnusedAssets(bool forced)
    {
        ResourceHelper.UnloadUnusedAssets(forced);
    }
}
