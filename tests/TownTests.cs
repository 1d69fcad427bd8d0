using Xunit;

/// <summary>The town as the player reaches it: its map.</summary>
public class TownTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public TownTests(LoginServer fixture) { server = fixture.Server; }

    [Fact]
    public void TheTownsMapHasWalkableBlockedAndWaterCells()
    {
        Town.Enter(server, 4301, "Tomo");
        var grid = ManagerBase<GridSystem>.Instance;

        // The road at the origin: walkable land.
        Assert.True(grid.IsWalkable(true, 0, 0));
        Assert.True(grid.IsMovable(true, 0, 0));
        // The rock block: land no one walks on; the pond: water, where fishing starts.
        Assert.False(grid.IsWalkable(true, 12, -12));
        Assert.False(grid.IsWalkable(true, -25, 25));
        Assert.True(grid.GetGrid(true, -25, 25).TestGridAttribute(GridAttributes.MatRiver));
        Assert.False(grid.IsMovable(true, -25, 25));
    }
}
