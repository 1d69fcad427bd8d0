/*
 * Gives the blackboard an NpcManager variable whose Exists method uses the NPCManager singleton's
 * data list to check whether the NPC with a given integer ID has a spawn location.
 */
using BehaviorTree;
public class NpcManagerVariable : BlackboardVariableBase
{
    public NpcManagerVariable() : base(BehaviorTree.BComplexType.NpcManager)
    {

    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if(method == "Exists") // NPC在场景中
        {
            if (parameters.Length == 1)
            {
                int npcId = GetInt(parameters[0]).Value; // Param1
                // False is preset, so an unknown ID and a record without spawnLoc both answer
                // False with OK, not ParamMiss.
                returnVal = Const.False;
                NpcData npcData;
                if (ManagerBase<NPCManager>.Instance.GetDataList().TryGetValue(npcId, out npcData))
                {
                    if(npcData.spawnLoc != null)
                    {
                        returnVal = Const.True;
                    }
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }

        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
