/*
 * Tests the world's placement pieces: an indoor cell holding a wall item, a cell whose walkability
 * follows its occupant flags, a prop footprint rebuilt from saved bools, GridSystem loading rooms
 * from byte data and accepting or refusing rectangles, and a main quest moving through its states
 * and actions. GridSystem is a ManagerBase singleton shared by the tests, so each load calls
 * UnloadIndoor first.
 */
using System.Collections.Generic;
using Xunit;

public class WorldTests
{
    [Fact]
    public void WallItemsRefuseOnlyTheirOwnSlots()
    {
        var cell = new GridIndoorPlace(0, 0);
        cell.SetOccupyAttribute(new InstanceID(IdentifierType.Furniture, 2), 1f, 1f, (short)PlacementType.Wall);
        // A wall item does not raise the stack.
        Assert.Equal(0f, cell.currentHeight);
        // Only the slot given to SetOccupyAttribute, (1, 1), is taken; the neighbour (1, 2) stays
        // free.
        Assert.True(cell.IsIntersectIndex(1f, 1f));
        Assert.False(cell.IsIntersectIndex(1f, 2f));
    }

    [Fact]
    public void PathObstacleMakesACellUnwalkable()
    {
        var cell = new Grid(3, 4, GridAttributes.Walkable);
        Assert.True(cell.IsWalkable());
        cell.SetOccupant(GridOccupants.PathObstacle_1 | GridOccupants.Prop);
        // PathObstacle_1 alone decides walkability here: clearing it leaves Prop set, so the cell
        // still has an occupant yet is walkable again.
        Assert.False(cell.IsWalkable());
        cell.UnsetOccupant(GridOccupants.PathObstacle_1);
        Assert.True(cell.IsWalkable());
        Assert.True(cell.HasOccupant());
    }

    [Fact]
    public void PropFootprintIsRestoredFromItsSavedCells()
    {
        var grids = new UnityEngine.GameObject("prop").AddComponent<PropSubGrids>();
        grids.dimension = new UnityEngine.Vector2(1, 1);
        grids.serializedValues = new List<bool> { true, false, false, true };
        // The four saved values fill cells 0 and 1 on each axis for dimension (1, 1), so (0, 0)
        // and (1, 1) come back true.
        grids.OnAfterDeserialize();
        Assert.True(grids.data.Get(0, 0));
        Assert.False(grids.data.Get(1, 0));
        Assert.True(grids.data.Get(1, 1));
        // Outside the footprint nothing is set.
        Assert.False(grids.data.Get(2, 1));
    }

    // A 6x6 walkable interior from -3 to 3, loaded through the grid system (with its path graph).
    static GridSystem LoadRoom()
    {
        var cells = new CData.GridByteData();
        cells.Initialize(6, 6);
        for (int y = 0; y < 6; y++)
            for (int x = 0; x < 6; x++)
                cells.Set(x, y, 1);
        GridSystem grids = ManagerBase<GridSystem>.Instance;
        grids.UnloadIndoor();
        grids.LoadIndoor(cells, new UnityEngine.Vector2(3, 3), null, new UnityEngine.Vector2(3, 3));
        return grids;
    }

    [Fact]
    public void GridPlacesAnObjectThenRefusesItsCells()
    {
        GridSystem grids = LoadRoom();
        var table = new GridRect(0, 1, 0, 1);
        float height = 0f;
        Assert.True(grids.IsPlaceableIndoor(table, 1f, ref height));

        grids.SetIndoorPlaceGridAttr(new InstanceID(IdentifierType.Furniture, 1), table, 1f, 0f, 1);

        Assert.False(grids.IsPlaceableIndoor(table, 1f, ref height));
        // This rectangle overlaps the table and is refused; the next shares no cell with it and is
        // accepted.
        Assert.False(grids.IsPlaceableIndoor(new GridRect(1, 2, 1, 1), 1f, ref height));
        Assert.True(grids.IsPlaceableIndoor(new GridRect(2, 2, 0, 1), 1f, ref height));
        // Outside the room nothing is placeable.
        Assert.False(grids.IsPlaceableIndoor(new GridRect(3, 4, 0, 0), 1f, ref height));

        // Removing with the same arguments as the placement frees the cells again.
        grids.RemoveIndoorPlaceGridAttr(new InstanceID(IdentifierType.Furniture, 1), table, 1f, 0f, 1);
        Assert.True(grids.IsPlaceableIndoor(table, 1f, ref height));
    }

    [Fact]
    public void ClosedCellsOfTheSourceAreNotWalkable()
    {
        var cells = new CData.GridByteData();
        cells.Initialize(4, 4);
        cells.Set(1, 1, 1);
        Assert.Equal(1, cells.Get(1, 1));
        // A read outside the 4x4 data gives 0 rather than throwing.
        Assert.Equal(0, cells.Get(9, 1));
        GridSystem grids = ManagerBase<GridSystem>.Instance;
        grids.UnloadIndoor();
        grids.LoadIndoor(cells, new UnityEngine.Vector2(2, 2), null, new UnityEngine.Vector2(2, 2));
        // With offset (2, 2), world cell (-1, -1) reads data (1, 1), the only open one, while (0,
        // -1) reads data (2, 1), which is 0.
        Assert.True(grids.IsWalkable(false, -1, -1));
        Assert.False(grids.IsWalkable(false, 0, -1));
        float height = 0f;
        Assert.False(grids.IsPlaceableIndoor(new GridRect(0, 0, -1, -1), 1f, ref height));
    }

    /// <summary>
    /// Action 1 is a talk with NPC 8 (Param3); action 2 supplies 3 of item 501 to NPC 9 (Params 1
    /// to 3), as the test below reads back.
    /// </summary>
    static MainQuestData NewMainQuest()
    {
        return new MainQuestData
        {
            refId = 10,
            state = QuavaRix.MainQuestState.Add,
            QuestRef = new QuavaRix.Blueprint.MainQuest
            {
                OpenNpcID = 7,
                Action1 = QuavaRix.Blueprint.MainQuestActionType.NpcTalk,
                Action1Param3 = 8,
                Action2 = QuavaRix.Blueprint.MainQuestActionType.FixedNpcOrderSupply,
                Action2Param1 = 501,
                Action2Param2 = 3,
                Action2Param3 = 9,
            },
        };
    }

    [Fact]
    public void MainQuestAdvancesThroughItsActions()
    {
        MainQuestData quest = NewMainQuest();
        Assert.True(quest.IsOpenable());
        Assert.Equal(QuestTalkState.Open, quest.GetTalkState(7));

        quest.state = QuavaRix.MainQuestState.Opened;
        quest.SetCurrentAction(1, 0, 0);
        Assert.Equal(QuestTalkState.NpcTalk, quest.GetTalkState(8));

        // The third argument, 2, is what GetActionSuccessCount reports for action 2.
        quest.SetCurrentAction(2, 1, 2);
        string action;
        int itemRef, count, npcId;
        quest.GetActionData(quest.currentActionId, out action, out itemRef, out count, out npcId);
        Assert.Equal((501, 3, 9), (itemRef, count, npcId));
        Assert.Equal(2, quest.GetActionSuccessCount(2));

        quest.state = QuavaRix.MainQuestState.WaitForClose;
        Assert.True(quest.IsClosable());
        Assert.Equal(QuestTalkState.None, quest.GetTalkState(9));
        quest.SetClose();
        // After SetClose none of the three state checks holds.
        Assert.False(quest.IsClosable() || quest.IsOpenable() || quest.IsOpened());
    }
}
