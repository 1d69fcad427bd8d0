using System;
using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;
using Vector2 = UnityEngine.Vector2;

/// <summary>The orders, quests and progress jobs, each from the town as the player reaches it.</summary>
public class OrdersTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public OrdersTests(LoginServer fixture) { server = fixture.Server; }

    static UIManager UI { get { return ManagerBase<UIManager>.Instance; } }
    static WidgetManager Widgets { get { return ManagerBase<WidgetManager>.Instance; } }
    static MyAvatarData Me { get { return ManagerBase<DataManager>.Instance.GetMyAvatar(); } }

    static MainHUDWidget Hud { get { return Widgets.GetWidget<MainHUDWidget>("Main HUD Widget"); } }

    static T Open<T>(string widget) where T : MonoBehaviour
    {
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<T>(widget) != null && Widgets.IsWidgetActive(widget)));
        return Widgets.GetWidget<T>(widget);
    }

    [Fact]
    public void AchievementRewardsAreCollected()
    {
        Town.Enter(server, 5201, "Ada");
        int coin = Me.Money.Coin;
        Hud.OnClickAchieve();
        var widget = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));

        // Each group's slot collects its reward: the group is complete and its money arrives.
        foreach (var group in new[] { "001", "002" })
            widget.slotGrid.transform.Find(group).GetComponent<AchieveSlot>().OnClickGetItem();
        Assert.True(Town.RunFrames(() => Me.Achievements.All(a => a.State == AchievementState.Complete)));
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 150));
    }

    [Fact]
    public void LevelRewardsAreCollectedUpToTheLevel()
    {
        Town.Enter(server, 5206, "Lev");
        int coin = Me.Money.Coin;
        Hud.OnClickAchieve();
        var achieve = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => achieve.IsExpanded()));

        // The reward's exp takes the player from level 1 to 3: the rewards of levels 2 and 3 follow, one at a time.
        achieve.slotGrid.transform.Find("001").GetComponent<AchieveSlot>().OnClickGetItem();
        Assert.True(Town.RunFrames(() => Me.RewardLevel == 3));
        achieve.OnClickClose();
        Assert.Equal(3, Me.Level);
        var levelUp = Open<LevelUpWidget>("Level Up Widget");
        Assert.Equal(LevelUpWidget.VIEW_TYPE.LEVEL_UP, levelUp.viewType);
        Assert.True(Town.RunFrames(() => levelUp.level == 3 && Me.Money.Coin == coin + 100 + 100 + 150));

        // The level's tap previews the next level; at the last level of the table it does nothing.
        levelUp.OnClose();
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));
        Hud.OnClickLevel();
        Assert.True(Town.RunFrames(() => levelUp.viewType == LevelUpWidget.VIEW_TYPE.LEVEL_PREVIEW && levelUp.level == 4 && levelUp.IsExpanded()));
        levelUp.OnClose();
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !Widgets.IsWidgetActive("Level Up Widget")));
        Me.Level = 10;
        Hud.OnClickLevel();
        Town.RunFrames(10);
        Assert.Equal(UIState.Normal, UI.GetCurrentState());
        Assert.False(Widgets.IsWidgetActive("Level Up Widget"));
    }

    [Fact]
    public void DwellersAreInvitedWithTheirTickets()
    {
        Town.Enter(server, 5205, "Dora");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.Equal(10, Me.Ticket.FindItemByRefID(501));

        NetworkHelper.SendDwellerAdd(3101);
        NetworkHelper.SendDwellerAdd(3201);
        Assert.True(Town.RunFrames(() => town.Dwellers.Count == 2));
        Assert.Equal(new[] { 3101, 3201 }, town.Dwellers.Select(d => d.DwellerRef.ID).OrderBy(i => i));
        Assert.Equal(0, Me.Ticket.FindItemByRefID(501));
        Assert.Equal(0, Me.Ticket.FindItemByRefID(502));
    }

    [Fact]
    public void AttendanceDaysAreAttended()
    {
        Town.Enter(server, 5209, "Tess");
        int coin = Me.Money.Coin, crystal = Me.Money.Crystal;
        short month = Me.Attendance.Month;

        NetworkHelper.SendAttendanceBasicAttend(month, 1, Vector2.zero);
        Assert.True(Town.RunFrames(() => Me.AvatarAttendance.LastAttendDayNo == 1));
        NetworkHelper.SendAttendanceBasicAttend(month, 2, Vector2.zero);
        Assert.True(Town.RunFrames(() => Me.AvatarAttendance.LastAttendDayNo == 2 && Me.Money.Crystal == crystal + 5));
        Assert.Equal(coin + 100, Me.Money.Coin);
    }

    [Fact]
    public void RaftOpensNowAndBoatsAreBought()
    {
        Town.Enter(server, 5202, "Rafe");
        var raft = ManagerBase<DataManager>.Instance.GetRaft();
        Assert.NotNull(raft);

        bool opened = false;
        NetworkHelper.SendRaftOpenNow(0, () => opened = true, null);
        Assert.True(Town.RunFrames(() => opened));
        Assert.Equal(QuavaRix.RaftState.Playing, ManagerBase<DataManager>.Instance.GetRaft().State);

        NetworkHelper.SendAddBoat(1, null);
        NetworkHelper.SendAddBoat(2, null);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetBoatList().Count == 2));
    }

    [Fact]
    public void FameRankingIsRecorded()
    {
        Town.Enter(server, 5208, "Fay");
        bool next = false;
        NetworkHelper.SendFameRankingRecord(GOAction.New().OnLive(() => next = true));
        Assert.True(Town.RunFrames(() => next));
        var ranking = ManagerBase<DataManager>.Instance.GetRankingListData().fameRankingData;
        Assert.Equal(5208, ranking.MyRecord.AvatarId);
    }

    [Fact]
    public void BannerEventsArriveWithTheLogin()
    {
        Town.Enter(server, 5210, "Bea");
        Assert.Equal(2, Me.EventData.EventList.Count(e => e.EventType == PayEventType.CafeEvent));
    }
}
