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

    static bool Shown(string widget)
    {
        var w = Widgets.GetWidget<WidgetBaseEx>(widget);
        return w != null && w.IsExpanded();
    }

    static T Open<T>(string widget) where T : MonoBehaviour
    {
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<T>(widget) != null && Widgets.IsWidgetActive(widget)));
        return Widgets.GetWidget<T>(widget);
    }

    [Fact]
    public void AchievementRewardsAreCollected()
    {
        Town.Enter(server, 5201, "Ada");
        int crystal = Me.Money.Crystal;
        JobTap.Hud("OnClickAchieve");
        var widget = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));

        // Each group's slot collects its reward: the group is complete and its money arrives.
        foreach (var group in new[] { "001", "002" })
            JobTap.On(widget.slotGrid.transform.Find(group + "/Child/RewardView/Collect/BG"));
        Assert.True(Town.RunFrames(() => Me.Achievements.All(a => a.State == AchievementState.Complete)));
        Assert.True(Town.RunFrames(() => Me.Money.Crystal == crystal + 5));
        foreach (var group in new[] { "001", "002" })
            Assert.True(widget.slotGrid.transform.Find(group + "/Child/Complete").gameObject.activeSelf);
        // The progress beside them counts every step of a complete achievement: all of the table's steps are done.
        int steps = BlueprintStorage.Instance.Tables.Achievement.Records.Count;
        Assert.True(Town.RunFrames(() => widget.transform.Find("Child/Result/Text").GetComponent<UILabel>().text == steps + " / " + steps));
    }

    /// <summary>An achievement's reward collected from the Achieve widget; the widget is closed again.</summary>
    static void CollectAchievement(string group)
    {
        JobTap.Hud("OnClickAchieve");
        var achieve = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => achieve.IsExpanded()));
        JobTap.On(achieve.slotGrid.transform.Find(group + "/Child/RewardView/Collect/BG"));
        // The widget ignores a close while it redraws after the answer: closed once it shows the result again.
        Assert.True(Town.RunFrames(() => Me.Achievements.Find(a => a.GroupRef == int.Parse(group)).State == AchievementState.Complete && achieve.IsExpanded()));
        JobTap.On(achieve, "Child/Close");
        Assert.True(Town.RunFrames(() => !Shown("Achieve Widget")));
    }

    /// <summary>Frames run until the condition holds, the player closing the login's event popups on the way: a player
    /// who passes level 5 gets those of the login (kept until then) on the next return to the basic state, and they
    /// hold back the UI's next jobs (the level-up screens) until closed.</summary>
    static bool ClosingLoginPopups(Func<bool> until)
    {
        return Town.RunFrames(() =>
        {
            var popup = Widgets.GetWidget<LoginEventWidget>("Login Event Widget");
            if (popup != null && popup.IsExpanded())
                JobTap.On(popup, "Child/Close");
            return until();
        });
    }

    /// <summary>The level-up screen of each level in turn, each closed by the player.</summary>
    static void LevelUpScreens(int from, int to)
    {
        for (int level = from; level <= to; level++)
        {
            LevelUpWidget levelUp = null;
            Assert.True(ClosingLoginPopups(() => (levelUp = Widgets.GetWidget<LevelUpWidget>("Level Up Widget")) != null && levelUp.level == level && levelUp.IsExpanded()), "level-up screen " + level + ", shown: " + (levelUp == null ? "none" : levelUp.level + " " + levelUp.viewType + " " + levelUp.IsExpanded()));
            Assert.Equal(LevelUpWidget.VIEW_TYPE.LEVEL_UP, levelUp.viewType);
            JobTap.On(levelUp, "Child/Close");
        }
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !Shown("Level Up Widget")));
    }

    [Fact]
    public void LevelRewardsAreCollectedUpToTheLastLevel()
    {
        Town.Enter(server, 5206, "Lev");
        int coin = Me.Money.Coin;

        // The first reward's exp takes the player from level 1 to 3: the rewards of levels 2 and 3 follow, one at a
        // time, each with its screen. Level 3 opens its level chance shop's offer before its screen, priced in the store:
        // its payment goes to the store, which refuses it unpaid (nothing given), and its close closes it.
        CollectAchievement("001");
        Assert.Equal(3, Me.Level);
        LevelUpScreens(2, 2);
        var offer = Open<LevelChanceShopWidget>("LevelChanceShop Widget");
        Assert.True(Town.RunFrames(() => offer.IsExpanded()));
        Assert.Equal("Level 3 Pack", offer.transform.Find("Child/Title/Label").GetComponent<UILabel>().text);
        Assert.Equal("$2.99", offer.transform.Find("Child/Button/Label").GetComponent<UILabel>().text);
        int coinBefore = Me.Money.Coin, crystal = Me.Money.Crystal;
        JobTap.On(offer, "Child/Button");
        Assert.True(offer.iapWaitPanel.IsPlaying());
        Assert.True(Town.RunFrames(() => !offer.iapWaitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()));
        Assert.Equal((coinBefore, crystal), (Me.Money.Coin, Me.Money.Crystal));
        JobTap.On(offer, "Child/Close");
        LevelUpScreens(3, 3);
        Assert.False(Shown("LevelChanceShop Widget"));
        Assert.Equal(3, Me.RewardLevel);
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 100 + 100 + 150));

        // The level's tap previews the next level.
        JobTap.Hud("OnClickLevel");
        LevelUpWidget preview = null;
        Assert.True(Town.RunFrames(() => (preview = Widgets.GetWidget<LevelUpWidget>("Level Up Widget")) != null && preview.level == 4 && preview.IsExpanded()));
        Assert.Equal(LevelUpWidget.VIEW_TYPE.LEVEL_PREVIEW, preview.viewType);
        JobTap.On(preview, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !Shown("Level Up Widget")));

        // The second takes the player to the last level of the table, where the tap has no next level to preview.
        // Level 6 of this mixed build goes on to its download scene (UIJobs.cs:80, DownloadSceneMain.cs:85): once its
        // bundles are in (another player above level 5 logged in before in this run), that scene logs the player in
        // again at once, and the rewards above level 6 are not collected; else its question waits and the screens go on.
        int logins = server.Received<AvatarTownLoginVisitReq>().Length;
        CollectAchievement("002");
        LevelUpScreens(4, 6);
        LevelUpWidget seventh = null;
        Assert.True(ClosingLoginPopups(() => server.Received<AvatarTownLoginVisitReq>().Length > logins
            || ((seventh = Widgets.GetWidget<LevelUpWidget>("Level Up Widget")) != null && seventh.level == 7 && seventh.IsExpanded())));
        if (server.Received<AvatarTownLoginVisitReq>().Length > logins)
            Town.Ready();
        else
        {
            LevelUpScreens(7, 10);
            Assert.Equal(10, Me.RewardLevel);
        }
        Assert.Equal(10, Me.Level);
        JobTap.Hud("OnClickLevel");
        Town.RunFrames(10);
        Assert.Equal(UIState.Normal, UI.GetCurrentState());
        Assert.False(Shown("Level Up Widget"));
    }

    /// <summary>The time order's NPC talked to (the player walks there); the dialog's text is tapped through until it
    /// shows the view the condition waits for.</summary>
    static DialogWidget TalkUntil(Func<DialogWidget, bool> until)
    {
        DialogWidget dialog = null;
        Assert.True(Town.RunFrames(() =>
        {
            dialog = Widgets.GetWidget<DialogWidget>("Dialog Widget");
            if (dialog == null || UI.GetCurrentState() != UIState.Dialog)
                return false;
            if (until(dialog))
                return true;
            JobTap.On(dialog, "Touch");
            return false;
        }), "talk: " + UI.GetCurrentState());
        return dialog;
    }

    [Fact]
    public void TimeOrderIsAddedByTheTownAndItsBoxesSupplied()
    {
        Town.Enter(server, 5203, "Tim");
        var quests = ManagerBase<QuestManager>.Instance;
        // The town's own check asks for a time order when it has none (at most once a minute, QuestManager.cs:279).
        Assert.True(Town.RunFrames(() => quests.TimeOrderData != null));
        var order = quests.TimeOrderData.TimeOrder;
        Assert.Equal(3, order.BoxList.Count);

        // The column's tap on the new order offers its NPC's talk in the target action menu; its button shows the order,
        // which the player accepts: the supply widget opens.
        // The column takes in a new order when it is shown next (QuestWidget.ResetLayout): the player looks at the
        // achievements first.
        JobTap.Hud("OnClickAchieve");
        var achieve = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => achieve.IsExpanded()));
        JobTap.On(achieve, "Child/Close");
        var column = Open<QuestWidget>("Quest Widget").view.transform.Find("Slots");
        Assert.True(Town.RunFrames(() => column.Find(QuestWidget.TimeOrderSlot) != null));
        TapQuest(column.Find(QuestWidget.TimeOrderSlot));
        var menu = Open<TargetActionWidget>("Target Action Widget");
        Assert.True(Town.RunFrames(() => menu.IsExpanded()));
        Finger.TapAction(menu, ActionButtonID.TimeTalk);
        var dialog = TalkUntil(d => d.transform.Find("Child/Views/TimeOrder").gameObject.activeSelf);
        EventDelegate.Execute(dialog.transform.Find("Child/Views/TimeOrder/Accept").GetComponent<UIButton>().onClick);
        var supply = Open<TimeOrderSupplyWidget>("TimeOrder Supply Widget");
        Assert.True(Town.RunFrames(() => supply.IsExpanded()));
        Assert.Equal(TimeOrderState.Accepted, order.TimeOrderState);

        // Each of the first two boxes: its tooltip's supply walks the player to the NPC, whose talk hands the goods
        // over; the box's reward shows, and is collected when closed. The widget, opened again from the column, shows
        // the box checked.
        var grid = supply.actions.Find("Grid");
        int coin = Me.Money.Coin;
        foreach (var box in new[] { "1", "2" })
        {
            EventDelegate.Execute(grid.Find(box + "/Icon/Box").GetComponent<UIEventTrigger>().onClick);
            EventDelegate.Execute(supply.tooltip.Find("Supply").GetComponent<UIEventTrigger>().onClick);
            dialog = TalkUntil(d => d.transform.Find("Child/Buttons/0_Quest").gameObject.activeSelf);
            // The hand-over: the NPC's thanks, tapped through, end the talk; then the box's reward shows, and closing it
            // supplies the box.
            JobTap.On(dialog, "Child/Buttons/0_Quest");
            Assert.True(Town.RunFrames(() =>
            {
                if (UI.GetCurrentState() == UIState.Dialog)
                    JobTap.On(dialog, "Touch");
                return Shown("Quest Reward Widget");
            }), "box " + box + " reward");
            JobTap.On(Widgets.GetWidget<QuestRewardWidget>("Quest Reward Widget"), "Child/Close");
            Assert.True(Town.RunFrames(() => order.BoxList[int.Parse(box) - 1].BoxState == TimeOrderBoxState.Closed && UI.GetCurrentState() == UIState.Normal), "box " + box);
            // The quest column, shown again, holds the order's slot, whose tap opens the widget again.
            var slots = Open<QuestWidget>("Quest Widget").view.transform.Find("Slots");
            Assert.True(Town.RunFrames(() => slots.Find(QuestWidget.TimeOrderSlot) != null));
            TapQuest(slots.Find(QuestWidget.TimeOrderSlot));
            supply = Open<TimeOrderSupplyWidget>("TimeOrder Supply Widget");
            Assert.True(Town.RunFrames(() => supply.IsExpanded()));
            grid = supply.actions.Find("Grid");
            Assert.True(grid.Find(box + "/Check").gameObject.activeSelf);
        }
        Assert.Equal(5 - 2, Me.StuffStorage.FindItemByRefID(29101));
        Assert.Equal(5 - 3, Me.StuffStorage.FindItemByRefID(29102));
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 2 * 10 + 3 * 15));

        // The third box asks for four of the first goods, and the barn holds three: its supply asks the crystal
        // payment for the lacking goods, and nothing is supplied.
        int sent = server.Received<TimeOrderSupplyReq>().Length;
        EventDelegate.Execute(grid.Find("3/Icon/Box").GetComponent<UIEventTrigger>().onClick);
        Assert.Equal("3/4", supply.tooltip.Find("Item/Count").GetComponent<UILabel>().text);
        EventDelegate.Execute(supply.tooltip.Find("Supply").GetComponent<UIEventTrigger>().onClick);
        Assert.True(Town.RunFrames(() => Widgets.IsWidgetActive("CrystalPayment Widget")));
        Assert.Equal(sent, server.Received<TimeOrderSupplyReq>().Length);
        Assert.Equal(TimeOrderBoxState.Opened, order.BoxList[2].BoxState);

        // The payment cancelled, the supply asks it again: the second lists only the one lacking good at its own price,
        // and its OK buys that one good alone; the box is then supplied.
        var payment = Widgets.GetWidget<CrystalPaymentWidget>("CrystalPayment Widget");
        Assert.True(Town.RunFrames(() => payment.IsExpanded()));
        string price = payment.crystalCountText.text;
        Assert.Equal(1, payment.grid.transform.childCount);
        JobTap.On(payment, "Child/Cancel");
        Assert.True(Town.RunFrames(() => payment == null || !payment.transform.Find("Child").gameObject.activeSelf));
        EventDelegate.Execute(supply.tooltip.Find("Supply").GetComponent<UIEventTrigger>().onClick);
        payment = Open<CrystalPaymentWidget>("CrystalPayment Widget");
        Assert.True(Town.RunFrames(() => payment.IsExpanded()));
        Assert.Equal(1, payment.grid.transform.childCount);
        Assert.Equal("3/4", payment.grid.transform.GetChild(0).Find("Value").GetComponent<UILabel>().text);
        Assert.Equal(price, payment.crystalCountText.text);
        int crystal = Me.Money.Crystal, bought = server.Received<BarnItemBuyNowReq>().Length;
        JobTap.On(payment, "Child/Count");
        JobTap.Confirm(payment.transform.Find("Child/Count"));
        Assert.True(Town.RunFrames(() => server.Received<BarnItemBuyNowReq>().Length == bought + 1 && Me.Money.Crystal == crystal - int.Parse(price)));
        var buy = server.Received<BarnItemBuyNowReq>().Last();
        Assert.Equal(int.Parse(price), buy.CostCrystal);
        Assert.Equal(new[] { (29101, 1) }, buy.ItemList.Select(i => (i.ItemRef, (int)i.Count)));
        dialog = TalkUntil(d => d.transform.Find("Child/Buttons/0_Quest").gameObject.activeSelf);
        JobTap.On(dialog, "Child/Buttons/0_Quest");
        Assert.True(Town.RunFrames(() =>
        {
            if (UI.GetCurrentState() == UIState.Dialog)
                JobTap.On(dialog, "Touch");
            return Shown("Quest Reward Widget");
        }), "box 3 reward");
        JobTap.On(Widgets.GetWidget<QuestRewardWidget>("Quest Reward Widget"), "Child/Close");
        Assert.True(Town.RunFrames(() => order.BoxList[2].BoxState == TimeOrderBoxState.Closed));
        Assert.Equal(0, Me.StuffStorage.FindItemByRefID(29101));
    }

    /// <summary>The dwellers invited from the Dweller Widget (the HUD's dweller button): each one's slot opens its detail,
    /// whose invite spends its tickets. The list stays open.</summary>
    static DwellerWidget InviteDwellers(params int[] ids)
    {
        var town = ManagerBase<DataManager>.Instance.GetTown();
        JobTap.Hud("OnClickDweller");
        var list = Open<DwellerWidget>("Dweller Widget");
        Assert.True(Town.RunFrames(() => list.IsExpanded()));
        foreach (var id in ids)
        {
            JobTap.On(list.dwellerGrid.transform.Find(id + "/Face"));
            var detail = Open<DwellerDetailWidget>("Dweller Detail Widget");
            // Once expanded, the detail shows the dweller's look, which the invite animates.
            Assert.True(Town.RunFrames(() => detail.IsExpanded() && UI.dwellerCam != null));
            Assert.True(detail.transform.Find("Child/Invite").gameObject.activeSelf);
            JobTap.On(detail, "Child/Invite");
            Assert.True(Town.RunFrames(() => town.Dwellers.Exists(d => d.DwellerRef.ID == id) && detail.myDwellerData != null), "dweller " + id);
            JobTap.On(detail, "Child/Close");
            Assert.True(Town.RunFrames(() => !Shown("Dweller Detail Widget")));
        }
        return list;
    }

    [Fact]
    public void DwellersAreInvitedWithTheirTickets()
    {
        Town.Enter(server, 5205, "Dora");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.Equal(10, Me.Ticket.FindItemByRefID(501));

        // The HUD's dweller button opens the list; each dweller's slot opens its detail, whose invite spends its tickets.
        var list = InviteDwellers(3101, 3201);
        Assert.Equal(new[] { 3101, 3201 }, town.Dwellers.Select(d => d.DwellerRef.ID).OrderBy(i => i));
        Assert.Equal(0, Me.Ticket.FindItemByRefID(501));
        Assert.Equal(0, Me.Ticket.FindItemByRefID(502));
        // The list shows both as owned.
        foreach (var id in new[] { "3101", "3201" })
            Assert.True(list.dwellerGrid.transform.Find(id + "/Owned").gameObject.activeSelf);

        // The mission tab shows each owned dweller's grade; the action tab each waiting dweller and the six action slots.
        JobTap.On(list.tabs.Find("1"));
        Assert.Equal(2, list.missionGrid.transform.childCount);
        JobTap.On(list.tabs.Find("3"));
        Assert.Equal(2, list.actionWaitGrid.transform.childCount);
        Assert.Equal(6, list.actionGrid.transform.childCount);
        Assert.True(list.actionGrid.transform.Find("00/Empty").gameObject.activeSelf);
        JobTap.On(list, "Child/Close");

        // Logged in again, the town holds both (the server's state), and each one's agent waits indoors.
        Town.Login(5205);
        Town.Ready();
        town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.Equal(new[] { 3101, 3201 }, town.Dwellers.Select(d => d.DwellerRef.ID).OrderBy(i => i));
        foreach (var id in new[] { 3101, 3201 })
            Assert.True(Town.RunFrames(() => ManagerBase<AgentManager>.Instance.GetAgent(new InstanceID(IdentifierType.Npc, id))?.currentExec?.currentState?.ID == "IndoorDweller_Active"), "agent " + id);

        // The mission tab's icon of the first opens its missions: the two of its row, each box owing its count.
        JobTap.Hud("OnClickDweller");
        list = Open<DwellerWidget>("Dweller Widget");
        Assert.True(Town.RunFrames(() => list.IsExpanded()));
        JobTap.On(list.tabs.Find("1"));
        JobTap.On(list.missionGrid.transform.Find("00/Face"));
        var missions = Open<DwellerMissionWidget>("Dweller Mission Widget");
        Assert.True(Town.RunFrames(() => missions.IsExpanded()));
        Assert.Equal(2, missions.missionGrid.childCount);
        Assert.Equal("0/2", missions.missionGrid.GetChild(0).Find("Slots/Grid/1/Open/Count").GetComponent<UILabel>().text);
        Assert.Equal(2, missions.missionGrid.GetChild(1).Find("Slots/Grid").childCount);
        JobTap.On(missions, "Child/Close");
        Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Dweller Mission Widget") && Widgets.IsWidgetActive("Dweller Widget")));
    }

    [Fact]
    public void ADwellerMissionsBoxIsSuppliedFromItsWidgetThenTheMissionGivesItsReward()
    {
        var player = Town.Enter(server, 5216, "Mia");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        var list = InviteDwellers(3101);
        JobTap.On(list.tabs.Find("1"));
        JobTap.On(list.missionGrid.transform.Find("00/Face"));
        var missions = Open<DwellerMissionWidget>("Dweller Mission Widget");
        Assert.True(Town.RunFrames(() => missions.IsExpanded()));
        var mission = town.DwellerMissions.Find(m => m.MissionRef == 3301);
        var box = mission.MissionBoxList[0];
        int exp = Me.Stat.Exp;

        // The first mission's box of two teas tapped: its supply widget, the barn's two teas and a button of each count.
        DwellerSupplyWidget OpenSupply()
        {
            EventDelegate.Execute(missions.missionGrid.GetChild(0).Find("Slots/Grid/1/Frame").GetComponent<UIEventTrigger>().onClick);
            var widget = Open<DwellerSupplyWidget>("Dweller Supply Widget");
            Assert.True(Town.RunFrames(() => widget.IsExpanded()));
            return widget;
        }
        var supply = OpenSupply();
        Assert.Equal("2", supply.itemView.Find("Count").GetComponent<UILabel>().text);
        Assert.Equal("0/2", supply.gage.Find("Value").GetComponent<UILabel>().text);
        Assert.False(supply.buttons.Find("5/Button").gameObject.activeSelf);
        UIButton One(DwellerSupplyWidget widget) { return widget.buttons.Find("1/Button/BG").GetComponent<UIButton>(); }

        // One tea supplied: it leaves the barn, pays its mission exp, and the box owes one.
        EventDelegate.Execute(One(supply).onClick);
        Assert.True(Town.RunFrames(() => box.RemainCount == 1 && Me.StuffStorage.FindItemByRefID(2303) == 1));
        Assert.Equal("1/2", supply.gage.Find("Value").GetComponent<UILabel>().text);
        Assert.True(Town.RunFrames(() => Me.Stat.Exp == exp + 4));

        // The other tea gone meanwhile (the server's barn): the supply is refused as lacking, the client told to try again.
        server.Stuff(player, 2303, -1);
        int alerts = Resources.FindObjectsOfTypeAll<FloatingMessage>().Length;
        EventDelegate.Execute(One(supply).onClick);
        Assert.True(Town.RunFrames(() => Resources.FindObjectsOfTypeAll<FloatingMessage>().Length > alerts));
        Assert.Equal(1, box.RemainCount);
        Assert.Equal(1, player.Town.DwellerMissionList.Find(m => m.MissionRef == 3301).MissionBoxList[0].RemainCount);
        EventDelegate.Execute(supply.transform.Find("Child/Close").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Dweller Supply Widget")));

        // The tea back, the box is opened again and supplied in full: it is done, and the mission's reward button shows.
        server.Stuff(player, 2303, 1);
        supply = OpenSupply();
        EventDelegate.Execute(One(supply).onClick);
        Assert.True(Town.RunFrames(() => box.BoxState == QuavaRix.MissionBoxState.Closed && supply.transform.Find("Child/Complete").gameObject.activeSelf));
        Assert.False(supply.buttons.gameObject.activeSelf);
        EventDelegate.Execute(supply.transform.Find("Child/Close").GetComponent<UIButton>().onClick);
        var reward = missions.missionGrid.GetChild(0).Find("On/Reward/Button");
        Assert.True(Town.RunFrames(() => reward.gameObject.activeSelf));

        // Its reward collected: the mission is closed, and its shoulder bag is in the bag of body accessories.
        EventDelegate.Execute(reward.GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => mission.State == QuavaRix.MissionState.Closed));
        Assert.True(Town.RunFrames(() => Me.ClothBagList.Exists(b => b.ItemList.Exists(i => i.EquipmentRef == 21101))));
        Assert.Equal(QuavaRix.MissionState.Closed, player.Town.DwellerMissionList.Find(m => m.MissionRef == 3301).State);
    }

    /// <summary>Into the town as a player above level 5: the HUD shows its login event button only to such a player
    /// (MainHUDWidget.HasAnyEvent).</summary>
    void EnterAboveLevel5(long avatarId, string nickname)
    {
        server.AddPlayer(avatarId, nickname).Avatar.AvatarLevel.Level = 6;
        Town.Login(avatarId);
        Town.Ready();
    }

    /// <summary>The Login Event Widget opened from the HUD's login event button, on this month's attendance.</summary>
    static LoginEventWidget OpenLoginEvents()
    {
        JobTap.Hud("OnClickLoginEvent");
        var widget = Open<LoginEventWidget>("Login Event Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));
        return widget;
    }

    [Fact]
    public void AttendanceDaysAreAttended()
    {
        EnterAboveLevel5(5209, "Tess");
        int coin = Me.Money.Coin, crystal = Me.Money.Crystal;

        // The attendance tab lists the month's days; today's day is attended from its slot, and the next once the widget
        // is opened again.
        foreach (var day in new[] { 1, 2 })
        {
            var widget = OpenLoginEvents();
            var slots = widget.eventView.Find("Attendance/Panel/Slots");
            Assert.True(widget.eventView.Find("Attendance").gameObject.activeSelf);
            Assert.Equal(2, slots.childCount);
            var slot = slots.Find((day - 1).ToString("D2"));
            Assert.True(slot.GetComponent<LoginEventSlot>().rewardable);
            EventDelegate.Execute(slot.Find("Icon").GetComponent<UIEventTrigger>().onClick);
            Assert.True(Town.RunFrames(() => Me.AvatarAttendance.LastAttendDayNo == day), "day " + day);
            JobTap.On(widget, "Child/Close");
            Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !Shown("Login Event Widget")));
        }
        Assert.True(Town.RunFrames(() => Me.Money.Crystal == crystal + 5));
        Assert.Equal(coin + 100, Me.Money.Coin);

        // The attendance event's tab: its days attended one after the other from their slots, then its completion reward
        // from its special slot.
        int heart = Me.Money.Heart;
        var events = OpenLoginEvents();
        JobTap.On(events.tabs.transform.Find("03/Off"));
        var view = events.eventView.Find("AttendanceEvent");
        Assert.True(view.gameObject.activeSelf);
        foreach (var day in new[] { 1, 2 })
        {
            Assert.True(Town.RunFrames(() => view.Find("Slots/" + (day - 1).ToString("D2")) is Transform s && s.GetComponent<LoginEventSlot>().rewardable), "day " + day);
            EventDelegate.Execute(view.Find("Slots/" + (day - 1).ToString("D2") + "/Icon").GetComponent<UIEventTrigger>().onClick);
            Assert.True(Town.RunFrames(() => Me.AvatarAttendanceEvent.LastAttendDayNo == day), "event day " + day);
        }
        Assert.True(Town.RunFrames(() => view.Find("SpecialItem/SpecialItem").GetComponent<LoginEventSlot>().rewardable));
        EventDelegate.Execute(view.Find("SpecialItem/SpecialItem/Icon").GetComponent<UIEventTrigger>().onClick);
        Assert.True(Town.RunFrames(() => Me.AvatarAttendanceEvent.CompleteRewarded && Me.Money.Crystal == crystal + 5 + 3));
        Assert.Equal(coin + 100 + 50, Me.Money.Coin);
        Assert.Equal(heart + 2, Me.Money.Heart);
        JobTap.On(events, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !Shown("Login Event Widget")));
    }

    [Fact]
    public void LoginEventsAreListedByTab()
    {
        EnterAboveLevel5(5211, "Lena");
        var widget = OpenLoginEvents();
        // A tab for the attendance, each banner event and the attendance event, in their order; the banner's tab shows its web link.
        Assert.Equal(4, widget.tabs.transform.childCount);
        Assert.Equal("Banner 1", widget.tabs.transform.Find("01/On/Label").GetComponent<UILabel>().text);
        JobTap.On(widget.tabs.transform.Find("01/Off"));
        Assert.True(widget.eventView.Find("WebLink").gameObject.activeSelf);
        Assert.False(widget.eventView.Find("Attendance").gameObject.activeSelf);
        Assert.True(widget.tabs.transform.Find("01/On").gameObject.activeSelf);
        // The only category with events is the first; the others are hidden.
        Assert.True(widget.categories.transform.Find("1").gameObject.activeSelf);
        Assert.False(widget.categories.transform.Find("2").gameObject.activeSelf);
        JobTap.On(widget, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));
    }

    /// <summary>The player's tap on a quest's slot in the quest column.</summary>
    static void TapQuest(Transform slot)
    {
        EventDelegate.Execute(slot.Find("Icon").GetComponent<UIEventTrigger>().onClick);
    }

    [Fact]
    public void QuestsOfTheLoginAreShownAndOneIsCompleted()
    {
        Town.Enter(server, 5213, "Quinn");
        int coin = Me.Money.Coin;
        // The quest column of the basic state shows the login's main and side quests.
        var column = Open<QuestWidget>("Quest Widget");
        var slots = column.view.transform.Find("Slots");
        Assert.True(Town.RunFrames(() => slots.Find(QuestWidget.MainQuestSlot) != null && slots.Find(QuestWidget.SideQuestSlot) != null));

        // The side quest, opened, shows its steps and rewards.
        TapQuest(slots.Find(QuestWidget.SideQuestSlot));
        var info = Open<QuestInfoWidget>("Quest Info Widget");
        Assert.True(Town.RunFrames(() => info.IsExpanded()));
        Assert.Equal("A workshop", info.title.text);
        Assert.NotNull(info.rewards.Find("Coin"));
        Assert.False(info.transform.Find("Child/Complete").gameObject.activeSelf);
        JobTap.On(info, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !Shown("Quest Info Widget")));

        // The main quest, done, shows its rewards; closing them completes it: its coin is paid and the next one comes.
        TapQuest(slots.Find(QuestWidget.MainQuestSlot));
        var reward = Open<QuestRewardWidget>("Quest Reward Widget");
        Assert.True(Town.RunFrames(() => reward.IsExpanded()));
        Assert.NotNull(reward.transform.Find("Child/Reward/Grid/Coin"));
        JobTap.On(reward, "Child/Close");
        var quests = ManagerBase<QuestManager>.Instance;
        Assert.True(Town.RunFrames(() => quests.MainQuestData != null && quests.MainQuestData.refId == 102 && Me.Money.Coin == coin + 50));
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));
    }

    [Fact]
    public void RaftOpensAfterItsWaitAndTwoBoxesAreShipped()
    {
        // A player who has rebuilt the town's broken dock.
        var player = server.AddPlayer(5202, "Rafe");
        player.Town.SlotBuildingList[0].SlotBuildingRef = 2;
        Town.Login(5202);
        Town.Ready();
        int coin = Me.Money.Coin;

        // The dock's tap shows the raft waiting to open with its order's two goods, an hour left (10 crystals to open
        // it now).
        var dock = BuildingManager.Instance.FindController(new InstanceID(IdentifierType.SlotBuilding, 201)).GetGameObject();
        Finger.TapOn(dock, () => Widgets.GetWidget<RaftWaitWidget>("Raft Wait Widget") is RaftWaitWidget w && w.IsExpanded());
        var wait = Open<RaftWaitWidget>("Raft Wait Widget");
        Assert.True(wait.transform.Find("Child/Container/1/Slot/Open").gameObject.activeSelf);
        Assert.False(wait.transform.Find("Child/Container/2").gameObject.activeSelf);
        Assert.True(Town.RunFrames(() => wait.transform.Find("Child/Button/Value").GetComponent<UILabel>().text == "10"));

        // The hour passes on the stand-in's clock while the player is away; back in the town, the raft fleet asks the
        // raft open by itself, and the dock's tap opens the raft.
        int opened = server.Received<RaftOpenReq>().Length;
        server.Advance(TimeSpan.FromHours(1));
        Town.Login(5202);
        Town.Ready();
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetRaft().State == QuavaRix.RaftState.Playing));
        Assert.Equal(opened + 1, server.Received<RaftOpenReq>().Length);
        dock = BuildingManager.Instance.FindController(new InstanceID(IdentifierType.SlotBuilding, 201)).GetGameObject();
        Finger.TapOn(dock, () => Widgets.GetWidget<RaftWidget>("Raft Widget") is RaftWidget w && w.IsExpanded());
        var raft = Open<RaftWidget>("Raft Widget");

        // Three rows of a box for each good; the first row's two boxes are shipped from their action menu.
        var grids = raft.transform.Find("Child/Grids");
        Assert.Equal(6, grids.childCount);
        foreach (var box in new[] { "11", "12" })
        {
            JobTap.On(grids.Find(box));
            Assert.True(raft.transform.Find("Child/Action").gameObject.activeSelf);
            JobTap.On(raft, "Child/Action/Child/Raft");
            Assert.True(Town.RunFrames(() => grids.Find(box) != null && grids.Find(box + "/Closed").gameObject.activeSelf), "box " + box);
        }
        Assert.True(Town.RunFrames(() => raft.transform.Find("Child/L1/Value").GetComponent<UILabel>().text == "2/2"));
        Assert.Equal(5 - 2, Me.StuffStorage.FindItemByRefID(29101));
        Assert.Equal(5 - 3, Me.StuffStorage.FindItemByRefID(29102));
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 2 * 10 + 3 * 15));

        // The second row's box of the second good asks for three more, and the barn holds two: the crystal payment
        // asks for the lacking goods, and nothing is shipped.
        int sent = server.Received<RaftBoxSupplyReq>().Length;
        JobTap.On(grids.Find("22"));
        JobTap.On(raft, "Child/Action/Child/Raft");
        Assert.True(Town.RunFrames(() => Widgets.IsWidgetActive("CrystalPayment Widget")));
        Assert.Equal(sent, server.Received<RaftBoxSupplyReq>().Length);
        Assert.True(grids.Find("22/Active").gameObject.activeSelf);

        // The payment declined, the raft is sent with its first row filled: that row's coin (the boxes' 65) is paid, and
        // a new raft of the next order waits at the dock.
        var payment = Widgets.GetWidget<CrystalPaymentWidget>("CrystalPayment Widget");
        Assert.True(Town.RunFrames(() => payment.IsExpanded()));
        JobTap.On(payment, "Child/Cancel");
        Assert.True(Town.RunFrames(() => !payment.IsExpanded() && raft.IsExpanded()));
        coin = Me.Money.Coin;
        JobTap.On(raft, "Child/Button");
        EventDelegate.Execute(raft.transform.Find("Child/Confirm/Child/OK").GetComponent<UIButton>().onClick);
        var data = ManagerBase<DataManager>.Instance;
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 65 && data.GetRaft().State == QuavaRix.RaftState.Waiting && UI.GetCurrentState() == UIState.Normal));
        Assert.True(data.GetRaft().Boxes.All(b => b.BoxState == RaftBoxState.Opened));
    }

    [Fact]
    public void FameRankingIsShown()
    {
        Town.Enter(server, 5208, "Fay");
        // The HUD's ranking button opens the fame tab, which asks for the ranking and lists it: the player, first.
        JobTap.Hud("OnClickRanking");
        var ranking = Open<RankingWidget>("Ranking Widget");
        Assert.True(Town.RunFrames(() => ranking.IsExpanded() && ranking.uiGrid.ViewCells.Any()));
        var record = ManagerBase<DataManager>.Instance.GetRankingListData().fameRankingData.MyRecord;
        Assert.Equal(5208, record.AvatarId);
        var slot = ranking.uiGrid.ViewCells.Single().GetComponent<RankingSlot>();
        Assert.Equal("Fay", slot.transform.Find("Child/Info/Name").GetComponent<UILabel>().text);
        Assert.Equal("Newcomer", ranking.fameRankingInnerTab.transform.Find("FameIconBG/Label").GetComponent<UILabel>().text);
        // The top ranker's look is shown at once.
        Assert.True(Town.RunFrames(() => UI.rankerCam != null));

        // The fame's icon lists the fame grades; their button opens what fame is.
        JobTap.On(ranking.fameRankingInnerTab.transform.Find("FameIconBG"));
        var rewards = Open<FameRewardInfoWidget>("Fame Reward Info Widget");
        Assert.True(Town.RunFrames(() => rewards.IsExpanded()));
        Assert.Equal(2, rewards.uiGrid.transform.childCount);
        JobTap.On(rewards, "Child/Info");
        var info = Open<FameInfoWidget>("Fame Info Widget");
        Assert.True(Town.RunFrames(() => info.IsExpanded()));
        JobTap.On(info, "Child/Close");
        Assert.True(Town.RunFrames(() => !Shown("Fame Info Widget") && Shown("Ranking Widget")));

        // The hall of fame's tab shows last week's hall: the players by their fame, the first three with their looks.
        JobTap.On(ranking, "Child/Tabs/1");
        var halls = ManagerBase<DataManager>.Instance.GetRankingListData();
        Assert.True(Town.RunFrames(() => ranking.fameHallPanel.activeInHierarchy && halls.GetFameHallData(1) != null));
        Assert.Equal(Math.Min(3, server.Players.Count), halls.GetFameHallData(1).RecordList.Count);
        Assert.True(Town.RunFrames(() => ranking.fameHallRankerInfo[0].gameObject.activeSelf));
        Assert.Equal(halls.GetFameHallData(1).RecordList[0].Nickname, ranking.fameHallRankerInfo[0].Find("UserInfo/UserName").GetComponent<UILabel>().text);
        // Its write button opens the comment's input: the comment written shows in the hall, and the button waits.
        JobTap.On(ranking.fameHallPanel.transform, "Button");
        var doddle = Open<DoddleWidget>("Doddle Widget");
        Assert.True(Town.RunFrames(() => doddle.IsExpanded()));
        // The write button with nothing typed yet writes nothing and leaves the input open.
        JobTap.On(doddle, "Child/Write");
        doddle.inputDoddle.value = "Well done";
        JobTap.On(doddle, "Child/Write");
        Assert.True(Town.RunFrames(() => ranking.fameHallPanel.transform.Find("Panel").GetComponentsInChildren<CommentSlot>().Any(c => c.strComment == "Well done")));
        Assert.Contains(server.Received<FameHallCommentAddReq>(), r => r.Text == "Well done" && r.HallNo == 1);
        Assert.False(ranking.fameHallPanel.transform.Find("Button").GetComponent<UIButton>().isEnabled);
        JobTap.On(ranking, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));
    }

    [Fact]
    public void BannerEventsArriveWithTheLogin()
    {
        Town.Enter(server, 5210, "Bea");
        Assert.Equal(2, Me.EventData.EventList.Count(e => e.EventType == PayEventType.CafeEvent));
    }

    /// <summary>The player's tap on the town's order board.</summary>
    static void TapBoard()
    {
        Finger.TapOn(GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.gameObject);
    }

    [Fact]
    public void BoardOrdersAreDeliveredAndPaid()
    {
        Town.Enter(server, 5207, "Bo");
        int coin = Me.Money.Coin;
        foreach (var slot in new[] { "1", "2" })
        {
            // The board's tap opens its widget, which asks for the board's orders the first time.
            TapBoard();
            var board = Open<BoardOrderWidget>("Board Order Widget");
            Assert.True(Town.RunFrames(() => board.IsExpanded() && Me.Orders.Count == 2 && board.slotGrid.transform.childCount == 2));

            // The order delivered from its slot takes its goods from the barn; once the balloon is back, the board's
            // tap (the first time) or the hot-air balloon's (the second) collects its reward, the goods' coin, and the
            // slot takes a new order.
            JobTap.On(board.slotGrid.transform.Find(slot + "/Child/On/Deliver"));
            Assert.True(Town.RunFrames(() => Me.GetDeliveredOrder() != null && Me.DeliveringOrder == null && UI.GetCurrentState() == UIState.Normal), "slot " + slot + " delivered");
            if (slot == "1")
                TapBoard();
            else
                Finger.TapOn(GameManager.Scene.Ground.GetComponent<Ground>().hotAirBalloon.gameObject);
            Assert.True(Town.RunFrames(() => Me.GetDeliveredOrder() == null), "slot " + slot + " collected");
        }
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 2 * 10 + 3 * 15));
        Assert.Equal(5 - 2, Me.StuffStorage.FindItemByRefID(29101));
        Assert.Equal(5 - 3, Me.StuffStorage.FindItemByRefID(29102));
    }

    /// <summary>A slot dragged by the player's finger, as the UI camera tells it: pressed, moved over frames, let go.</summary>
    static void DragSlot(GameObject slot, Vector2 by)
    {
        var at = Widgets.GetCamera().WorldToScreenPoint(slot.transform.position);
        var touch = UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(at.x, at.y), pressed = slot, dragged = slot, current = slot };
        slot.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        touch.dragged.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < 10; i++)
        {
            touch.delta = by / 10;
            touch.pos += touch.delta;
            touch.totalDelta += touch.delta;
            touch.dragged.SendMessage("OnDrag", touch.delta, SendMessageOptions.DontRequireReceiver);
            PlayerLoop.RunFrame();
        }
        touch.dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch = null;
        PlayerLoop.RunFrame();
    }

    [Fact]
    public void DwellerOrdersAreSuppliedAndTheirRewardsCollected()
    {
        Town.Enter(server, 5214, "Olly");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        // Both dwellers invited; their orders take tea and honey, and the barn holds two teas.
        JobTap.On(InviteDwellers(3101, 3201), "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));
        int tickets = Me.Ticket.FindItemByRefID(501), parcels = Me.StuffStorage.FindItemByRefID(29101);

        // The quest column's dweller order slot lists the dwellers' orders.
        var slots = Open<QuestWidget>("Quest Widget").view.transform.Find("Slots");
        Assert.True(Town.RunFrames(() => slots.Find("0") != null));
        TapQuest(slots.Find("0"));
        var orders = Open<DwellerOrderWidget>("Dweller Order Widget");
        Assert.True(Town.RunFrames(() => orders.IsExpanded() && orders.dwellerGrid.transform.Find("3201") != null));
        Func<string, Transform> dweller = id => orders.dwellerGrid.transform.Find(id);

        // Its rewards button lists what the orders may pay, by grade: a reward of grade B, one of A, none of S.
        JobTap.On(orders, "Child/Reward");
        var rewards = Open<DwellerOrderRewardWidget>("Dweller Order Reward Widget");
        Assert.True(Town.RunFrames(() => rewards.IsExpanded()));
        Assert.Equal(new[] { 1, 1, 0 }, rewards.itemGrid.Select(g => g.ViewCells.Count()));
        Assert.Equal("2", rewards.itemGrid[0].ViewCells.Single().transform.Find("Child/Storage").GetComponent<UILabel>().text);
        JobTap.On(rewards, "Child/Close");
        Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Dweller Order Reward Widget")));
        foreach (var id in new[] { "3101", "3201" })
        {
            // Each dweller's order button opens its order, with the goods it takes and one open cell (grade B).
            JobTap.On(dweller(id).Find("Order"));
            var supply = Open<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
            Assert.True(Town.RunFrames(() => supply.IsExpanded()));
            Func<string, Transform> good = name => supply.gridT.transform.Find(name);
            Assert.True(supply.gridB.transform.Find("2/Off").gameObject.activeSelf);
            if (id == "3101")
            {
                // The barn holds no honey: its tap shows where it comes from.
                Assert.Equal("0", good("01").Find("Child/Storage").GetComponent<UILabel>().text);
                JobTap.On(good("01"));
                Assert.True(supply.transform.Find("Child/Tooltip").gameObject.activeSelf);
            }
            // A tea dragged down fills the open cell; the supply sends it. The order's reward is ready at once.
            DragSlot(good("00").gameObject, new Vector2(0f, -Widgets.GetHeight() / 3));
            Assert.True(supply.gridB.transform.Find("1/On/Item").gameObject.activeSelf);
            JobTap.On(supply, "Child/Button");
            Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Dweller Order Supply Widget") && dweller(id) != null && dweller(id).Find("Reward").gameObject.activeSelf), "order of " + id);
        }
        Assert.Equal(2, town.DwellerOrders.Count);
        Assert.Equal(0, Me.StuffStorage.FindItemByRefID(2303));

        // Each reward button shows the order's rewards; collecting them brings the first dweller's tickets and a parcel.
        foreach (var id in new[] { "3101", "3201" })
        {
            JobTap.On(dweller(id).Find("Reward"));
            var supply = Open<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
            Assert.True(Town.RunFrames(() => supply.IsExpanded()));
            Assert.Equal("2", supply.gridB.transform.Find("1/On/Item/Count").GetComponent<UILabel>().text);
            JobTap.On(supply, "Child/Button");
            Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Dweller Order Supply Widget") && dweller(id) != null && dweller(id).Find("Order").gameObject.activeSelf), "reward of " + id);
        }
        Assert.Empty(town.DwellerOrders);
        Assert.True(Town.RunFrames(() => Me.Ticket.FindItemByRefID(501) == tickets + 2 * 2 && Me.StuffStorage.FindItemByRefID(29101) == parcels + 2));
    }

    [Fact]
    public void DwellerTicketsAreExchangedAtTheRatio()
    {
        Town.Enter(server, 5215, "Tex");
        JobTap.Hud("OnClickDweller");
        var list = Open<DwellerWidget>("Dweller Widget");
        Assert.True(Town.RunFrames(() => list.IsExpanded()));
        // Lily's ten tickets for one of Otto's, then Otto's ten (of eleven) for one of Lily's: each dweller's detail
        // (its ticket button) opens the exchange, where the other dweller is chosen and a step of ten added.
        foreach (var (from, to, ticket) in new[] { ("3101", "3201", 501), ("3201", "3101", 502) })
        {
            JobTap.On(list.dwellerGrid.transform.Find(from + "/Face"));
            var detail = Open<DwellerDetailWidget>("Dweller Detail Widget");
            Assert.True(Town.RunFrames(() => detail.IsExpanded()));
            JobTap.On(detail, "Child/Details/Ticket/Button");
            var change = Open<DwellerTicketChangeWidget>("Dweller Ticket Change Widget");
            Assert.True(Town.RunFrames(() => change.IsExpanded() && change.dwellerGrid.transform.Find(to) != null));
            JobTap.On(change.dwellerGrid.transform.Find(to + "/Face"));
            JobTap.On(change, "Child/Plus");
            // A second step would ask ten more than are left: the plus is off.
            Assert.False(change.transform.Find("Child/Plus").GetComponent<UIButton>().isEnabled);
            var counts = change.transform.Find("Child/Change");
            Assert.Equal("1", counts.Find("Right/Count").GetComponent<UILabel>().text);
            Assert.Equal(Me.Ticket.FindItemByRefID(ticket) - 10 + "/10", counts.Find("Left/Count").GetComponent<UILabel>().text);
            int left = Me.Ticket.FindItemByRefID(ticket) - 10;
            JobTap.On(change, "Child/Button-Change");
            Assert.True(Town.RunFrames(() => Me.Ticket.FindItemByRefID(ticket) == left), "exchange from " + from);
            // Closed, the exchange goes back to the detail.
            JobTap.On(change, "Child/Close");
            detail = Open<DwellerDetailWidget>("Dweller Detail Widget");
            Assert.True(Town.RunFrames(() => detail.IsExpanded()));
            JobTap.On(detail, "Child/Close");
            Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Dweller Detail Widget") && !Widgets.IsWidgetActive("Dweller Ticket Change Widget")));
        }
        Assert.Equal(1, Me.Ticket.FindItemByRefID(501));
        Assert.Equal(1, Me.Ticket.FindItemByRefID(502));
    }
}
