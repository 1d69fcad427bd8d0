using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The event quests from the town as the player reaches them: the mayor's orders, and his side quest.</summary>
public class QuestsTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public QuestsTests(LoginServer fixture) { server = fixture.Server; }

    static UIManager UI { get { return ManagerBase<UIManager>.Instance; } }
    static WidgetManager Widgets { get { return ManagerBase<WidgetManager>.Instance; } }
    static QuestManager Quests { get { return ManagerBase<QuestManager>.Instance; } }
    static MyAvatarData Me { get { return ManagerBase<DataManager>.Instance.GetMyAvatar(); } }
    static NPC Mayor { get { return ManagerBase<NPCManager>.Instance.GetNPC(2007); } }
    static string MayorState { get { return ManagerBase<AgentManager>.Instance.GetCurrentState(new InstanceID(IdentifierType.Npc, 2007)); } }

    static T Open<T>(string widget) where T : MonoBehaviour
    {
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<T>(widget) != null && Widgets.IsWidgetActive(widget)));
        return Widgets.GetWidget<T>(widget);
    }

    /// <summary>The player's tap on the mayor: walked up to, near enough that he is on the screen, and tapped once he
    /// shows (he walks about, at times behind the bingo board); he talks.</summary>
    static void TapMayor()
    {
        Finger.WalkNear(Mayor.transform.position, 6f);
        Finger.Settle();
        var camera = GameManager.Scene.MainCamera;
        UnityEngine.Vector3 point = default;
        Assert.True(Town.RunFrames(() => ManagerBase<InputManager>.Instance.GetRaycastHitObject(camera.ScreenPointToRay(
            point = camera.WorldToScreenPoint(Mayor.transform.position + UnityEngine.Vector3.up * 0.5f))) == Mayor.gameObject));
        Finger.Tap(new UnityEngine.Vector3(point.x, point.y, 0f));
    }

    /// <summary>The mayor's talk of a quest, read to its quest button.</summary>
    static Transform QuestButton()
    {
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Dialog));
        var dialog = Widgets.GetWidget<DialogWidget>("Dialog Widget");
        var button = dialog.transform.Find("Child/Buttons/0_Quest");
        // The player's taps on the talk type its text out and turn its pages, up to the one with the quest's button.
        Assert.True(Town.RunFrames(() => { if (!button.gameObject.activeInHierarchy) JobTap.On(dialog, "Touch"); return button.gameObject.activeInHierarchy; }));
        return button;
    }

    [Fact]
    public void EventQuestsOfTheLoginAndTheSyncAreTakenToTheMayor()
    {
        Town.Enter(server, 5301, "Eve");
        int coin = Me.Money.Coin;
        // The login brings the mayor's order of jam, taken before: the mayor waits in the town with it, and the quest
        // column shows it.
        Assert.True(Town.RunFrames(() => Mayor != null && Mayor.gameObject.activeSelf && MayorState == "OutdoorFixed_EventQuest"));
        var column = Open<QuestWidget>("Quest Widget");
        Assert.True(Town.RunFrames(() => column.view.transform.Find("Slots/301") != null));

        // From the column, the mayor's order, the side quest and the order again, each tapped, show their own title and
        // close; looking at the order does not keep the mayor from taking its jam.
        foreach (var (slot, title) in new[] { ("301", "The mayor's order"), (QuestWidget.SideQuestSlot, "A workshop"), ("301", "The mayor's order") })
        {
            Assert.True(Town.RunFrames(() => !Widgets.IsWidgetActive("Quest Info Widget")));
            EventDelegate.Execute(column.view.transform.Find("Slots/" + slot + "/Icon").GetComponent<UIEventTrigger>().onClick);
            var shown = Open<QuestInfoWidget>("Quest Info Widget");
            Assert.True(Town.RunFrames(() => shown.IsExpanded()));
            Assert.Equal(title, shown.title.text);
            JobTap.On(shown, "Child/Close");
            Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && !shown.IsExpanded()));
        }

        // Another NPC talks first: the town's time order (taken into the column when it is shown next, after the
        // achievements), whose NPC's talk the player accepts; the supply widget that opens is closed.
        Assert.True(Town.RunFrames(() => Quests.TimeOrderData != null));
        JobTap.Hud("OnClickAchieve");
        var achieve = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => achieve.IsExpanded()));
        JobTap.On(achieve, "Child/Close");
        column = Open<QuestWidget>("Quest Widget");
        Assert.True(Town.RunFrames(() => column.view.transform.Find("Slots/" + QuestWidget.TimeOrderSlot) != null));
        JobTap.On(column.view.transform.Find("Slots/" + QuestWidget.TimeOrderSlot + "/Icon"));
        var menu = Open<TargetActionWidget>("Target Action Widget");
        Assert.True(Town.RunFrames(() => menu.IsExpanded()));
        Finger.TapAction(menu, ActionButtonID.TimeTalk);
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Dialog));
        var talk = Widgets.GetWidget<DialogWidget>("Dialog Widget");
        var take = talk.transform.Find("Child/Views/TimeOrder/Accept");
        Assert.True(Town.RunFrames(() => { if (!take.gameObject.activeInHierarchy) JobTap.On(talk, "Touch"); return take.gameObject.activeInHierarchy; }));
        JobTap.On(take);
        var supply = Open<TimeOrderSupplyWidget>("TimeOrder Supply Widget");
        Assert.True(Town.RunFrames(() => supply.IsExpanded()));
        JobTap.On(supply, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));

        // The mayor's talk after it is his own: his tap hands him the jam: it leaves the barn and the quest's reward shows;
        // closing it pays the jam's order coin, and the mayor, his quests done, runs off and is gone.
        TapMayor();
        var hand = QuestButton();
        Assert.Equal(Mayor.identity.GetUIName(), Widgets.GetWidget<DialogWidget>("Dialog Widget").transform.Find("Child/Speaker/Name").GetComponent<UILabel>().text);
        Assert.Equal("Hand over", hand.Find("Text").GetComponent<UILabel>().text);
        EventDelegate.Execute(hand.GetComponent<UIButton>().onClick);
        var reward = Open<QuestRewardWidget>("Quest Reward Widget");
        Assert.True(Town.RunFrames(() => reward.IsExpanded()));
        Assert.Equal(3 - 2, Me.StuffStorage.FindItemByRefID(29111));
        Assert.NotNull(reward.transform.Find("Child/Reward/Grid/Coin"));
        JobTap.On(reward, "Child/Close");
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 2 * 30 && Quests.FindQuestById(301) == null && column.view.transform.Find("Slots/301") == null));
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && MayorState == "Inactive" && (Mayor == null || !Mayor.gameObject.activeSelf)));

        // The player comes back past the quests' check cycle (the stand-in's clock, that the login sets the client's to,
        // moved on): the town's next sync, sent by the quest manager's timer, brings the mayor's order of honey, and him back.
        int syncs = server.Received<EventQuestSyncReq>().Length;
        server.Advance(Quests.eventQuestCheckCycle + System.TimeSpan.FromMinutes(1));
        Town.Login(5301);
        Town.Ready();
        column = Open<QuestWidget>("Quest Widget");
        Assert.True(Town.RunFrames(() => Quests.FindQuestById(302) != null && MayorState == "OutdoorFixed_EventQuest" && Mayor != null && Mayor.gameObject.activeSelf));
        Assert.True(server.Received<EventQuestSyncReq>().Length > syncs);

        // His tap offers it: two pots of honey; accepting it shows the quest, and the quest column then lists it.
        TapMayor();
        var accept = QuestButton();
        Assert.Equal("Honey X2", Widgets.GetWidget<DialogWidget>("Dialog Widget").transform.Find("Child/Views/Quest/Content/Label").GetComponent<UILabel>().text);
        EventDelegate.Execute(accept.GetComponent<UIButton>().onClick);
        var info = Open<QuestInfoWidget>("Quest Info Widget");
        Assert.True(Town.RunFrames(() => info.IsExpanded()));
        Assert.Equal("The mayor's second order", info.title.text);
        Assert.True(Quests.FindQuestById(302).IsOpened());
        JobTap.On(info, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal && column.view.transform.Find("Slots/302") != null));

        // With one pot in the barn, the mayor's tap only asks again for the honey: nothing is handed over.
        TapMayor();
        var later = QuestButton();
        Assert.Equal("Later", later.Find("Text").GetComponent<UILabel>().text);
        EventDelegate.Execute(later.GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));
        Town.RunFrames(10);
        Assert.DoesNotContain(server.Received<EventQuestNpcOrderSupplyReq>(), r => r.EventQuestRef == 302);
        Assert.Equal(1, Me.StuffStorage.FindItemByRefID(29112));
        Assert.True(Quests.FindQuestById(302).IsOpened());

        // The column's close slides it away.
        JobTap.On(column.transform.Find("Child/Close"));
        Assert.True(Town.RunFrames(() => !column.IsExpanded()));
    }

    [Fact]
    public void AMainQuestIsAcceptedFromTheMayorAndItsOrderHandedOverAndClosed()
    {
        // A player whose first main quest is closed: the mayor's order of two parcels is added, and the parcels are in the barn.
        var player = server.AddPlayer(5302, "Mo");
        player.Avatar.MainQuest = new QuavaRix.MainQuest { MainQuestRef = 102, State = MainQuestState.Add };
        server.Stuff(player, 29101, 2);
        Town.Login(5302);
        Town.Ready();
        int coin = Me.Money.Coin, held = Me.StuffStorage.FindItemByRefID(29101);
        Assert.True(Town.RunFrames(() => Quests.MainQuestData != null && Quests.MainQuestData.refId == 102 && Mayor != null && Mayor.gameObject.activeSelf));

        // The mayor's tap offers it; accepting opens it on the server and in the client.
        TapMayor();
        var accept = QuestButton();
        EventDelegate.Execute(accept.GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Quests.MainQuestData.IsOpened() && player.Avatar.MainQuest.State == MainQuestState.Opened));
        var info = Open<QuestInfoWidget>("Quest Info Widget");
        Assert.True(Town.RunFrames(() => info.IsExpanded()));
        JobTap.On(info, "Child/Close");
        Assert.True(Town.RunFrames(() => UI.GetCurrentState() == UIState.Normal));

        // The server counts the parcels held toward the order; the next login reads it. The mayor's next tap takes the
        // parcels: they leave the barn and the quest waits for its close; its reward pays the coins.
        Assert.Equal(2, player.Avatar.MainQuest.Value1);
        Town.Login(5302);
        Town.Ready();
        Assert.True(Town.RunFrames(() => Quests.MainQuestData != null && Quests.MainQuestData.isAction && Mayor != null && Mayor.gameObject.activeSelf));
        TapMayor();
        var hand = QuestButton();
        EventDelegate.Execute(hand.GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Me.StuffStorage.FindItemByRefID(29101) == held - 2 && player.Avatar.MainQuest.State == MainQuestState.WaitForClose));
        // The mayor's thanks end with their button; past it, the reward shows.
        EventDelegate.Execute(QuestButton().GetComponent<UIButton>().onClick);
        var reward = Open<QuestRewardWidget>("Quest Reward Widget");
        Assert.True(Town.RunFrames(() => reward.IsExpanded()));
        JobTap.On(reward, "Child/Close");
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 80 && player.Avatar.MainQuest == null));
    }

    [Fact]
    public void ASideQuestOfAFactoryHeldIsAcceptedFromTheMayorAndClosed()
    {
        // A player past the main quests, offered the side quest of a juicer; the town's juicer is built.
        var player = server.AddPlayer(5303, "Sid");
        player.Avatar.MainQuest = null;
        player.Avatar.SideQuest = new QuavaRix.SideQuest { SideQuestRef = 201, State = SideQuestState.Add, AddAt = server.Now };
        Town.Login(5303);
        Town.Ready();
        int coin = Me.Money.Coin;
        Assert.True(Town.RunFrames(() => Quests.SideQuestData != null && Quests.SideQuestData.refId == 201 && Mayor != null && Mayor.gameObject.activeSelf));

        // The mayor's tap offers it; accepting it finds the juicer held: the quest waits for its close and its reward
        // shows; closing the reward closes it, pays its coin, and the next side quest is added.
        TapMayor();
        EventDelegate.Execute(QuestButton().GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => player.Avatar.SideQuest.State == SideQuestState.WaitForClose));
        var reward = Open<QuestRewardWidget>("Quest Reward Widget");
        Assert.True(Town.RunFrames(() => reward.IsExpanded() && Quests.SideQuestData.IsClosable()));
        Assert.NotNull(reward.transform.Find("Child/Reward/Grid/Coin"));
        JobTap.On(reward, "Child/Close");
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 30 && Quests.SideQuestData != null && Quests.SideQuestData.refId == 202 && Quests.SideQuestData.IsOpenable()));
        Assert.Single(server.Received<SideQuestCloseReq>(), r => r.SideQuestRef == 201);
        Assert.Equal(SideQuestState.Add, player.Avatar.SideQuest.State);
    }
}
