/*
 * Wraps a scene character and its identity for behaviour tree scripts. The constructor also keeps
 * the character cast to NPC, which is null for other kinds, so Data can reach NPC data. Properties
 * read live from the character, its identity or managers on each call, and ID and RefID give 0
 * unless the identity is of the matching kind. CallMethod looks up the character's agent state or
 * checks whether a friend character is following.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using BehaviorTree;

/// <summary>
/// 行为树Character变量
/// </summary>
public partial class CharacterVariable : BlackboardVariableBase
{
    private CharacterVariable() { }

    public CharacterVariable(Identity identity, CharacterBase character) : base(BComplexType.Character)
    {
        this.identity = identity;
        this.character = character;
        this.npc = character as NPC;
    }

    public CharacterBase Character { get { return this.character; } }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "ID":
                if (identity != null && identity.instanceID.idType == IdentifierType.Avatar)
                {
                    return new LongValue(identity.instanceID.id);
                }
                // Identities that are not avatars and a null identity both report 0.
                return new LongValue(0);
            case "GameObject":
                return new GameObjectVariable(character.gameObject);
            case "RefID":
                if (identity != null && identity.instanceID.idType == IdentifierType.Npc)
                {
                    // Returns the blueprint ref ID only for NPCs; anything else reports 0.
                    return new IntValue(identity.refID);
                }
                return new IntValue(0);
            case "ObjectName":
                return new StringValue(character.name);
            case "Name":
                // A null identity gives an empty name rather than Const.Null.
                return new StringValue(identity != null ? identity.GetUIName() : string.Empty);
            case "Gender":
                return new StringValue(character.Gender.ToString());
            case "State":
                return new StringValue(character.GetCurrentCharacterState().ToString());
            case "NetMode":
                return new StringValue(character.NetMode.ToString());
            case "Level":
                {
                    int lvl = 0;
                    // As with ID and RefID, a null identity reports 0, and
                    // only avatars report a level other than 0.
                    if (identity != null && identity.instanceID.idType == IdentifierType.Avatar)
                    {
                        AvatarData avatar = ManagerBase<AvatarManager>.Instance.GetAvatar(identity.instanceID.id);
                        lvl = avatar.Level;
                    }
                    return new IntValue(lvl);
                }
            case "CurrentGrid":
                {
                    return new GridVariable(character.currentGrid);
                }
            case "CurrentPos":
                {
                    // The position carries both the 2D logic position and the current height.
                    return new PosVariable(character.currentPosition, character.currentHeight);
                }
            case "DistanceToTarget":
                {
                    return new FloatValue(character.DistanceToTarget);
                }
            case "Data":
                {
                    // Characters that are not NPCs break out of the switch and get the base
                    // result, Const.Null.
                    if (npc != null)
                    {
                        return new NpcDataVariable(npc.GetNpcData());
                    }
                }
                break;
            default:
                break;
        }
        return base.GetProperty(property);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "GetAgentState")
        {
            AgentData data = ManagerBase<AgentManager>.Instance.GetData(identity.instanceID);
            // A character with no agent record yields Const.Null but still reports Success.
            if (data == null)
            {
                returnVal = Const.Null;
                return MethodResult.Success;
            }
            returnVal = new AgentStateVariable(data);
            return MethodResult.Success;
        }
        if (method == "IsFollowPlayer")
        {
            // Only FriendCharacter instances in Follow mode report True; every other character
            // type gives False.
            var friend = character as FriendCharacter;
            returnVal = friend != null && friend.moveType == CharacterBase.MoveType.Follow ? Const.True : Const.False;
            return MethodResult.Success;
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
