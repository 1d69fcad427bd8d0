using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's hub. Managers are registered once with the scene types they serve; each scene main
/// forwards its Awake, Start and Update here, and the managers whose mask fits the current scene
/// type are woken, started and updated. Scene changes call the Unload steps on every woken
/// manager, and UnloadGame puts them all back to sleep so the next scene wakes them afresh.
/// </summary>
public static partial class GameManager
{
    private class ManagerEntry
    {
        public global::SceneType sceneMask;
        public IManager manager;
        public bool awoken;
    }

    /// <summary>
    /// Stands for SceneType values that older callers name through GameManager.
    /// </summary>
    public static class SceneType
    {
        /// <summary>
        /// The developers' scene: the map tool.
        /// </summary>
        public const global::SceneType Dev = global::SceneType.MapTool;
    }

    /// <summary>
    /// Stands for GameMode values that older callers name through GameManager.
    /// </summary>
    public static class Mode
    {
        /// <summary>
        /// Playing alone; the other mode shares the town with visiting friends.
        /// </summary>
        public const GameMode OutDoor = GameMode.Single;
    }

    private static readonly List<ManagerEntry> managers = new List<ManagerEntry>();
    private static readonly AccountInfo account = new AccountInfo();
    private static GameScene scene;
    private static MonoBehaviour gameMain;
    private static bool townConfigured;

    public static DateTime applicationFocusedAt = DateTime.MinValue;
    public static bool applicationQuitting;

    public static global::SceneType CurrentScene { get; private set; }

    public static GameMode CurrentMode { get; private set; }

    public static TownScenePhase CurrentTownScenePhase { get; private set; }

    /// <summary>
    /// The MonoBehaviour of the scene loaded last, as given to Awake.
    /// </summary>
    public static MonoBehaviour SceneMain { get; private set; }

    public static AccountInfo Account
    {
        get { return account; }
    }

    /// <summary>
    /// Holder of the scene objects that the game reaches from everywhere. It lives for the whole
    /// run; the scene mains fill in their objects when they wake.
    /// </summary>
    public static GameScene Scene
    {
        get
        {
            if (scene == null)
            {
                scene = new GameScene();
            }
            return scene;
        }
    }

    /// <summary>
    /// A behaviour that survives scene loads, for coroutines of code that has no object of its own.
    /// </summary>
    public static MonoBehaviour GameMain
    {
        get
        {
            if (gameMain == null)
            {
                GameObject go = new GameObject("GameMain");
                Scene.AttachRunner(go);
                gameMain = go.AddComponent<JobRunner>();
            }
            return gameMain;
        }
    }

    /// <summary>
    /// A manager is registered once, however often the start scene registers again; its mask is the
    /// set of scene types it serves. Registration order is wake and start order. A manager
    /// registered after the scene main woke, for the scene type of the scene, wakes at once.
    /// </summary>
    public static void RegisterManager(global::SceneType sceneMask, IManager manager)
    {
        foreach (ManagerEntry entry in managers)
        {
            if (entry.manager == manager)
            {
                return;
            }
        }
        managers.Add(new ManagerEntry { sceneMask = sceneMask, manager = manager });
        if (SceneMain != null)
        {
            WakeManagers();
        }
    }

    public static bool IsMapToolMode()
    {
        return SceneManager.GetActiveScene().name == "MapTool";
    }

    /// <summary>
    /// The scene type of a loaded scene, by the scene's name; the town scene starts idle until a
    /// town or interior is set as the current scene.
    /// </summary>
    private static global::SceneType GetSceneTypeOf(string sceneName)
    {
        switch (sceneName)
        {
            case "FrontendMenu": return global::SceneType.FrontendMenu;
            case "Download": return global::SceneType.Download;
            case "AvatarScene": return global::SceneType.Avatar;
            case "Prologue": return global::SceneType.Prologue;
            case "TownScene": return global::SceneType.TownIdle;
            case "MapTool": return global::SceneType.MapTool;
        }
        return global::SceneType.None;
    }

    /// <summary>
    /// Called by each scene main on waking: the scene type follows the active scene, the managers of
    /// that type that are not awake yet wake, in registration order, and the resource loads start.
    /// </summary>
    public static void Awake(MonoBehaviour sceneMain)
    {
        SceneMain = sceneMain;
        CurrentScene = GetSceneTypeOf(SceneManager.GetActiveScene().name);
        ResourceHelper.Initialize();
        WakeManagers();
        // The scheduled loads (the characters' parts) run again in each scene, as UnloadGame stopped them.
        ManagerBase<ResourceManager>.Instance.Activate();
    }

