using Xunit;

// GameManager runs the managers' lifecycle by the scene types they were registered for.
public class CoreTests
{
    // A manager that counts the lifecycle calls it gets.
    public class Probe<T> : ManagerBase<T>, IUpdatable where T : class, new()
    {
        public int awake, start, update, unloadIndoor, unloadOutdoor, unloadTown, unloadGame;
        public override void Awake() { awake++; }
        public override void Start() { start++; }
        public void Update() { update++; }
        public override void UnloadIndoor() { unloadIndoor++; }
        public override void UnloadOutdoor() { unloadOutdoor++; }
        public override void UnloadTown() { unloadTown++; }
        public override void UnloadGame() { unloadGame++; }
    }

    public class TownA : Probe<TownA> { }
    public class OutdoorA : Probe<OutdoorA> { }
    public class MenuA : Probe<MenuA> { }
    public class TownB : Probe<TownB> { }
    public class IndoorB : Probe<IndoorB> { }

    [Fact]
    public void ManagersOfTheCurrentSceneTypeWakeStartAndUpdate()
    {
        GameManager.SetCurrentSceneType(SceneType.None);
        GameManager.RegisterManager(SceneType.Town, TownA.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, OutdoorA.Instance);
        GameManager.RegisterManager(SceneType.FrontendMenu, MenuA.Instance);
        // Registering again changes nothing.
        GameManager.RegisterManager(SceneType.All, TownA.Instance);

        GameManager.SetCurrentSceneType(SceneType.TownIdle);
        Assert.True(GameManager.IsTownScene());
        Assert.Equal((1, 1), (TownA.Instance.awake, TownA.Instance.start));
        Assert.Equal(0, OutdoorA.Instance.awake);

        // Outdoors the outdoor manager wakes; the town one stays awake and is not woken again.
        GameManager.SetCurrentSceneType(SceneType.Outdoor);
        Assert.Equal((1, 1), (OutdoorA.Instance.awake, OutdoorA.Instance.start));
        Assert.Equal(1, TownA.Instance.awake);

        GameManager.Update();
        Assert.Equal(1, TownA.Instance.update);
        Assert.Equal(1, OutdoorA.Instance.update);
        Assert.Equal((0, 0), (MenuA.Instance.awake, MenuA.Instance.update));
    }

    [Fact]
    public void SceneChangesUnloadAndPutManagersToSleep()
    {
        GameManager.SetCurrentSceneType(SceneType.None);
        GameManager.RegisterManager(SceneType.Town, TownB.Instance);
        GameManager.RegisterManager(SceneType.Indoor, IndoorB.Instance);

        GameManager.SetCurrentSceneType(SceneType.Indoor);
        Assert.Equal(1, IndoorB.Instance.awake);

        // Leaving the interior: every awake manager drops its indoor content.
        GameManager.UnloadIndoor();
        GameManager.SetCurrentSceneType(SceneType.TownIdle);
        Assert.Equal(1, TownB.Instance.unloadIndoor);
        Assert.Equal(1, IndoorB.Instance.unloadIndoor);

        // Back to the start menu: the town unloads first, then the game, and the managers sleep.
        GameManager.UnloadGame();
        Assert.Equal((1, 1), (TownB.Instance.unloadTown, TownB.Instance.unloadGame));
        Assert.Equal((1, 1), (IndoorB.Instance.unloadTown, IndoorB.Instance.unloadGame));
        Assert.False(GameManager.IsTownConfigured());

        // The next town wakes them afresh; the indoor one only once indoors again.
        GameManager.SetCurrentSceneType(SceneType.TownIdle);
        Assert.Equal(2, TownB.Instance.awake);
        Assert.Equal(1, IndoorB.Instance.awake);
    }

    [Fact]
    public void ConfigComesFromTheShippedDistributionSettings()
    {
        Assert.StartsWith("http://127.0.0.1:", GameConfig.GetEntryMetaUrl());
        Assert.Equal(DistroTargetType.LocalDevelopment, GameConfig.Build.DistroTarget);
        Assert.Equal(1, GameConfig.GetApplicationVersion().Protocol);
    }
}
