/*
 * Presents avatar data to behaviour tree scripts. Most properties read profile and stat fields
 * straight from the wrapped data, while the two house properties ask the data manager for its own
 * house record on every read. CallMethod answers queries about the player's follower, level-gated
 * action permissions, item ownership and main quest progress. Yes-or-no answers come back as
 * Const.True or Const.False, and unknown method names go to the base class.
 */
using System;
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树AvatarData变量
/// </summary>
public partial class AvatarDataVariable : BlackboardVariableBase
{
    private AvatarDataVariable() { }

    public AvatarDataVariable(MyAvatarData avatarData) :base(BComplexType.AvatarData)
    {
        this.avatarData = avatarData;
    }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "ID":
                return new LongValue(avatarData.ID);
            case "Name":
                return new StringValue(avatarData.Nickname);
            case "Gender":
                return new StringValue(avatarData.Appearence.Gender.ToString());
            case "Level":
                return new IntValue(avatarData.Level);
            case "Exp":
                return new IntValue(avatarData.Stat.Exp);
            case "MaxExp":
                return new IntValue(avatarData.Stat.MaxExp);
            case "HouseInteriorID":
                // These two values come from the data manager's house record, not from the wrapped
                // avatarData.
                return new LongValue(ManagerBase<DataManager>.Instance.GetMyHouse().InteriorId.id);
            case "HouseID":
                return new LongValue(ManagerBase<DataManager>.Instance.GetMyHouse().BuildingId.id);
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "GetFollower")
        {
            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            var npcList = ManagerBase<NPCManager>.Instance.GetNPCList();
            // Returns the first active NPC in list order whose move type is Follow and whose
            // follow target is the player character, so list order decides when several match.
            foreach (var npc in npcList)
            {
                if (npc.gameObject.activeSelf && npc.moveType == CharacterBase.MoveType.Follow && npc.FollowTarget == player)
                {
                    returnVal = new CharacterVariable(npc.identity, npc);
                    return MethodResult.Success;
                }

            }
            // With no follower the result is Const.False rather than a character, and the call
            // still reports Success. Scripts tell the two cases apart by the returned value, not
            // by the result code.
            returnVal = Const.False;
            return MethodResult.Success;
        }
        if (method == "HasActionPermission")
        {
            if (parameters.Length == 1)
            {
                // The first parameter's text is parsed as a PermitActionType name; Enum.Parse
                // throws if the name matches none.
                PermitActionType actionType = (PermitActionType)Enum.Parse(typeof(PermitActionType), parameters[0].ToString());
                // Example: with a permit level of 5, an avatar at level 5 or above gets True and
                // one at level 4 gets False.
                returnVal = avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(actionType) ? Const.True : Const.False;
                return MethodResult.Success;
            }
            else if (parameters.Length == 2)
            {
                PermitActionType actionType = (PermitActionType)Enum.Parse(typeof(PermitActionType), parameters[0].ToString());
                // The second parameter selects a specific permit entry for that action type, and
                // that entry's Level is the threshold.
                var actionPermitBlueprint =BlueprintStorage.Instance.GetActionPermit(actionType, GetInt(parameters[1]).Value);
                returnVal = avatarData.Level >= actionPermitBlueprint.Level ? Const.True : Const.False;
                return MethodResult.Success;
            }
            else 
            {
                return MethodResult.ErrorParam;
            }
        }
        if (method == "HasStuffItem")
        {
            if (parameters.Length == 2)
            {
                int type = GetInt(parameters[0]).Value;
                int id = GetInt(parameters[1]).Value;
                // The item counts as owned if either the stuff storage or the seed storage holds
                // it.
                if (avatarData.StuffStorage.HasItem(type, id) || avatarData.SeedStorage.HasItem(type, id))
                {
                    returnVal = Const.True;
                }
                else
                {
                    returnVal = Const.False;
                }
                return MethodResult.Success;
            }
            else
            {
                return MethodResult.ErrorParam;
            }
        }
        if (method == "MainQuest")
        {
            if (parameters.Length == 1)
            {
                int questId = GetInt(parameters[0]).Value;
                returnVal = Const.False;
                MainQuestData s = ManagerBase<QuestManager>.Instance.MainQuestData;
                // Gives True only once the recorded main quest ref ID is strictly greater than the
                // asked ID. A current refId of 12 makes questId 11 True and 12 False, and with no
                // main quest data the answer stays False.
                if (s != null && s.refId > questId)
                {
                    returnVal = Const.True;
                }
                return MethodResult.Success;
            }
            else
            {
                return MethodResult.ErrorParam;
            }
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
