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

    /// <summary>The title, where the login starts: reached from a town as the game does, through its logout, so that
    /// the login (of the hub account now set) starts afresh.</summary>
    public static void ToTitle()
    {
        if (SceneManager.GetActiveScene().name == "TownScene")
            SceneHelper.BackToFrontendMenu();
        else
        {
            // A session that another test left open (its town unloaded) ends, as the logout ends it.
            if (NetworkManager.Instance.GetConnectionState(TSocketType.TS) != ConnectionState.Disconnected)
                NetworkManager.Instance.EndAuthSessions();
            SceneManager.LoadScene("FrontendMenu");
        }
    }

    /// <summary>The hub account of the player logs in from the title until its town is configured. A player above level 5
    /// (this build's assets are mixed) reads the asset server's list, and the first time in a run is asked to download
    /// its bundles: the player says yes, and the download scene takes the login on.</summary>
    public static void Login(long avatarId)
    {
        CylarixHubPlugin.SetShardId(avatarId.ToString());
        // What the game prints on the way is kept, and told with where the login stood if it never reaches the town.
        var printedLines = new System.IO.StringWriter();
        var log = System.IO.TextWriter.Synchronized(printedLines);
        var output = System.Console.Out;
        var errors = System.Console.Error;
        System.Console.SetOut(log);
        System.Console.SetError(log);
        bool reached;
        try
        {
            ToTitle();
            reached = RunFrames(() =>
            {
                var question = UnityEngine.Object.FindObjectOfType<QuestionWidget>();
                var yes = question != null && question.result == QuestionResult.None ? question.transform.Find("Child/Buttons/Yes").GetComponent<UIButton>() : null;
                if (yes != null && yes.gameObject.activeInHierarchy && yes.onClick.Count > 0)
                    EventDelegate.Execute(yes.onClick);
                return GameManager.IsTownConfigured() && GameManager.Account.UserID == avatarId;
            });
        }
        finally
        {
            System.Console.SetOut(output);
            System.Console.SetError(errors);
        }
        string printed = printedLines.ToString();
        Assert.True(reached, string.Format("login of {0} stopped in {1} (user {2}, TS {3}, UI {4}); the game printed last:\n{5}", avatarId,
            SceneManager.GetActiveScene().name, GameManager.Account.UserID, NetworkManager.Instance.GetConnectionState(TSocketType.TS),
            ManagerBase<UIManager>.Instance.GetCurrentState(), printed.Substring(Math.Max(0, printed.Length - 6000))));
    }

    /// <summary>A known player of the stand-in logs in from the title and reaches the town, ready to play.</summary>
    public static GameServer.Player Enter(GameServer server, long avatarId, string nickname)
    {
        var player = server.AddPlayer(avatarId, nickname);
        Login(avatarId);
        Ready();
        return player;
    }

    /// <summary>The town is ready to play: loaded, in the basic UI state with the Main HUD open; the login's event popups
    /// (queued as UI jobs on reaching the basic state, for a player above level 5) each closed by the player, until a UI
    /// job queued after them runs.</summary>
    public static void Ready()
    {
        Assert.True(RunFrames(() => !CloseLoginPopup() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
            && ManagerBase<DataManager>.Instance.townLoadFinished && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Main HUD Widget")));
        bool settled = false;
        JobHelper.PushUI(false, () => settled = true);
        Assert.True(RunFrames(() => !CloseLoginPopup() && settled && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
    }

    /// <summary>A login event popup shown is closed, as the player closes it (true if one was).</summary>
    static bool CloseLoginPopup()
    {
        var popup = ManagerBase<WidgetManager>.Instance.GetWidget<LoginEventWidget>("Login Event Widget");
        if (popup == null || !popup.IsExpanded())
            return false;
        EventDelegate.Execute(popup.transform.Find("Child/Close").GetComponent<UIButton>().onClick);
        return true;
    }

    /// <summary>The player logged in visits another player's town as a player does: the town's owner made a friend on the
    /// server (if not yet; a new player's level, at the tables' visit limit, raised above it), then the HUD's menu bar, the
    /// friend list and a tap on the friend's visit button. The client keeps the list's page it read (five minutes): a test
    /// that visits several towns makes them all friends, of such a level, before the first visit.</summary>
    public static void Visit(GameServer server, long townAvatarId)
    {
        var owner = server.PlayerOf(townAvatarId);
        int limit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.TownVisitLevelLimitMin);
        if (owner.Avatar.AvatarLevel.Level <= limit)
            owner.Avatar.AvatarLevel.Level = (short)(limit + 1);
        var friends = server.FriendsOf(GameManager.Account.UserID);
        if (!friends.Exists(f => f.AvatarId == townAvatarId))
            friends.Add(new QuavaRix.FriendPaperItem { AvatarId = townAvatarId });

        var hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (!hud.GetSubMenu().IsActive() || !hud.transform.Find("RBSafe/H/SubMenu/A-Friend/BG").gameObject.activeInHierarchy)
            JobTap.On(hud, "RBSafe/H/MenuBar");
        Assert.True(RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        JobTap.On(hud, "RBSafe/H/SubMenu/A-Friend/BG");
        FriendSlot slot = null;
        Assert.True(RunFrames(() => (slot = System.Linq.Enumerable.FirstOrDefault(ManagerBase<WidgetManager>.Instance.GetWidget<FriendWidget>("Friend Widget")?.GetComponentsInChildren<FriendSlot>() ?? new FriendSlot[0],
            s => s.cellData != null && s.gameObject.activeInHierarchy && s.cellData.Data.AvatarId == townAvatarId)) != null));
        JobTap.On(slot.friendView.transform.Find("Button"));
    }
}
