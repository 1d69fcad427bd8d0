/*
 * Wraps a blueprint Npc record for the blackboard. GetProperty reads its ID, building ID and
 * indoor position. CallMethod offers New, which builds a fresh NpcRefVariable from the Npc table
 * by integer ID.
 */
using QuavaRix.Blueprint;
using BehaviorTree;

public partial class NpcRefVariable : BlackboardVariableBase
{
    public NpcRefVariable() : base(BComplexType.NpcRef)
    {
    }

    public NpcRefVariable(Npc npcRef) : base(BComplexType.NpcRef)
    {
        this.npcRef = npcRef;
    }

    public override IBValue GetProperty(string property)
    {
        // An empty instance logs a warning and yields Const.Null for every property, including
        // ones the base class would handle.
        if(npcRef == null)
        {
            UnityEngine.Debug.LogWarning("[Dialog] Current NpcRef is not instance: Property=" + property);
            return Const.Null;
        }
        switch(property)
        {
            case "ID":
                return new IntValue(npcRef.ID);
            case "BuildingID":
                return new IntValue(npcRef.BuildingID);
            case "IndoorPos":
                // The indoor X and Y become a PosVariable with height 0.
                return new PosVariable(new UnityEngine.Vector2(npcRef.IndoorPos.X, npcRef.IndoorPos.Y), 0);
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        // New is handled only on an instance without an Npc; on a populated instance it falls to
        // the base class.
        if(npcRef == null && method == "New")
        {
            if (parameters.Length == 1)
            {
                IntValue id = GetInt(parameters[0]); // Param1
                returnVal = new NpcRefVariable(BlueprintStorage.Instance.Tables.Npc[id.Value]);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
