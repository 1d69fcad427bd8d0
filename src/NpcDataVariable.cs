/*
 * Exposes an NpcData record to the blackboard. GetProperty reads its ID, localized name, gender
 * and NPC reference on each call. CallMethod answers HasOrder and HasDeliverableBoardOrder with
 * False and defers other names to the base class.
 */
using BehaviorTree;
using QuavaRix.Blueprint;

public partial class NpcDataVariable : BlackboardVariableBase
{
    private NpcDataVariable() : base()
    {
    }

    public NpcDataVariable(NpcData npcData) : base(BehaviorTree.BComplexType.NpcData)
    {
        this.npcData = npcData;
    }

    public override IBValue GetProperty(string property)
    {
        switch(property)
        {
            case "ID":
                // ID comes back as a LongValue built from the nested id field, whereas
                // NpcRefVariable reports its ID as an IntValue.
                return new LongValue(npcData.id.id);
            case "Name":
                return new StringValue(npcData.npcRef.L10N().ExtName);
            case "Gender":
                return new StringValue(npcData.npcRef.Gender.ToString());
            case "NpcRef":
                return new NpcRefVariable(npcData.npcRef);
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if(method == "HasOrder")
        {
            returnVal = Const.False;
            return MethodResult.OK;
        }
        else if(method == "HasDeliverableBoardOrder")
        {
            returnVal = Const.False;
            return MethodResult.OK;
        }

        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
