/*
 * Answers town queries for the blackboard from DataManager's current town. TownRelation classifies
 * the town as the player's own, an NPC town, a friend's or another's. Type reports its map type as
 * text. Other names go to the base class.
 */
using BehaviorTree;
using QuavaRix;

public class TownVariable : BlackboardVariableBase
{
    public TownVariable() : base(BehaviorTree.BComplexType.Town)
    {

    }

    public override IBValue GetProperty(string property)
    {
        switch(property)
        {
            case "TownRelation": // 地点类型
                // Checks run in order. The own town is reported as MyTown before its ID or
                // relation flags are examined, and a town with ID -1 counts as NpcTown regardless
                // of its relation flags.
                if(ManagerBase<DataManager>.Instance.IsInMyTown())
                {
                    return new BehaviorTree.StringValue("MyTown");
                }
                else if(ManagerBase<DataManager>.Instance.GetTown().ID == -1L)
                {
                    return new BehaviorTree.StringValue("NpcTown");
                }
                var relation = ManagerBase<DataManager>.Instance.GetTown().AvatarRelation;
                if((relation & AvatarRelation.Friend) != 0)
                {
                    return new BehaviorTree.StringValue("FriendTown");
                }
                return new BehaviorTree.StringValue("OtherTown");
            case "Type":
                return new BehaviorTree.StringValue(ManagerBase<DataManager>.Instance.GetTown().MapType.ToString());
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
