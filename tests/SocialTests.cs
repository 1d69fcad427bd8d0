using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

public class SocialTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public SocialTests(LoginServer fixture) { server = fixture.Server; }

    [Fact]
    public void FriendsAreFoundByIdAddedAndRemoved()
    {
        server.AddPlayer(7101, "Ana");
        server.AddPlayer(7102, "Bo");
        Town.Enter(server, 7100, "Cy");

        JobTap.TapHudMenu("A-Friend");
        // The widget asks for its list (the first page) as it opens.
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetFriend().FriendList.Count == 1));
        var friendWidget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
        JobTap.On(friendWidget, "Child/FriendText/Add");
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget") is FriendRecommendWidget w && w.IsExpanded()));
        var recommend = WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget");

        // Each player is searched by the id that the game shows (base 32) and added from the result's row.
        foreach (var id in new long[] { 7101, 7102 })
        {
            recommend.searchInput.value = DataHelper.ChageValueToBase32(id);
            JobTap.On(recommend, "Child/Search/Button");
            Assert.True(Town.RunFrames(() => recommend.uiGrid.transform.childCount == 1
                && recommend.uiGrid.transform.GetChild(0).GetComponent<FriendRecommendSlot>().avatarId == id));
            JobTap.On(recommend.uiGrid.transform.GetChild(0), "Add");
            Assert.True(Town.RunFrames(() => DataManager.Instance.GetFriend().FriendList.Values.Any(p => p.ItemList != null && p.ItemList.Any(f => f.AvatarId == id))));
        }
        Assert.Equal(2, DataManager.Instance.GetMyAvatar().GameFriendCount);

        // Ana removed from her profile, opened from her row of the friend list: the question's Yes removes her.
        JobTap.On(recommend, "Child/Close");
        var friends = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
        FriendSlot ana = null;
        Assert.True(Town.RunFrames(() => (ana = friends.GetComponentsInChildren<FriendSlot>().FirstOrDefault(f => f.cellData?.Data?.AvatarId == 7101)) != null));
        EventDelegate.Execute(ana.transform.Find("Frame").GetComponent<UIEventTrigger>().onClick);
        SocialInfoWidget profile = null;
        Assert.True(Town.RunFrames(() => (profile = WidgetManager.Instance.GetWidget<SocialInfoWidget>("SocialInfo Widget")) != null && profile.IsExpanded()
            && profile.transform.Find("Child/RelationFriend/DelFriend").gameObject.activeInHierarchy));
        JobTap.On(profile, "Child/RelationFriend/DelFriend");
        QuestionWidget question = null;
        Assert.True(Town.RunFrames(() => (question = WidgetManager.Instance.GetWidget<QuestionWidget>("Question Widget")) != null && question.IsExpanded()));
        JobTap.On(question, "Child/Buttons/Yes");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetMyAvatar().GameFriendCount == 1));
        Assert.DoesNotContain(DataManager.Instance.GetFriend().FriendList.Values.Where(p => p.ItemList != null).SelectMany(p => p.ItemList), f => f.AvatarId == 7101);
    }

    [Fact]
    public void SettingsToggleTheSoundAndSendTheChangedPreferenceOnClose()
    {
        var player = Town.Enter(server, 7110, "Dee");
        var widget = JobTap.Settings(1);

        // The music and effect toggles switch the sound at once; the one-to-one chat toggle is sent on close.
        Town.RunFrames(2);
        widget.settingView.Find("Sound/Grid/1/Box").GetComponent<UIToggle>().value = false;
        widget.settingView.Find("Sound/Grid/2/Box").GetComponent<UIToggle>().value = false;
        Assert.False(GameConfig.CurrentSetting.BackgroundMusic);
        Assert.False(GameConfig.CurrentSetting.FXSound);
        widget.settingView.Find("Other/Grid/2/Box").GetComponent<UIToggle>().value = false;
        JobTap.On(widget, "View/Close");
        Assert.True(Town.RunFrames(() => !DataManager.Instance.GetMyAvatar().AvatarPreferences[QuavaRix.Blueprint.AvatarPreferenceType.OneToOneChatPropose]));
        Assert.False(player.Avatar.AvatarPreferenceList.First(p => p.Type == QuavaRix.Blueprint.AvatarPreferenceType.OneToOneChatPropose).Active);
    }

    [Fact]
    public void TwoMailsAreReadTheirCoinsAndItemsAddedAndTheMailsRemoved()
    {
        var player = Town.Enter(server, 7120, "Eve");
        var me = DataManager.Instance.GetMyAvatar();
        Assert.Equal(2, me.MailBoxList.Count);
        int coin = me.Money.Coin, first = me.StuffStorage.FindItemByRefID(29101), second = me.StuffStorage.FindItemByRefID(29102);

        // The mailbox lists both mails; its "get all" reads every mail at once.
        JobTap.TapHudMenu("4-MailBox");
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<MailBoxWidget>("MailBox Widget") is MailBoxWidget w && w.IsExpanded()));
        var widget = WidgetManager.Instance.GetWidget<MailBoxWidget>("MailBox Widget");
        Assert.Equal(2, widget.slotGrid.Items.Count);
        JobTap.On(widget, "Child/Button");
        Assert.True(Town.RunFrames(() => me.MailBoxList.Count == 1));
        Assert.Equal(coin + 200, me.Money.Coin);

        // "Get all" leaves a mail of several items to its own view, which shows each item and collects them.
        Assert.True(Town.RunFrames(() => widget.slotGrid.Items.Count == 1 && widget.IsExpanded()));
        JobTap.On(widget.slotGrid.ViewCells.First(c => c.gameObject.activeSelf), "Child/View");
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<MailBoxMultiWidget>("MailBox Multi Widget") is MailBoxMultiWidget w && w.IsExpanded()));
        var multi = WidgetManager.Instance.GetWidget<MailBoxMultiWidget>("MailBox Multi Widget");
        Assert.Equal(2, multi.itemGrid.GetChildList().Count(t => t.gameObject.activeSelf));
        JobTap.On(multi, "Child/Collect");
        Assert.True(Town.RunFrames(() => me.MailBoxList.Count == 0));
        Assert.Equal(first + 2, me.StuffStorage.FindItemByRefID(29101));
        Assert.Equal(second + 1, me.StuffStorage.FindItemByRefID(29102));
        Assert.Empty(player.Avatar.MailList);
    }

    [Fact]
    public void AtTheFriendCapNoAddIsSentAndTheAlertOpens()
    {
        server.AddPlayer(7131, "Flo");
        var player = server.AddPlayer(7130, "Gus");
        player.Avatar.GameFriendCount = 50; // the cap (the constant GameFriendCountMax)
        CylarixHubPlugin.SetShardId("7130");
        Town.ToTitle();
        Assert.True(Town.RunFrames(() => GameManager.IsTownConfigured() && GameManager.Account.UserID == 7130));
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && DataManager.Instance.townLoadFinished
            && WidgetManager.Instance.IsWidgetActive("Main HUD Widget")));

        JobTap.TapHudMenu("A-Friend");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetFriend().FriendList.Count == 1));
        JobTap.On(WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget"), "Child/FriendText/Add");
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget") is FriendRecommendWidget w && w.IsExpanded()));
        var recommend = WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget");
        recommend.searchInput.value = DataHelper.ChageValueToBase32(7131);
        recommend.searchInput.Submit();
        Assert.True(Town.RunFrames(() => recommend.uiGrid.transform.childCount == 1));

        JobTap.On(recommend.uiGrid.transform.GetChild(0), "Add");
        Assert.Contains(Resources.FindObjectsOfTypeAll<FloatingMessage>(), m => m.GetComponentInChildren<UILabel>().text == "Your friend list is full");
        Town.RunFrames(10);
        Assert.Equal(50, player.Avatar.GameFriendCount);
        Assert.DoesNotContain(DataManager.Instance.GetFriend().FriendList.Values.Where(p => p.ItemList != null).SelectMany(p => p.ItemList), f => f.AvatarId == 7131);
    }

    [Fact]
    public void ChatSendsTownAndChannelMessagesButNoEmptyOne()
    {
        // Three megaphone tickets: two normal sends and a special one (its cost the constant's one ticket).
        var player = server.AddPlayer(7120, "Eve");
        server.Ticket(player, 3000, 3);
        Town.Login(7120);
        Town.Ready();
        JobTap.Hud("OnClickChatting");
        ChatWidget chat = null;
        Assert.True(Town.RunFrames(() => (chat = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget")) != null && chat.IsExpanded()));
        var town = DataManager.Instance.GetTownChat();
        var channel = DataManager.Instance.GetGlobalChat();
        int townBefore = town.buffer.GetCount(), channelBefore = channel.buffer.GetCount();

        // An empty message sends nothing.
        chat.chatInput.value = string.Empty;
        chat.chatInput.Submit();
        Town.RunFrames(10);
        Assert.Equal(townBefore, town.buffer.GetCount());
        Assert.Equal(channelBefore, channel.buffer.GetCount());

        // The town tab's message comes back to the town's chat; the channel tab's to the channel's, and locks the input.
        JobTap.On(chat, "Child/Tabs/1");
        chat.chatInput.value = "hello town";
        chat.chatInput.Submit();
        Assert.True(Town.RunFrames(() => town.buffer.GetCount() == townBefore + 1));
        Assert.Equal("hello town", town.buffer.Peek(0).message);
        JobTap.On(chat, "Child/Tabs/0");
        chat.chatInput.value = "hello channel";
        chat.chatInput.Submit();
        Assert.True(Town.RunFrames(() => channel.buffer.GetCount() == channelBefore + 1));
        Assert.Equal("hello channel", channel.buffer.Peek(0).message);
        Assert.True(chat.transform.Find("Child/ChatInput/Lock").gameObject.activeSelf);

        // The chat's megaphone opens afresh each time: a message sent for its price (one ticket) comes back to the channel's
        // chat as a megaphone's and closes it, a second likewise; the special one's comes back with its sender's picture.
        var me = DataManager.Instance.GetMyAvatar();
        foreach (var (button, text, type) in new[] { ("Child/Button_normal", "megaphone one", ChatType.MEGAPHONE),
            ("Child/Button_normal", "megaphone two", ChatType.MEGAPHONE), ("Child/Button_special", "special one", ChatType.SPECIALMEGAPHONE) })
        {
            int tickets = me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Megaphone), count = channel.buffer.GetCount();
            JobTap.On(chat, "Child/Buttons/Megaphone");
            MegaphoneWidget megaphone = null;
            Assert.True(Town.RunFrames(() => (megaphone = WidgetManager.Instance.GetWidget<MegaphoneWidget>("Megaphone Widget")) != null && megaphone.IsExpanded()));
            Assert.Equal("1", megaphone.transform.Find("Child/Button_normal/Icon/Label").GetComponent<UILabel>().text);
            megaphone.uiInput.value = text;
            JobTap.On(megaphone, button);
            Assert.True(Town.RunFrames(() => channel.buffer.GetCount() == count + 1 && !WidgetManager.Instance.IsWidgetActive("Megaphone Widget")));
            Assert.Equal(text, channel.buffer.Peek(0).message);
            Assert.Equal(type, channel.buffer.Peek(0).chatType);
            Assert.Equal(tickets - 1, me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Megaphone));
        }
        Assert.NotNull(UIManager.Instance.specialMegaphoneAvatarRT);
        Assert.Equal(new[] { "megaphone one", "megaphone two" }, server.Received<ChatMegaphoneSendReq>().Select(r => r.Message).TakeLast(2));
        Assert.Equal("special one", server.Received<ChatSpecialMegaphoneSendReq>().Last().Message);
        Assert.DoesNotContain(player.Avatar.TicketList, t => t.TicketRef == 3000);
    }

    [Fact]
    public void ANewPlayersTutorialGreetsJamesAndSavesTheStep()
    {
        CylarixHubPlugin.SetShardId("0"); // a hub account that has never played
        Town.ToTitle();
        Assert.True(Town.RunFrames(() => UnityEngine.Object.FindObjectOfType<AvatarMaker>() != null));
        var maker = UnityEngine.Object.FindObjectOfType<AvatarMaker>();
        PlayerLoop.RunFrame();
        EventDelegate.Execute(maker.transform.Find("OK").GetComponent<UIButton>().onClick);

        // The town starts the first tutorial: its start is saved, then it plays in the tutorial state.
        Assert.True(Town.RunFrames(() => GameManager.IsTownConfigured() && CutsceneManager.Instance.GetCurrentTutorial() is T_GreetJames));
        var player = server.Players[GameManager.Account.UserID];
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Dialog));
        var dialog = WidgetManager.Instance.GetWidget<DialogWidget>("Dialog Widget");
        // Taps type the rest of the line, then end the talk: the step is closed on the server, and the next one starts.
        Assert.True(Town.RunFrames(() => { JobTap.On(dialog, "Touch"); return UIManager.Instance.GetCurrentState() != UIState.Dialog; }));
        Assert.True(Town.RunFrames(() => player.Avatar.Tutorial.TutorialRef == 2));
        Assert.Contains(server.Received<TutorialSaveReq>(), r => r.TutorialRef == 1 && r.State == TutorialState.Closed);
    }

    /// <summary>Into the town as a player above level 5 of this mixed build, whose login brings the numbered bundles from
    /// the asset server (Prop bundle 0 holds the letters, parcels and roses that lie in a town).</summary>
    GameServer.Player EnterSeasoned(long avatarId, string nickname)
    {
        var player = server.AddPlayer(avatarId, nickname);
        player.Avatar.AvatarLevel.Level = 6;
        Town.Login(avatarId);
        Town.Ready();
        return player;
    }

    [Fact]
    public void LettersAreLeftInTwoFriendsTownsAndReadByTheOwner()
    {
        server.AddPlayer(7151, "Hal").Avatar.AvatarLevel.Level = 6;
        server.AddPlayer(7152, "Ivy").Avatar.AvatarLevel.Level = 2;
        // Both are the player's friends, of a level that may be visited (the friend list is read once).
        server.FriendsOf(7150).AddRange(new[] { new FriendPaperItem { AvatarId = 7151 }, new FriendPaperItem { AvatarId = 7152 } });
        EnterSeasoned(7150, "Jo");

        // In each friend's town the HUD's letter tip leads to the Letter Widget; the letter is left where the player stands.
        foreach (var (town, text) in new[] { (7151L, "hi Hal"), (7152L, "hi Ivy") })
        {
            Town.Visit(server, town);
            Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == town && UIManager.Instance.GetCurrentState() == UIState.Normal
                && DataManager.Instance.townLoadFinished && WidgetManager.Instance.IsWidgetActive("Main HUD Widget")));
            JobTap.Hud("OnClickLetter");
            Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<HudtipLetter>("Hudtip Letter") is HudtipLetter w && w.IsExpanded()));
            JobTap.On(WidgetManager.Instance.GetWidget<HudtipLetter>("Hudtip Letter"), "Child/Frame/WriteButton");
            LetterWidget letter = null;
            Assert.True(Town.RunFrames(() => (letter = WidgetManager.Instance.GetWidget<LetterWidget>("Letter Widget")) != null && letter.IsExpanded()));
            if (town == 7151)
            {
                // An empty letter is not sent: the message takes the focus, and the widget stays.
                int sent = server.Received<LetterAddReq>().Length;
                JobTap.On(letter, "Child/OK");
                Town.RunFrames(10);
                Assert.Equal(sent, server.Received<LetterAddReq>().Length);
                Assert.True(letter.transform.Find("Child/Message").GetComponent<UIInput>().isSelected && letter.IsExpanded());
            }
            letter.transform.Find("Child/Message").GetComponent<UIInput>().value = text;
            JobTap.On(letter, "Child/OK");
            Assert.True(Town.RunFrames(() => server.TownOf(town).Town.LetterList.Count == 1 && DataManager.Instance.GetLetterCount() == 1));
        }
        Assert.Equal(3, DataManager.Instance.GetMyAvatar().LetterPaper.LetterPaperCount);

        // An hour on (the paper's cool time) and back in Ivy's town, the HUD counts one paper more, not the most.
        server.Advance(System.TimeSpan.FromMinutes(61));
        Town.Login(7150);
        Town.Ready();
        Town.Visit(server, 7152);
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 7152 && DataManager.Instance.townLoadFinished
            && Object.FindObjectOfType<MainHUDLSideMenu>() is MainHUDLSideMenu side && side.GetLetterTarget().Find("Qty").GetComponent<UILabel>().text == "4/5"));
        Assert.Equal(4, DataManager.Instance.GetMyAvatar().LetterPaper.LetterPaperCount);

        // The owner finds the letter in the town, picks it up and reads it.
        Town.Login(7151);
        Town.Ready();
        Assert.Equal(1, DataManager.Instance.GetLetterCount());
        var found = LetterManager.Instance.FindController(new InstanceID(IdentifierType.Letter, server.TownOf(7151).Town.LetterList[0].LetterNo));
        Assert.True(Town.RunFrames(() => found.GetGameObject() != null));
        Finger.TapOn(found.GetGameObject());
        LetterWidget read = null;
        Assert.True(Town.RunFrames(() => (read = WidgetManager.Instance.GetWidget<LetterWidget>("Letter Widget")) != null && read.IsExpanded()));
        Assert.Equal("hi Hal", read.transform.Find("Child/Message/Text").GetComponent<UILabel>().text);
        Assert.Equal("Jo", read.transform.Find("Child/From/Who").GetComponent<UILabel>().text);
        Assert.Equal(QuavaRix.LetterState.Read, DataManager.Instance.GetLetter((int)found.ID.id).State);

        // The friend, on another device, leaves a posy of two pink roses beside the owner while she is in the town: it
        // shows at once.
        using (var peer = new Peer(server.TsPort, 7150, 7151))
        {
            Assert.True(Town.RunFrames(() => peer.Pump() && server.InTown(7151).Contains(7150)));
            var at = MathFunctions.GetGridPosByPhysicPos(true, PlayerHelper.GetPlayer().transform.position);
            peer.Send(new PosyAddReq { TicketRef = 7000, TicketCount = 2, Pos = new GrPos { X = (short)(at.gridX + 2), Y = (short)at.gridY } });
            Assert.True(Town.RunFrames(() => peer.Pump() && DataManager.Instance.GetPosiesCount() == 1));
            var posy = PosyManager.Instance.FindController(new InstanceID(IdentifierType.Posy, server.TownOf(7151).Town.PosyList[0].PosyNo));
            Assert.True(Town.RunFrames(() => posy.GetGameObject() != null));
        }
    }

    /// <summary>Another player's client, as the ProudNet client of another device: it logs in to the town server,
    /// sends requests as that player, comes into the town (its spawn route to the town's P2P group) and keeps the
    /// one-to-one chat notices it is pushed.</summary>
    sealed class Peer : System.IDisposable
    {
        readonly Nettention.Proud.NetClient net = new Nettention.Proud.NetClient();
        public readonly System.Collections.Generic.List<object> Pushed = new System.Collections.Generic.List<object>();
        readonly WalkTests.Rmi routes = new WalkTests.Rmi();
        readonly long avatarId;

        public Peer(int port, long avatarId, long townId)
        {
            this.avatarId = avatarId;
            routes.Group = GameServer.GroupOf(townId);
            net.AttachProxy(routes);
            bool joined = false;
            net.JoinServerCompleteHandler = (info, reply) => joined = info.errorType == Nettention.Proud.ErrorType.Ok;
            net.ReceivedUserMessageHandler = (sender, context, payload) =>
            {
                var ms = new System.IO.MemoryStream(payload.data, 0, payload.Count);
                if (new System.IO.BinaryReader(ms).ReadInt32() == MessageHash.ToId(typeof(OneToOneChatChangeNoti)))
                    Pushed.Add(ProtocolSerializerFactory.Create().Deserialize(typeof(OneToOneChatChangeNoti), ms));
            };
            net.Connect(new Nettention.Proud.NetConnectionParam { serverIP = "127.0.0.1", serverPort = (ushort)port });
            Assert.True(Town.RunFrames(() => { net.FrameMove(); return joined; }));
            Send(new TSAccountAuthReq { AvatarId = avatarId });
            Send(new AvatarTownLoginVisitReq { TownId = townId });
        }

        public void Send(ReqBase req)
        {
            var ms = new System.IO.MemoryStream();
            new System.IO.BinaryWriter(ms).Write(MessageHash.ToId(req.GetType()));
            ProtocolSerializerFactory.Create().Serialize(ms, req);
            net.SendUserMessage(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.ReliableSend, new Nettention.Proud.ByteArray(ms.ToArray(), (int)ms.Length));
        }

        public bool Pump() { net.FrameMove(); return true; }

        /// <summary>The character comes into the town at a point, with its profile (the route's RMI id 1002, as the game's
        /// RMI proxy numbers it).</summary>
        public void Spawn(float x, float y)
        {
            var ms = new System.IO.MemoryStream();
            ProtocolSerializerFactory.Create().Serialize(ms, new PositionSpawnRoute { ActorId = avatarId, Broadcast = true, CurPos = new Vector2f { X = x, Y = y },
                PeerInfo = new PeerInfo { Nickname = "Lee", Outfit = new AvatarOutfit(), LevelPoint = 1 } });
            routes.Send(1002, new Nettention.Proud.ByteArray(ms.ToArray(), (int)ms.Length));
        }

        public System.Collections.Generic.IEnumerable<OneToOneChatChangeBase> OneToOne()
        {
            return Pushed.OfType<OneToOneChatChangeNoti>().SelectMany(n => n.OneToOneChatChangeList);
        }

        public void Dispose() { net.Dispose(); }
    }

    [Fact]
    public void AOneToOneChatIsProposedAcceptedAndClosedWithTwoMessagesEachWay()
    {
        Town.Enter(server, 7160, "Kim");
        server.AddPlayer(7161, "Lee");
        using (var peer = new Peer(server.TsPort, 7161, 7160))
        {
            Assert.True(Town.RunFrames(() => peer.Pump() && server.InTown(7160).Contains(7161)));

            // The other's character comes into the town; the player taps it and its menu's chat.
            Assert.True(Town.RunFrames(() => peer.Pump() && DataManager.Instance.GetPeerLocations().Count == 1));
            peer.Spawn(8, 8);
            AvatarData lee = null;
            Assert.True(Town.RunFrames(() => peer.Pump() && AvatarManager.Instance.TryGetAvatar(7161, out lee) && lee.Character != null));
            Finger.TapAction(Finger.TapObject(lee.Character.gameObject), ActionButtonID.AvatarChat);

            // The proposal waits for the other's answer; the other is told who proposes.
            Assert.True(Town.RunFrames(() => peer.Pump() && WidgetManager.Instance.GetWidget<OneToOneWaitWidget>("OneToOneWait Widget") is OneToOneWaitWidget w && w.IsExpanded()));
            Assert.True(Town.RunFrames(() => peer.Pump() && peer.OneToOne().Any(c => c.OneToOneChatChangePropose != null && c.OneToOneChatChangePropose.ProposerId == 7160)));

            // The other accepts: the chat opens (a pushed change).
            peer.Send(new OneToOneChatProposeReplyReq { ProposerId = 7160, Type = OneToOneChatReplyType.Accept });
            OneToOneChatWidget chat = null;
            Assert.True(Town.RunFrames(() => peer.Pump() && (chat = WidgetManager.Instance.GetWidget<OneToOneChatWidget>("OneToOneChat Widget")) != null && chat.IsExpanded()));

            // Two messages each way, each shown in order; the other receives the player's two.
            foreach (var text in new[] { "hi Lee", "how are you" })
            {
                chat.inputBox.value = text;
                chat.inputBox.Submit();
                Assert.True(Town.RunFrames(() => peer.Pump() && peer.OneToOne().Count(c => c.OneToOneChatChangeMessage != null) == (text == "hi Lee" ? 1 : 2)));
            }
            peer.Send(new OneToOneChatSendReq { SendMessage = "hi Kim" });
            peer.Send(new OneToOneChatSendReq { SendMessage = "fine" });
            Assert.True(Town.RunFrames(() => peer.Pump() && chat.slotTable.transform.childCount == 4));
            var slots = Enumerable.Range(0, 4).Select(i => chat.slotTable.transform.GetChild(i).GetComponent<OneToOneChatSlot>()).ToList();
            Assert.Equal(new[] { true, true, false, false }, slots.Select(s => s.isMine));
            Assert.Equal("fine", slots[3].transform.Find("You/Text").GetComponent<UILabel>().text);
            Assert.Equal(new[] { "hi Lee", "how are you" }, peer.OneToOne().Where(c => c.OneToOneChatChangeMessage != null).Select(c => c.OneToOneChatChangeMessage.NewOneToOneChatMessage.SendMessage));

            // Closing ends the chat for the other too.
            JobTap.On(chat, "Child/Close");
            Assert.True(Town.RunFrames(() => peer.Pump() && peer.OneToOne().Any(c => c.OneToOneChatChangeClose != null && c.OneToOneChatChangeClose.AvatarId == 7160)));
            Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));
        }
    }

    [Fact]
    public void AnotherPlayersProposalIsAcceptedFromItsNotice()
    {
        Town.Enter(server, 7170, "Max");
        server.AddPlayer(7171, "Ned");
        using (var peer = new Peer(server.TsPort, 7171, 7170))
        {
            Assert.True(Town.RunFrames(() => peer.Pump() && server.InTown(7170).Contains(7171)));
            peer.Send(new OneToOneChatProposeReq { TargetAvatarId = 7170 });
            OneToOneNotiWidget noti = null;
            Assert.True(Town.RunFrames(() => peer.Pump() && (noti = WidgetManager.Instance.GetWidget<OneToOneNotiWidget>("OneToOneNoti Widget")) != null && noti.IsExpanded()));
            Assert.Equal("Ned would like to chat", noti.transform.Find("Child/Info").GetComponent<UILabel>().text);

            // The accept answers the proposer and opens the chat.
            JobTap.On(noti, "Child/Accept");
            Assert.True(Town.RunFrames(() => peer.Pump() && WidgetManager.Instance.GetWidget<OneToOneChatWidget>("OneToOneChat Widget") is OneToOneChatWidget w && w.IsExpanded()));
            Assert.True(Town.RunFrames(() => peer.Pump() && peer.OneToOne().Any(c => c.OneToOneChatChangeProposeReply != null && c.OneToOneChatChangeProposeReply.Type == OneToOneChatReplyType.Accept)));
        }
    }

    [Fact]
    public void TheAccountsCodeIsMadeAndEnteredAndNoExternalAccountIsLinked()
    {
        Town.Enter(server, 7180, "Oli");
        var settings = JobTap.Settings(3);

        // Making a code: its description, then the code; submitting closes.
        JobTap.On(settings, "View/Views/3/CreateID");
        AccountWidget account = null;
        Assert.True(Town.RunFrames(() => (account = WidgetManager.Instance.GetWidget<AccountWidget>("Account Widget")) != null && account.IsExpanded()));
        Assert.Equal("Make a code to take this account to another device.", account.uiDesc.text);
        JobTap.On(account, "Child/Buttons/Submit");
        Assert.Equal("created code", account.uiInput.value);
        JobTap.On(account, "Child/Buttons/Submit");
        Assert.True(Town.RunFrames(() => !WidgetManager.Instance.IsWidgetActive("Account Widget")));

        // Entering a code: an empty one is not taken.
        JobTap.On(settings, "View/Views/3/InputID");
        Assert.True(Town.RunFrames(() => (account = WidgetManager.Instance.GetWidget<AccountWidget>("Account Widget")) != null && account.IsExpanded()));
        JobTap.On(account, "Child/Buttons/Submit");
        Assert.Equal(AccountWidget.AccountWidgetState.Input, account.state);
        JobTap.On(account, "Child/Buttons/Submit");
        Town.RunFrames(5);
        Assert.True(account.IsExpanded());
        account.uiInput.value = "K7Q2";
        JobTap.On(account, "Child/Buttons/Submit");
        Assert.True(Town.RunFrames(() => !WidgetManager.Instance.IsWidgetActive("Account Widget")));

        // Google and Facebook through their SDKs: their sign-in links no account, and the buttons still offer the link.
        JobTap.On(settings, "View/Views/3/Connect/Grid/Google");
        JobTap.On(settings, "View/Views/3/Connect/Grid/Facebook");
        Town.RunFrames(10);
        Assert.Equal(string.Empty, GameManager.Account.ExternalID);
        Assert.Equal("Link Google Play", settings.accountView.Find("Connect/Grid/Google/Label").GetComponent<UILabel>().text);
        Assert.Equal("Link Facebook", settings.accountView.Find("Connect/Grid/Facebook/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheFaqShowsTheEntriesOfEachGroupsTab()
    {
        Town.Enter(server, 7190, "Pia");
        var settings = JobTap.Settings(0);
        JobTap.On(settings, "View/Views/0/FAQ");
        FAQWidget faq = null;
        Assert.True(Town.RunFrames(() => (faq = WidgetManager.Instance.GetWidget<FAQWidget>("FAQ Widget")) != null && faq.IsExpanded()));
        var table = faq.transform.Find("DRT/Contents/Table");
        System.Func<string[]> shown = () => table.GetComponentsInChildren<FAQContentSlot>().Select(c => c.transform.Find("T/Label").GetComponent<UILabel>().text).ToArray();
        Assert.True(Town.RunFrames(() => shown().Length == 2));
        // A tab for each group of the help, named by its first entry's title, the first on.
        var tabs = faq.GetComponentsInChildren<FAQTabSlot>().OrderBy(t => t.data.Index).ToArray();
        Assert.Equal(new[] { "Friends", "Farming" }, tabs.Select(t => t.transform.Find("Off/Label").GetComponent<UILabel>().text));
        Assert.Equal(new[] { true, false }, tabs.Select(t => t.transform.Find("On").gameObject.activeSelf));
        Assert.Equal(new[] { "Adding a friend", "Letters" }, shown());

        // The other group's tab shows its own entries.
        JobTap.On(tabs[1], "Off");
        Assert.True(Town.RunFrames(() => shown().SequenceEqual(new[] { "Crops", "Harvest" })));
        Assert.Equal("Tap a ripe crop to harvest it.", table.GetComponentsInChildren<FAQContentSlot>()[1].transform.Find("C/Label").GetComponent<UILabel>().text);

        // Closed, the FAQ opens again from the settings, on its first tab.
        JobTap.On(faq, "DRT/Close");
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && !WidgetManager.Instance.IsWidgetActive("FAQ Widget")));
        JobTap.On(JobTap.Settings(0), "View/Views/0/FAQ");
        Assert.True(Town.RunFrames(() => (faq = WidgetManager.Instance.GetWidget<FAQWidget>("FAQ Widget")) != null && faq.IsExpanded()));
        table = faq.transform.Find("DRT/Contents/Table");
        Assert.True(Town.RunFrames(() => shown().SequenceEqual(new[] { "Adding a friend", "Letters" })));
    }

    [Fact]
    public void TheServersNoticeAndTheSettingsNoticeAreShown()
    {
        Town.Enter(server, 7195, "Quin");

        // A notice that the servers push shows its title and text in the player's language.
        var notice = new RealTimeNotice { StartAt = server.Now.AddMinutes(-1), EndAt = server.Now.AddHours(1),
            Title = new System.Collections.Generic.Dictionary<string, string> { { GameConfig.GetLanguage(), "Maintenance" } },
            Content = new System.Collections.Generic.Dictionary<string, string> { { GameConfig.GetLanguage(), "The town closes at noon." } } };
        server.Push(7195, new RealTimeNoticeChangeNoti { RealTimeNoticeChangeList = new System.Collections.Generic.List<RealTimeNoticeChangeBase> {
            new RealTimeNoticeChangeBase { RealTimeNoticeChangeAdd = new RealTimeNoticeChangeAdd { NewRealTimeNotice = notice } } } });
        NoticeWidget shown = null;
        Assert.True(Town.RunFrames(() => (shown = WidgetManager.Instance.GetWidget<NoticeWidget>("Notice Widget")) != null && shown.IsExpanded()));
        Assert.Equal("Maintenance", shown.transform.Find("Child/Title").GetComponent<UILabel>().text);
        Assert.Equal("The town closes at noon.", shown.transform.Find("Child/Info").GetComponent<UILabel>().text);

        // Turning the notifications back on in the settings tells so in the sliding notice.
        var settings = JobTap.Settings(2);
        Town.RunFrames(2);
        var allow = settings.notiView.Find("PushAllow/Box").GetComponent<UIToggle>();
        allow.value = false;
        Assert.False(WidgetManager.Instance.IsWidgetActive("Notice2 Widget"));
        allow.value = true;
        Notice2Widget banner = null;
        Assert.True(Town.RunFrames(() => (banner = WidgetManager.Instance.GetWidget<Notice2Widget>("Notice2 Widget")) != null && banner.IsExpanded()));
        Assert.Equal("Notifications: All allowed", banner.transform.Find("Child/Info").GetComponent<UILabel>().text);

        // Turning them off sends the push preferences on close and leaves the others (the raft help) as they were.
        allow.value = false;
        JobTap.On(settings, "View/Close");
        var preferences = server.PlayerOf(7195).Avatar.AvatarPreferenceList;
        Assert.True(Town.RunFrames(() => !preferences.First(p => p.Type == QuavaRix.Blueprint.AvatarPreferenceType.LetterAdd).Active));
        Assert.True(preferences.First(p => p.Type == QuavaRix.Blueprint.AvatarPreferenceType.RaftHelp).Active);
    }

    /// <summary>A player above level 5 visits a town, ready to play there.</summary>
    void Visit(long townId)
    {
        Town.Visit(server, townId);
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == townId && UIManager.Instance.GetCurrentState() == UIState.Normal
            && DataManager.Instance.townLoadFinished && WidgetManager.Instance.IsWidgetActive("Main HUD Widget")));
    }

    static T Shown<T>(string name) where T : WidgetBaseEx
    {
        T widget = null;
        Assert.True(Town.RunFrames(() => (widget = WidgetManager.Instance.GetWidget<T>(name)) != null && widget.IsExpanded()), name);
        return widget;
    }

    [Fact]
    public void AParcelOfTwoItemsIsLeftInAFriendsTownAndCollectedByTheOwner()
    {
        var owner = server.AddPlayer(7201, "Kai");
        owner.Avatar.AvatarLevel.Level = 6;
        var sender = EnterSeasoned(7200, "Lou");
        Visit(7201);

        // The HUD's parcel tip leads to the Package Widget; OK before an item is chosen sends nothing.
        JobTap.Hud("OnClickPackage");
        JobTap.On(Shown<HudtipPackage>("Hudtip Package"), "Child/Frame/WriteButton");
        var parcel = Shown<PackageWidget>("Package Widget");
        int sent = server.Received<PackageAddReq>().Length;
        JobTap.On(parcel, "Child/OK");
        Town.RunFrames(10);
        Assert.Equal(sent, server.Received<PackageAddReq>().Length);
        Assert.True(parcel.IsExpanded());

        // The item is chosen in the storage's goods tab, two of it, and sent with the message on a stamp.
        JobTap.On(parcel, "Child/SelectButton");
        var storage = Shown<StorageWidget>("Storage Widget");
        JobTap.On(storage, "Child/PackageTabs/1");
        Town.RunFrames(2);
        var slot = storage.uiGrid.ViewCells.First(c => c.gameObject.activeSelf).GetComponent<StorageItemSlot>();
        int item = slot.data.RefID, held = slot.data.TotalCount;
        EventDelegate.Execute(slot.GetComponent<UIEventTrigger>().onClick);
        while (storage.packageSlotData.UsedCount > 2)
            JobTap.On(storage, "Child/PackageSelect/Item/ItemBG/Button-Minus");
        JobTap.On(storage, "Child/PackageSelect/Item/Button-Select");
        parcel.transform.Find("Child/Message").GetComponent<UIInput>().value = "for Kai";
        JobTap.On(parcel, "Child/OK");
        Assert.True(Town.RunFrames(() => owner.Town.PackageList.Count == 1 && DataManager.Instance.GetPackageCount() == 1));
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(item) == held - 2));
        Assert.Equal(1, DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.PackageStamp));

        // The owner finds the parcel, reads it and collects its two items.
        Town.Login(7201);
        Town.Ready();
        int before = DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(item);
        var found = PackageManager.Instance.FindController(new InstanceID(IdentifierType.Package, owner.Town.PackageList[0].PackageNo));
        Assert.True(Town.RunFrames(() => found.GetGameObject() != null));
        Finger.TapOn(found.GetGameObject());
        var read = Shown<PackageWidget>("Package Widget");
        Assert.Equal("Lou", read.transform.Find("Child/From/Who").GetComponent<UILabel>().text);
        Assert.Equal("for Kai", read.transform.Find("Child/Message/Text").GetComponent<UILabel>().text);
        // A second tap before the answer asks nothing more.
        int asked = server.Received<PackageItemCollectReq>().Length;
        JobTap.On(read, "Child/ReceiveButton");
        JobTap.On(read, "Child/ReceiveButton");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(item) == before + 2));
        Town.RunFrames(10);
        Assert.Equal(asked + 1, server.Received<PackageItemCollectReq>().Length);
        Assert.Equal(QuavaRix.PackageItemState.Collected, DataManager.Instance.GetPackage((int)found.ID.id).ItemState);
    }

    [Fact]
    public void TwoRosesAreGivenInAFriendsTownNotTwiceOnOneSpotAndCollectedByTheOwner()
    {
        var owner = server.AddPlayer(7211, "Mo");
        owner.Avatar.AvatarLevel.Level = 6;
        EnterSeasoned(7210, "Nia");
        Visit(7211);

        // The HUD's rose tip leads to the Rose Gift Widget: two pink roses are counted up and given where the player stands.
        JobTap.Hud("OnClickRose");
        JobTap.On(Shown<HudtipRose>("Hudtip Rose"), "Child/Frame/Button");
        var gift = Shown<RoseGiftWidget>("Rose Gift Widget");
        JobTap.On(gift, "Child/Write/CountBG/Button-Plus");
        JobTap.On(gift, "Child/Write/CountBG/Button-Plus");
        Assert.True(gift.btnGift.isEnabled);
        JobTap.On(gift, "Child/Write/Gift");
        Assert.True(Town.RunFrames(() => owner.Town.PosyList.Count == 1 && DataManager.Instance.GetPosiesCount() == 1 && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.Equal(0, DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefID(7000));

        // The spot now holds the posy: another gift there is led to a free spot instead (once the first tip, hidden while
        // it still opened, has gone).
        int sent = server.Received<PosyAddReq>().Length;
        Assert.True(Town.RunFrames(() => !UIManager.Instance.IsActiveHudTips()));
        JobTap.Hud("OnClickRose");
        JobTap.On(Shown<HudtipRose>("Hudtip Rose"), "Child/Frame/Button");
        var guide = Shown<LetterGuideWidget>("Letter Guide Widget");
        Assert.Equal("Roses can't be left here. Walk to a free spot?", guide.transform.Find("Child/Desc").GetComponent<UILabel>().text);
        Assert.Equal(sent, server.Received<PosyAddReq>().Length);
        JobTap.On(guide, "Child/Close");

        // The owner finds the posy, reads who gave how many, and collects the roses.
        Town.Login(7211);
        Town.Ready();
        int before = DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefID(7000);
        var found = PosyManager.Instance.FindController(new InstanceID(IdentifierType.Posy, owner.Town.PosyList[0].PosyNo));
        Assert.True(Town.RunFrames(() => found.GetGameObject() != null));
        Finger.TapOn(found.GetGameObject());
        var read = Shown<RoseGiftWidget>("Rose Gift Widget");
        Assert.Equal("Nia", read.readView.Find("From/Who").GetComponent<UILabel>().text);
        Assert.Equal("2", read.readView.Find("RoseItemBG/Label").GetComponent<UILabel>().text);
        JobTap.On(read, "Child/Read/Receive");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefID(7000) == before + 2 && DataManager.Instance.GetPosiesCount() == 0));
        Assert.Empty(owner.Town.PosyList);
    }

    /// <summary>The album's picture (a red one) as a texture shows it: its size, and red at its centre (a JPEG keeps no
    /// alpha and a colour within a step or two).</summary>
    static bool ShowsTheAlbumsPicture(Texture shown, int size)
    {
        if (!(shown is Texture2D tex) || tex.width != size || tex.height != size)
            return false;
        var c = tex.GetPixel(size / 2, size / 2);
        return c.r > 0.9f && c.g < 0.1f && c.b < 0.1f;
    }

    [Fact]
    public void TheProfilePhotoIsKeptShownAgainOnReopeningAndToAnotherPlayer()
    {
        Town.Enter(server, 7150, "Snap");
        var widgets = WidgetManager.Instance;
        JobTap.Hud("OnClickProfile");
        Assert.True(Town.RunFrames(() => widgets.GetWidget<MySocialInfoWidget>("MySocialInfo Widget") is MySocialInfoWidget w && w.IsExpanded()));
        var profile = widgets.GetWidget<MySocialInfoWidget>("MySocialInfo Widget");
        var icon = profile.transform.Find("Child/BaseInfo/User/Icon");

        // The photo's tap opens its menu; the album's picture is cut to a thumbnail and a large copy, both kept by the
        // image server as pictures of their size.
        EventDelegate.Execute(icon.GetComponent<UIButton>().onClick);
        Assert.True(profile.pictureTooltip.gameObject.activeSelf);
        EventDelegate.Execute(profile.transform.Find("Child/PictureTooltip/Album").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => profile.viewPictureEnabler.enableButton));
        foreach (var (key, size) in new[] { ("7150", 128), ("7150h", 512) })
        {
            var kept = new Texture2D(2, 2);
            lock (server.Images)
                Assert.True(kept.LoadImage(server.Images[key]));
            Assert.True(ShowsTheAlbumsPicture(kept, size));
        }

        // Closed and opened again: the photo comes back from the image server.
        EventDelegate.Execute(profile.transform.Find("Child/Close").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && !profile.IsExpanded()));
        JobTap.Hud("OnClickProfile");
        Assert.True(Town.RunFrames(() => widgets.GetWidget<MySocialInfoWidget>("MySocialInfo Widget") is MySocialInfoWidget w && w.IsExpanded()
            && ShowsTheAlbumsPicture(w.transform.Find("Child/BaseInfo/User/Icon").GetComponent<UITexture>().mainTexture, 128)));

        // Another player sees it on the profile, and its tap shows the large copy.
        Town.Enter(server, 7151, "Peer");
        widgets.ShowAvatarInfo(7150);
        Assert.True(Town.RunFrames(() => widgets.GetWidget<SocialInfoWidget>("SocialInfo Widget") is SocialInfoWidget w && w.IsExpanded()
            && ShowsTheAlbumsPicture(w.transform.Find("Child/BaseInfo/User/Icon").GetComponent<UITexture>().mainTexture, 128)));
        var info = widgets.GetWidget<SocialInfoWidget>("SocialInfo Widget");
        EventDelegate.Execute(info.transform.Find("Child/BaseInfo/User/Icon").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => ShowsTheAlbumsPicture(info.transform.Find("Child/PictureViewer/Image").GetComponent<UITexture>().mainTexture, 512)));
    }

    [Fact]
    public void AFriendOfLevelSixIsVisitedFromTheFriendListAndOneAtTheLimitRefused()
    {
        server.AddPlayer(7221, "Pia").Avatar.AvatarLevel.Level = 6;
        server.AddPlayer(7222, "Quin"); // level 1, the table's TownVisitLevelLimitMin
        server.FriendsOf(7220).Add(new FriendPaperItem { AvatarId = 7221 });
        server.FriendsOf(7220).Add(new FriendPaperItem { AvatarId = 7222 });
        EnterSeasoned(7220, "Rex");

        // The friend list shows each friend with the level kept for that player; its visit button takes the tap.
        JobTap.TapHudMenu("A-Friend");
        var widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
        FriendSlot high = null, low = null;
        Assert.True(Town.RunFrames(() =>
        {
            var slots = widget.GetComponentsInChildren<FriendSlot>().Where(s => s.cellData != null && s.gameObject.activeInHierarchy).ToList();
            high = slots.FirstOrDefault(s => s.cellData.Data.AvatarId == 7221);
            low = slots.FirstOrDefault(s => s.cellData.Data.AvatarId == 7222);
            return high != null && low != null;
        }));
        Assert.Equal("6", high.userLevelLabel.text);

        // The friend at the limit is refused by the game's own alert, and the player stays home.
        EventDelegate.Execute(low.friendView.transform.Find("Button").GetComponent<UIButton>().onClick);
        Assert.Contains(Resources.FindObjectsOfTypeAll<FloatingMessage>(), m => m.GetComponentInChildren<UILabel>().text == StringUtil.GetUIString("Aert_NotEnough_Level"));
        Town.RunFrames(10);
        Assert.Equal(7220, DataManager.Instance.GetWorldScene().TownID);

        // The friend of level 6 is visited.
        EventDelegate.Execute(high.friendView.transform.Find("Button").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 7221 && DataManager.Instance.townLoadFinished
            && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.Equal(6, DataManager.Instance.GetResident().Level);
    }
}
