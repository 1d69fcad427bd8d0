using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The server stand-in end to end: the saved state a player arrives with, visits, pushes, images.</summary>
public class ServerTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public ServerTests(LoginServer fixture) { server = fixture.Server; }

    static DataManager Data { get { return ManagerBase<DataManager>.Instance; } }

    /// <summary>The town is loaded to its end and the player can act (the basic UI state).</summary>
    static bool InTown(long townId)
    {
        return Data.GetWorldScene().TownID == townId && Data.townLoadFinished && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal;
    }

    [Fact]
    public void KnownPlayerArrivesWithHouseFarmAndFactory()
    {
        Town.Enter(server, 15101, "Ann");

        // The town from the shipped tables: a house, farm plots and a factory.
        Assert.NotNull(Data.GetMyHouse());
        Assert.Equal(1, Data.GetMyHouse().HouseRef.ID);
        Assert.True(Data.GetFarmCount() >= 2);
        Assert.NotNull(Data.GetFarm(1).FarmRef);
        Assert.Single(Data.GetFactoryList());

        // The avatar: a gender, an outfit from the avatar maker's parts, and money.
        var me = Data.GetMyAvatar();
        Assert.Equal(QuavaRix.Blueprint.Gender.Female, me.Appearence.Gender);
        Assert.Equal(10003, server.PlayerOf(15101).Outfit.HairRef);
        Assert.True(me.Money.Coin > 0 && me.Money.Crystal > 0 && me.Money.Heart > 0);
    }

    [Fact]
    public void VisitsAnotherPlayersTownAndComesHome()
    {
        Town.Enter(server, 15201, "Ann");
        server.AddPlayer(15202, "Bo");
        Assert.True(Town.RunFrames(() => InTown(15201)));

        SceneHelper.LeaveTown(15202);
        Assert.True(Town.RunFrames(() => InTown(15202)));
        Assert.False(Data.IsInMyTown());
        Assert.Equal("Bo", Data.GetTown().Name);
        Assert.NotNull(Data.GetHouse());
        Assert.Null(Data.GetMyHouse());
        Assert.Equal(new long[] { 15201 }, server.InTown(15202).ToArray());

        // Warping home takes the player into the house (VisitHouseJob), which tells the load finished itself.
        SceneHelper.WarpHome();
        Assert.True(Town.RunFrames(() => Data.GetWorldScene().TownID == 15201 && Data.GetMyHouse() != null && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        Assert.Equal(new long[] { 15201 }, server.InTown(15201).ToArray());
        Assert.Empty(server.InTown(15202));
    }

    [Fact]
    public void PushedChatReachesThePlayer()
    {
        Town.Enter(server, 15301, "Ann");
        var chat = Data.GetTownChat();
        int before = chat.buffer.GetCount();

        server.PushToTown(15301, new ChatChangeNoti { ChatChangeList = new System.Collections.Generic.List<ChatChangeBase> {
            new ChatChangeBase { ChatChangeGroupMessage = new ChatChangeGroupMessage { SenderId = 77, Nickname = "Cy", LevelPoint = 1, Message = "hello" } } } });

        Assert.True(Town.RunFrames(() => chat.buffer.GetCount() > before));
        Assert.Equal("hello", chat.buffer.Peek(0).message);
    }

    [Fact]
    public void ProfilePictureUploadsAndDownloads()
    {
        Town.Enter(server, 15401, "Ann");
        bool? uploaded = null;
        Texture2D downloaded = null;
        var host = new GameObject("host");
        GameManager.Tools.profileUploader.Upload(15401, new byte[] { 1, 2, 3 }, GOAction<bool>.New(host).OnAlways(ok => uploaded = ok), null);
        Assert.True(Town.RunFrames(() => uploaded != null));
        Assert.True(uploaded);

        GameManager.Tools.DownloadProfileThumbnail(15401, GOAction<Texture2D>.New(host).OnAlways(t => downloaded = t));
        Assert.True(Town.RunFrames(() => downloaded != null));
        Assert.Equal(new byte[] { 1, 2, 3 }, server.Images["15401"]);
    }
}