    /// <summary>
    /// Called by each scene main on its start: every awake manager of the current scene type
    /// starts, so managers serving several scenes start again in each.
    /// </summary>
    public static void Start()
    {
        foreach (ManagerEntry entry in managers.ToArray())
        {
            if (entry.awoken && Fits(entry))
            {
                entry.manager.Start();
            }
        }
    }

    /// <summary>
    /// Called by each scene main every frame: the awake updatable managers of the current scene type
    /// update in registration order.
    /// </summary>
    public static void Update()
    {
        foreach (ManagerEntry entry in managers.ToArray())
        {
            IUpdatable updatable = entry.manager as IUpdatable;
            // The managers of the outdoor and indoor scenes update once the town is configured and
            // loaded: their scene content is built by ConfigureTownJob until then.
            bool sceneContent = (entry.sceneMask & ~(global::SceneType.Outdoor | global::SceneType.Indoor)) == 0;
            if (updatable != null && entry.awoken && Fits(entry) && (!sceneContent || IsTownActive()))
            {
                updatable.Update();
            }
        }
    }

    /// <summary>
    /// Changes the scene type inside the loaded scene (town idle, outdoor, indoor). Managers of the
    /// new type that were not awake yet wake and start now.
    /// </summary>
    public static void SetCurrentSceneType(global::SceneType sceneType)
    {
        CurrentScene = sceneType;
        foreach (ManagerEntry entry in WakeManagers())
        {
            entry.manager.Start();
        }
    }

    private static bool Fits(ManagerEntry entry)
    {
        return (entry.sceneMask & CurrentScene) != 0;
    }

    private static List<ManagerEntry> WakeManagers()
    {
        List<ManagerEntry> woken = new List<ManagerEntry>();
        foreach (ManagerEntry entry in managers.ToArray())
        {
            if (!entry.awoken && Fits(entry))
            {
                entry.awoken = true;
                entry.manager.Awake();
                woken.Add(entry);
            }
        }
        return woken;
    }

    public static void LoadLevel(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static bool IsTownScene()
    {
        return (CurrentScene & global::SceneType.Town) != 0;
    }

    public static bool IsTownConfigured()
    {
        return townConfigured;
    }

    /// <summary>
    /// The town is active once it is configured and loaded, until it starts to unload.
    /// </summary>
    public static bool IsTownActive()
    {
        return IsTownScene() && townConfigured && CurrentTownScenePhase == TownScenePhase.Loaded;
    }

    /// <summary>
    /// Town jobs may run from the moment a town is being prepared until it starts to unload.
    /// </summary>
    public static bool IsTownJobReady()
    {
        return IsTownScene() && (CurrentTownScenePhase == TownScenePhase.Prepare || CurrentTownScenePhase == TownScenePhase.Loaded);
    }

    public static void SetCurrentTownScenePhase(TownScenePhase phase)
    {
        CurrentTownScenePhase = phase;
    }

    public static void UnloadIndoor()
    {
        foreach (ManagerEntry entry in managers.ToArray())
        {
            if (entry.awoken) entry.manager.UnloadIndoor();
        }
    }

    public static void UnloadOutdoor()
    {
        foreach (ManagerEntry entry in managers.ToArray())
        {
            if (entry.awoken) entry.manager.UnloadOutdoor();
        }
    }

    /// <summary>
    /// The town stops being configured before the managers drop its content.
    /// </summary>
    public static void UnloadTown()
    {
        townConfigured = false;
        CurrentTownScenePhase = TownScenePhase.Unactivated;
        foreach (ManagerEntry entry in managers.ToArray())
        {
            if (entry.awoken) entry.manager.UnloadTown();
        }
    }

    /// <summary>
    /// Leaving the game for the start or download scene: a loaded town is unloaded first, then
    /// every manager drops the game and goes back to sleep, to wake again in the next scene.
    /// </summary>
    public static void UnloadGame()
    {
        if (IsTownScene())
        {
            UnloadTown();
        }
        foreach (ManagerEntry entry in managers.ToArray())
        {
            if (entry.awoken)
            {
                entry.manager.UnloadGame();
                entry.awoken = false;
            }
        }
        CurrentMode = GameMode.Single;
    }
}
