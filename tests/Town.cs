using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>From the start into the town, as a player does: the job tests begin here.</summary>
public static class Town
{
    public static bool RunFrames(Func<bool> until)
    {
        return PlayerLoop.RunUntil(until, TimeSpan.FromSeconds(60));
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame();
    }

    /// <summary>Logs out as the game does (its sessions end, the town's data goes), when a test before left its player in
    /// the town, so that the next login starts afresh (the tests of a run share the engine stand-in and the server). The
    /// caller then loads the title itself, before a frame runs, so that the title logs in only the next account.</summary>
    public static void ToTitle()
    {
        if (SceneManager.GetActiveScene().name != "TownScene")
            return;
        SceneHelper.BackToFrontendMenu();
    }

    /// <summary>A known player of the stand-in logs in from the title and reaches the town, ready to play.</summary>
    public static GameServer.Player Enter(GameServer server, long avatarId, string nickname)
    {
        ToTitle();
        var player = server.AddPlayer(avatarId, nickname);
        CylarixHubPlugin.SetShardId(avatarId.ToString());
        SceneManager.LoadScene("FrontendMenu");
        Assert.True(RunFrames(() => GameManager.IsTownConfigured() && GameManager.Account.UserID == avatarId));
        // The town is ready to play: loaded, in the basic UI state with the Main HUD open.
        Assert.True(RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
            && ManagerBase<DataManager>.Instance.townLoadFinished && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Main HUD Widget")));
        return player;
    }
}
