using System;
using System.Collections.Generic;
using System.IO;
using Nettention.Proud;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>Walking the town, emotions, the other players beside you (P2P), houses and buildings, visits and warps.</summary>
public class WalkTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public WalkTests(LoginServer fixture) { server = fixture.Server; }

    /// <summary>Into the town, until it is ready to play: the normal state with its Main HUD.</summary>
    GameServer.Player Enter(long avatarId, string nickname)
    {
        var player = Town.Enter(server, avatarId, nickname);
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget") != null));
        return player;
    }

    /// <summary>A second player's client in the same town, as the ProudNet client of another device: it logs in to
    /// the town server, joins the town's P2P group and sends and receives the routes that the game relays.</summary>
    class Peer : IDisposable
    {
        public readonly NetClient Net = new NetClient();
        public readonly List<RouteBase> Received = new List<RouteBase>();
        readonly Rmi rmi = new Rmi();
        readonly long avatarId;
        bool joined;

        public Peer(int port, long avatarId, long townId)
        {
            this.avatarId = avatarId;
            rmi.Group = GameServer.GroupOf(townId);
            rmi.Received = (id, payload) =>
            {
                var type = id == 1001 ? typeof(EmotionRoute) : id == 1002 ? typeof(PositionSpawnRoute) : id == 1003 ? typeof(PositionMoveRoute) : null;
                if (type != null)
                    Received.Add((RouteBase)ProtocolSerializerFactory.Create().Deserialize(type, new MemoryStream(payload.data, 0, payload.Count)));
            };
            Net.AttachProxy(rmi);
            Net.AttachStub(rmi.Stub);
            Net.JoinServerCompleteHandler = (info, reply) => joined = info.errorType == ErrorType.Ok;
            Net.Connect(new NetConnectionParam { serverIP = "127.0.0.1", serverPort = (ushort)port });
            Assert.True(Town.RunFrames(() => { Net.FrameMove(); return joined; }));
            Send(new TSAccountAuthReq { AvatarId = avatarId });
            Send(new AvatarTownLoginVisitReq { TownId = townId });
        }

        void Send(ReqBase req)
        {
            var ms = new MemoryStream();
            new BinaryWriter(ms).Write(MessageHash.ToId(req.GetType()));
            ProtocolSerializerFactory.Create().Serialize(ms, req);
            Net.SendUserMessage(HostID.HostID_Server, RmiContext.ReliableSend, new ByteArray(ms.ToArray(), (int)ms.Length));
        }

        public void Spawn(float x, float y)
        {
            var spawn = new PositionSpawnRoute { ActorId = avatarId, Broadcast = true, CurPos = new Vector2f { X = x, Y = y },
                PeerInfo = new PeerInfo { Nickname = "Jun", Outfit = new AvatarOutfit(), LevelPoint = 1 } };
            rmi.Send(1002, Bytes(spawn));
        }

        public void Move(float x, float y)
        {
            rmi.Send(1003, Bytes(new PositionMoveRoute { ActorId = avatarId, SyncId = 1, TarPos = new Vector2f { X = x, Y = y } }));
        }

        static ByteArray Bytes(RouteBase route)
        {
            var ms = new MemoryStream();
            ProtocolSerializerFactory.Create().Serialize(ms, route);
            return new ByteArray(ms.ToArray(), (int)ms.Length);
        }

        public void Emote(short emotion, float x, float y)
        {
            rmi.Send(1001, Bytes(new EmotionRoute { ActorId = avatarId, EmotionRef = emotion, ActeePos = new Vector2f { X = x, Y = y } }));
        }

        public bool Pump() { Net.FrameMove(); return true; }

        public void Dispose() { Net.Dispose(); }
    }

    /// <summary>The routes' RMI calls (ids 1001.., as the game's RMI proxy and stub number them): an id, then the payload.</summary>
    internal class Rmi : RmiProxy
    {
        public Action<int, ByteArray> Received;
        public HostID Group;
        public readonly RmiStub Stub;

        public Rmi() { Stub = new In(this); }

        public override RmiID[] GetRmiIDList() { return new RmiID[0]; }

        public void Send(int id, ByteArray payload)
        {
            var msg = new Message();
            msg.Write(id);
            Marshaler.Write(msg, payload);
            RmiSend(new[] { Group }, new RmiContext { enableLoopback = false }, msg, "", (RmiID)id);
        }

        class In : RmiStub
        {
            readonly Rmi rmi;
            public In(Rmi rmi) { this.rmi = rmi; }
            public override RmiID[] GetRmiIDList { get { return new RmiID[0]; } }
            public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag)
            {
                int id;
                ByteArray payload;
                pa.ReadOnlyMessage.Read(out id);
                Marshaler.Read(pa.ReadOnlyMessage, out payload);
                rmi.Received(id, payload);
                return true;
            }
        }
    }

    [Fact]
    public void AnotherPlayerJoinsMovesAndSeesYou()
    {
        Enter(5001, "Mina");
        server.AddPlayer(5002, "Jun");
        using (var peer = new Peer(server.TsPort, 5002, 5001))
        {
            // The first client learns of the member that joined its group; the peer spawns with its profile.
            Assert.True(Town.RunFrames(() => peer.Pump() && DataManager.Instance.GetPeerLocations().Count == 1));
            peer.Spawn(8, 8);
            AvatarData jun = null;
            Assert.True(Town.RunFrames(() => peer.Pump() && AvatarManager.Instance.TryGetAvatar(5002, out jun) && jun.Character != null));
            Assert.Equal(GameMode.CoOp, GameManager.CurrentMode);
            // The first answers with its own spawn to the newcomer.
            Assert.True(Town.RunFrames(() => peer.Pump() && peer.Received.Exists(r => r is PositionSpawnRoute s && s.ActorId == 5001 && s.PeerInfo != null)));
            // The peer's emotion plays on its character; the first's emotion, in co-op, reaches the peer.
            peer.Emote(2, 8, 8);
            Assert.True(Town.RunFrames(() => peer.Pump() && jun.Character.GetEmotionState() == E_EMOTION_STATE.JOY));
            JobTap.Hud("OnClickEmotion");
            EmotionWidget widget = null;
            Assert.True(Town.RunFrames(() => (widget = WidgetManager.Instance.GetWidget<EmotionWidget>("Emotion Widget")) != null && widget.IsExpanded()));
            System.Array.Find(widget.GetComponentsInChildren<EmotionSlot>(), e => e.data != null && e.data.Emotion.ID == 3).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Assert.True(Town.RunFrames(() => peer.Pump() && peer.Received.Exists(r => r is EmotionRoute e && e.ActorId == 5001 && e.EmotionRef == 3)));

            // The peer's move walks its character on the first's screen; the first's walk reaches the peer.
            peer.Move(4, 3);
            Assert.True(Town.RunFrames(() => peer.Pump() && UnityEngine.Vector2.Distance(jun.Character.currentPosition, new UnityEngine.Vector2(4, 3)) < 0.1f));
            Assert.True(Town.RunFrames(() => peer.Pump() && UIManager.Instance.GetCurrentState() == UIState.Normal));
            Tap(-2, 6);
            Assert.True(Town.RunFrames(() => peer.Pump() && peer.Received.Exists(r => r is PositionMoveRoute m && m.ActorId == 5001 && System.Math.Abs(m.TarPos.X + 2) < 0.5f && System.Math.Abs(m.TarPos.Y - 6) < 0.5f)));
        }
    }

    [Fact]
    public void EmotionsFromTheHudPlayOnThePlayer()
    {
        Enter(5101, "Mina");
        var player = AvatarManager.Instance.GetPlayerCharacter();
        foreach (var name in new[] { "Joy", "Sad" })
        {
            // The Main HUD's emotion button slides the Emotion Widget in, with the emotions the table offers.
            JobTap.Hud("OnClickEmotion");
            EmotionWidget widget = null;
            Assert.True(Town.RunFrames(() => (widget = WidgetManager.Instance.GetWidget<EmotionWidget>("Emotion Widget")) != null && widget.IsExpanded()));
            var slots = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(widget.GetComponentsInChildren<EmotionSlot>(), s => s.data != null));
            Assert.Equal(new[] { "Smile", "Joy", "Sad" }, slots.ConvertAll(s => s.transform.Find("Label").GetComponent<UILabel>().text));

            // A tap on an emotion plays it on the player, who then goes back to the town's normal state.
            slots.Find(s => s.data.Emotion.L10N().ExtName == name).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            var expected = name == "Joy" ? E_EMOTION_STATE.JOY : E_EMOTION_STATE.SAD;
            Assert.True(Town.RunFrames(() => player.GetEmotionState() == expected));
            Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));
        }
    }

    [Fact]
    public void VisitTheHouseAndLeaveThroughItsExitWarp()
    {
        Enter(5201, "Mina");
        var house = DataManager.Instance.GetHouse();
        Assert.NotNull(house);

        // A tap on the house offers Enter: the screen fades, the house's interior is loaded, the player is indoors.
        Finger.TapAction(Finger.TapObject(BuildingManager.Instance.FindHouseController().GetGameObject()), ActionButtonID.BuildingEnter);
        Warp warp = null;
        Assert.True(Town.RunFrames(() => (warp = UnityEngine.Object.FindObjectOfType<Warp>()) != null && WidgetManager.Instance.sceneFXState != SceneFXState.Play && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.False(DataManager.Instance.IsOutdoor());
        Assert.Equal(house.InteriorId, DataManager.Instance.GetWorldScene().InteriorID);
        // The camera takes up the room a frame after the scene change ends (the player camera: PlayerCamera.Update).
        Town.RunFrames(5);

        // Indoors the player walks over the house's floor grid.
        var player = AvatarManager.Instance.GetPlayerCharacter();
        Tap(2, -3, false);
        Assert.True(Town.RunFrames(() => UnityEngine.Vector2.Distance(player.currentPosition, new UnityEngine.Vector2(2, -3)) < 0.1f && player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));

        // A tap on the interior's exit warp walks the player onto it, and out to the town, before the house's door.
        Finger.Tap(Finger.At(warp.transform.position));
        Assert.True(Town.RunFrames(() => DataManager.Instance.IsOutdoor() && UnityEngine.Object.FindObjectOfType<Warp>() == null && UIManager.Instance.GetCurrentState() == UIState.Normal));
        // The camera turns to the player at the door a frame after the scene change ends: she shows once it is at rest.
        Town.RunFrames(5);
        Assert.True(Town.RunFrames(() => GameManager.Scene.CameraController.isIdle));
        Finger.At(player.transform.position);
    }

    [Fact]
    public void VisitAFriendsTownAndWarpHome()
    {
        Enter(5301, "Mina");
        server.AddPlayer(5302, "Jun");

        // A friend's town from the friend list: DS booking and town login of that town.
        Town.Visit(server, 5302);
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 5302 && GameManager.IsTownConfigured() && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.False(DataManager.Instance.IsInMyTown());

        // Home from there by the warp home (no button of the shipped UI reaches it): the player's own town, into the house.
        SceneHelper.WarpHome();
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 5301 && GameManager.IsTownConfigured() && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.True(DataManager.Instance.IsInMyTown());
        Assert.Equal(DataManager.Instance.GetHouse().InteriorId, DataManager.Instance.GetWorldScene().InteriorID);

        // The HUD's exit-preview button: back to where the warp home began, the friend's town, outdoors.
        JobTap.Hud("OnClickExitPreview");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 5302 && GameManager.IsTownConfigured() && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.True(DataManager.Instance.IsOutdoor());

        // A warp back with no warp to go back to does nothing: no session, the same town.
        Assert.Null(DataManager.Instance.GetMyAvatar().WarpCtx);
        JobTap.Hud("OnClickExitPreview");
        Town.RunFrames(30);
        Assert.Null(NetworkManager.Instance.GetAuthContext());
        Assert.Equal(5302, DataManager.Instance.GetWorldScene().TownID);
        Assert.Equal(UIState.Normal, UIManager.Instance.GetCurrentState());

        // The HUD's my-town button: the player's own town, outdoors.
        JobTap.Hud("OnClickBackToMyTown");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 5301 && GameManager.IsTownConfigured() && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.True(DataManager.Instance.IsInMyTown() && DataManager.Instance.IsOutdoor());
    }

    [Fact]
    public void VisitTheAquariumAndLeaveThroughItsExitWarp()
    {
        Enter(5601, "Mina");
        var aquarium = DataManager.Instance.GetBuilding<QuavaRix.AquariumData>();
        Assert.NotNull(aquarium);

        // The aquarium's tap and its menu's Enter: the player walks to its door and goes in; the screen fades, its interior is loaded.
        var building = BuildingManager.Instance.FindController(aquarium.BuildingId).GetGameObject();
        // Up to its south-west side first (straight at it, the walk's last short step's point is on the building), then its tap.
        Finger.WalkNear(building.transform.position + new UnityEngine.Vector3(-4f, 0f, -7f), 2f);
        Finger.TapAction(Finger.TapObject(building), ActionButtonID.BuildingEnter);
        Warp warp = null;
        Assert.True(Town.RunFrames(() => (warp = UnityEngine.Object.FindObjectOfType<Warp>()) != null && WidgetManager.Instance.sceneFXState != SceneFXState.Play && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.Equal(aquarium.InteriorId, DataManager.Instance.GetWorldScene().InteriorID);
        Assert.Equal(IdentifierType.AquariumInterior, DataManager.Instance.GetWorldScene().InteriorID.idType);
        Town.RunFrames(5);

        // The player walks to the floor's south edge beside the door, then along it: stepping onto the exit warp, out to the town.
        var player = AvatarManager.Instance.GetPlayerCharacter();
        foreach (var spot in new[] { new UnityEngine.Vector2(-2, -2), new UnityEngine.Vector2(-2, -4) })
        {
            Tap(spot.x, spot.y, false);
            Assert.True(Town.RunFrames(() => UnityEngine.Vector2.Distance(player.currentPosition, spot) < 0.1f && player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));
        }
        Assert.False(DataManager.Instance.IsOutdoor());
        Tap(2, -4, false);
        Assert.True(Town.RunFrames(() => DataManager.Instance.IsOutdoor() && UnityEngine.Object.FindObjectOfType<Warp>() == null && UIManager.Instance.GetCurrentState() == UIState.Normal));
    }

    [Fact]
    public void LeaveTheHouseThenVisitAFriendsTown()
    {
        Enter(5501, "Mina");
        server.AddPlayer(5502, "Jun");
        Finger.TapAction(Finger.TapObject(BuildingManager.Instance.FindHouseController().GetGameObject()), ActionButtonID.BuildingEnter);
        Warp warp = null;
        Assert.True(Town.RunFrames(() => (warp = UnityEngine.Object.FindObjectOfType<Warp>()) != null && WidgetManager.Instance.sceneFXState != SceneFXState.Play && UIManager.Instance.GetCurrentState() == UIState.Normal));
        // A moment in (the warp takes no one in their first second), the exit warp's tap walks the player out.
        float entered = Time.time;
        Assert.True(Town.RunFrames(() => Time.time > entered + 1.2f));
        Finger.Tap(Finger.At(warp.transform.position));
        Assert.True(Town.RunFrames(() => DataManager.Instance.IsOutdoor() && WidgetManager.Instance.sceneFXState != SceneFXState.Play && UIManager.Instance.GetCurrentState() == UIState.Normal));

        // Out of one's own house, a friend's town from the friend list.
        Town.Visit(server, 5502);
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetWorldScene().TownID == 5502 && GameManager.IsTownConfigured() && UIManager.Instance.GetCurrentState() == UIState.Normal));
        Assert.False(DataManager.Instance.IsInMyTown());
    }

    /// <summary>A ground tap: the finger on the screen where the ground's point (of the town or the room) shows.</summary>
    static void Tap(float x, float y, bool outdoor = true)
    {
        Finger.Tap(Finger.At(new UnityEngine.Vector2(x, y), outdoor));
    }

    [Fact]
    public void WalkToTwoSpotsButNotOntoTheRocks()
    {
        Enter(5401, "Mina");
        var player = AvatarManager.Instance.GetPlayerCharacter();
        foreach (var spot in new[] { new UnityEngine.Vector2(4, -3), new UnityEngine.Vector2(8, -8) })
        {
            // The player walks there over frames along the grid, and stands.
            Tap(spot.x, spot.y);
            Assert.True(Town.RunFrames(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.WALK || player.GetCurrentCharacterState() == E_CHARACTER_STATE.RUN));
            Assert.True(Town.RunFrames(() => UnityEngine.Vector2.Distance(player.currentPosition, spot) < 0.1f && player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));
        }

        // The rocks' cells are blocked: a tap there takes the player only to the walkable ground at their edge.
        Assert.False(ManagerBase<GridSystem>.Instance.IsWalkable(true, 12, -12));
        Tap(12, -12);
        Assert.True(Town.RunFrames(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.WALK || player.GetCurrentCharacterState() == E_CHARACTER_STATE.RUN));
        Assert.True(Town.RunFrames(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));
        Assert.True(UnityEngine.Vector2.Distance(player.currentPosition, new UnityEngine.Vector2(12, -12)) >= 2f, player.currentPosition.ToString());
    }
}
