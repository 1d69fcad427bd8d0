/*
 * Represents an agent as a behaviour tree value. For NPC agents the constructor resolves the NPC's
 * runtime data and its blueprint row once and caches them in wrapper variables, which NpcRef and
 * Data then return as they are. Other properties query the NPC, avatar and agent managers on each
 * read. CallMethod adds a seeded random pick and passes any other method name to the base class.
 */
using System;
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树NPC变量
/// </summary>
public partial class AgentVariable : BlackboardVariableBase
{
    private AgentVariable() { }

    public AgentVariable(AgentData agentData) :base(BComplexType.AgentState)
    {
        this.agentData = agentData;
        // Only NPC agents get the cached wrappers; the Npc blueprint table is indexed by the
        // numeric part of the agent ID cast to int.
        if (agentData.agentID.idType == IdentifierType.Npc)
        {
            npcData = ManagerBase<NPCManager>.Instance.GetData(agentData.agentID);
            npcRefVar = new NpcRefVariable(BlueprintStorage.Instance.Tables.Npc[(int)agentData.agentID.id]);
            npcDataVar = new NpcDataVariable(npcData);
        }
    }

    public InstanceID InstanceID
    {
        get { return agentData.agentID; }
    }

    public CharacterBase Character
    {
        get { return agentData.character; }
    }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "InstanceID":
                return new InstanceIDVariable(agentData.agentID);
            case "NpcRef":
                {
                    // Returns the instance cached by the constructor, so repeated reads hand back
                    // the same object rather than a fresh wrapper.
                    return npcRefVar;
                }
            case "Character":
                // A character that is not present gives Const.Null rather than a wrapper around
                // null.
                if (agentData.character == null)
                {
                    return Const.Null;
                }
                return new CharacterVariable(agentData.character.identity, agentData.character);
            case "DistanceFromPlayer":
                {
                    PlayerCharacter playCha = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
                    NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(agentData.agentID);
                    // Distance is taken between the 2D positions of the player and this NPC, so
                    // height plays no part.
                    return new FloatValue(Vector2.Distance(playCha.currentPosition, npc.currentPosition));
                }
            case "IsVisible":
                {
                    NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(agentData.agentID);
                    bool isV = npc.IsVisible();
                    return isV ? Const.True : Const.False;
                }
            case "Exists":
                return agentData.isTargetExists ? Const.True : Const.False;
            case "Data":
                {
                    return npcDataVar;
                }
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "SelectIndoorSequence")
        {
            if (parameters.Length == 2)
            {
                IntValue iMinVar = GetInt(parameters[0]);
                IntValue iMaxVar = GetInt(parameters[1]);
                // The seed mixes the current hour, the date's ticks truncated to int and the town
                // ID. Every call within the same hour, day and town therefore produces the same
                // sequence and the same pick.
                System.Random rnd = new System.Random(
                    ManagerBase<NetworkManager>.Instance.Now.Hour + 
                    (int)ManagerBase<NetworkManager>.Instance.Now.Date.Ticks + 
                    (int)ManagerBase<DataManager>.Instance.GetWorldScene().TownID);
                if (iMinVar.Value <= iMaxVar.Value)
                {
                    // Example: min 2, max 4 gives len 3. rnd.Next() is never negative, so
                    // rnd.Next() % 3 is 0 to 2 and the result is 2 to 4, both ends included.
                    int len = iMaxVar.Value - iMinVar.Value + 1;
                    returnVal = new IntValue(rnd.Next()%len + iMinVar.Value);
                }
                else
                {
                    // When the range is reversed, the minimum is returned unchanged instead of a
                    // random value.
                    returnVal = new IntValue(iMinVar.Value);
                }
                return MethodResult.Success;
            }
            else
            {
                returnVal = Const.Null;
                return MethodResult.ErrorParam;
            }
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
