using System.Collections.Generic;
using Xunit;

public class WorldTests
{
    [Fact]
    public void CellTakesAnObjectThenRefusesIt()
    {
        var cell = new GridIndoorPlace(0, 0, GridAttributes.Walkable | GridAttributes.Movable);
        var table = new InstanceID(IdentifierType.Furniture, 1);
        Assert.False(cell.IsIntersectIndex(1f, 0f));

        cell.SetOccupyAttribute(table, 1f, 0f, 1);
        Assert.Equal(1f, cell.currentHeight);
        Assert.True(cell.IsIntersectIndex(1f, 0f));

        cell.RemoveOccupyAttribute(table, 1f, 0f, 1);
        Assert.Equal(0f, cell.currentHeight);
        Assert.False(cell.IsIntersectIndex(1f, 0f));
    }

    [Fact]
    public void WallItemsRefuseOnlyTheirOwnSlots()
    {
        var cell = new GridIndoorPlace(0, 0);
        cell.SetOccupyAttribute(new InstanceID(IdentifierType.Furniture, 2), 1f, 1f, (short)PlacementType.Wall);
        // A wall item does not raise the stack.
        Assert.Equal(0f, cell.currentHeight);
        Assert.True(cell.IsIntersectIndex(1f, 1f));
        Assert.False(cell.IsIntersectIndex(1f, 2f));
    }

    [Fact]
    public void PathObstacleMakesACellUnwalkable()
    {
        var cell = new Grid(3, 4, GridAttributes.Walkable);
        Assert.True(cell.IsWalkable());
        cell.SetOccupant(GridOccupants.PathObstacle_1 | GridOccupants.Prop);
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
        grids.OnAfterDeserialize();
        Assert.True(grids.data.Get(0, 0));
        Assert.False(grids.data.Get(1, 0));
        Assert.True(grids.data.Get(1, 1));
        // Outside the footprint nothing is set.
        Assert.False(grids.data.Get(2, 1));
    }

    // The smallest quest: an NPC talk action, then an item supply action at another NPC.
    class TwoStepQuest : QuestData
    {
        public int state; // 0 offered, 1 opened, 2 waiting for close
        public override short Coin { get { return 10; } }
        public override short Exp { get { return 5; } }
        public override int OpenNpcID { get { return 7; } }
        public override bool IsOpenable() { return state == 0; }
        public override bool IsOpened() { return state == 1; }
        public override bool IsClosable() { return state == 2; }
        public override bool IsItemSupply(int actionId) { return actionId == 2; }
        public override void GetActionData(int actionNo, out string strAction, out int refId, out int count, out int npcId)
        {
            strAction = actionNo == 1 ? "NpcTalk" : "FixedNpcOrderSupply";
            refId = actionNo == 2 ? 501 : 0;
            count = actionNo == 2 ? 3 : 0;
            npcId = actionNo == 1 ? 8 : 9;
        }
        public override int GetActionSuccessCount(int actionNo) { return 0; }
        public override void SetClose() { state = 3; }
        public override string GetTalkString(QuestTalkState talkState) { return talkState.ToString(); }
    }

    [Fact]
    public void QuestAdvancesThroughItsActions()
    {
        var quest = new TwoStepQuest();
        Assert.Equal(QuestTalkState.Open, quest.GetTalkState(7));
        Assert.Equal(QuestTalkState.None, quest.GetTalkState(8));

        quest.state = 1;
        quest.currentActionId = 1;
        Assert.Equal(QuestTalkState.NpcTalk, quest.GetTalkState(8));
        Assert.Equal(QuestTalkState.None, quest.GetTalkState(7));
        quest.isAction = true;
        Assert.Equal(QuestTalkState.None, quest.GetTalkState(8));

        quest.currentActionId = 2;
        quest.isAction = false;
        Assert.Equal(QuestTalkState.ItemSupplyNotEnough, quest.GetTalkState(9));
        quest.isAction = true;
        Assert.Equal(QuestTalkState.ItemSupplyClose, quest.GetTalkState(9));

        quest.state = 2;
        Assert.Equal(QuestTalkState.None, quest.GetTalkState(9));
        Assert.False(quest.IsPhone());
        Assert.Equal(0, quest.Crystal);
    }
}
