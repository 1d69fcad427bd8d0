using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// GameManager is shared by the whole program, so these tests do not run beside others.
[CollectionDefinition("GameManager", DisableParallelization = true)]
public class GameManagerCollection { }

// GameManager runs the managers' lifecycle by the scene types they were registered for.
[Collection("GameManager")]
public class CoreTests
{
    // Scene types that no manager of the game serves, so that only the probes below answer them:
    // a hall and a garden inside grounds, as the town's indoor and outdoor are inside the town.
    const SceneType Hall = (SceneType)256, Garden = (SceneType)512, Grounds = Hall | Garden, Lobby = (SceneType)2;

    // The game's own managers are process-wide: a town left loaded by another test is unloaded first.
    public CoreTests()
    {
        if (SceneManager.GetActiveScene().name == "TownScene")
            GameManager.UnloadGame();
    }

    // A manager that counts the lifecycle calls it gets.
    public class Probe<T> : ManagerBase<T>, IUpdatable where T : class, new()
    {
        public int awake, start, update, unloadIndoor, unloadGame;
        public override void Awake() { awake++; }
        public override void Start() { start++; }
        public void Update() { update++; }
        public override void UnloadIndoor() { unloadIndoor++; }
        public override void UnloadGame() { unloadGame++; }
    }

    public class GroundsA : Probe<GroundsA> { }
    public class GardenA : Probe<GardenA> { }
    public class LobbyA : Probe<LobbyA> { }
    public class GroundsB : Probe<GroundsB> { }
    public class HallB : Probe<HallB> { }

    [Fact]
    public void ManagersOfTheCurrentSceneTypeWakeStartAndUpdate()
    {
        GameManager.RegisterManager(Grounds, GroundsA.Instance);
        GameManager.RegisterManager(Garden, GardenA.Instance);
        GameManager.RegisterManager(Lobby, LobbyA.Instance);
        // Registering again changes nothing.
        GameManager.RegisterManager(SceneType.All, GroundsA.Instance);

        GameManager.SetCurrentSceneType(Hall);
        Assert.Equal((1, 1), (GroundsA.Instance.awake, GroundsA.Instance.start));
        Assert.Equal(0, GardenA.Instance.awake);

        // In the garden its manager wakes; the grounds one stays awake and is not woken again.
        GameManager.SetCurrentSceneType(Garden);
        Assert.Equal((1, 1), (GardenA.Instance.awake, GardenA.Instance.start));
        Assert.Equal(1, GroundsA.Instance.awake);

        GameManager.Update();
        Assert.Equal(1, GroundsA.Instance.update);
        Assert.Equal(1, GardenA.Instance.update);
        Assert.Equal((0, 0), (LobbyA.Instance.awake, LobbyA.Instance.update));
    }

    [Fact]
    public void SceneChangesUnloadAndPutManagersToSleep()
    {
        GameManager.RegisterManager(Grounds, GroundsB.Instance);
        GameManager.RegisterManager(Hall, HallB.Instance);

        GameManager.SetCurrentSceneType(Hall);
        Assert.Equal(1, HallB.Instance.awake);

        // Leaving the hall: every awake manager drops its indoor content.
        GameManager.UnloadIndoor();
        GameManager.SetCurrentSceneType(Garden);
        Assert.Equal(1, GroundsB.Instance.unloadIndoor);
        Assert.Equal(1, HallB.Instance.unloadIndoor);

        // Leaving the game: the managers drop it and sleep, to wake afresh in the next scene.
        GameManager.UnloadGame();
        Assert.Equal(1, GroundsB.Instance.unloadGame);
        Assert.Equal(1, HallB.Instance.unloadGame);
        GameManager.SetCurrentSceneType(Garden);
        Assert.Equal(2, GroundsB.Instance.awake);
        Assert.Equal(1, HallB.Instance.awake);
    }

    [Fact]
    public void GameMainRegistersTheManagersThatTheSceneMainWakes()
    {
        // A scene holding GameMain, as the start scene does; its Awake registers the managers.
        SceneManager.RegisterScene("Prologue", () => new GameObject("Game Main").AddComponent<GameMain>());
        SceneManager.LoadScene("Prologue");
        PlayerLoop.RunFrame();

        // The scene main wakes the managers of its scene type: the job and network managers of
        // every scene attach their runners, which outlive the scene.
        GameManager.Awake(Object.FindObjectOfType<GameMain>());
        Assert.Equal(SceneType.Prologue, GameManager.CurrentScene);
        Assert.NotNull(GameObject.Find("SysJob"));
        Assert.NotNull(GameObject.Find("Job"));
        Assert.NotNull(GameObject.Find("Net"));
    }

    [Fact]
    public void ConfigComesFromTheShippedDistributionSettings()
    {
        Assert.StartsWith("http://127.0.0.1:", GameConfig.GetEntryMetaUrl());
        Assert.Equal(DistroTargetType.LocalDevelopment, GameConfig.Build.DistroTarget);
        Assert.Equal(1, GameConfig.GetApplicationVersion().Protocol);
    }
}
