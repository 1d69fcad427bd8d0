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

    /// <summary>A player still in a town (from the test before) logs out to the title, as the game does, so that the
    /// next login starts afresh.</summary>
    public static void LogOut()
    {
        if (SceneManager.GetActiveScene().name != "TownScene")
            return;
        SceneHelper.BackToFrontendMenu();
        Assert.True(RunFrames(() => SceneManager.GetActiveScene().name == "FrontendMenu" && NetworkManager.Instance.GetAuthContext() == null));
    }

    /// <summary>A known player of the stand-in logs in from the title and reaches the town.</summary>
    public static GameServer.Player Enter(GameServer server, long avatarId, string nickname)
    {
        var player = server.AddPlayer(avatarId, nickname);
        LogOut();
        CylarixHubPlugin.SetShardId(avatarId.ToString());
        SceneManager.LoadScene("FrontendMenu");
        Assert.True(RunFrames(() => GameManager.IsTownConfigured() && GameManager.Account.UserID == avatarId));
        return player;
    }
}
