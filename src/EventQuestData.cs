/*
 * Adapts an event quest to the QuestData interface: most rewards and texts come from the
 * EventQuest blueprint in QuestRef, and state tracks where the quest stands. When either action is
 * an NPC order supply, the coin and experience rewards are computed from npcOrder and the stuff
 * table instead. value1 and value2 hold per-action progress, and currentActionId, set by
 * SetCurrentAction, chooses which action's talk text GetTalkString returns. QuestRef must be set
 * before the reward or action members are read.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class EventQuestData : QuestData
{
    /// <summary>
    /// Drives IsOpenable (Add), IsOpened (Opened) and IsClosable (WaitForClose); SetClose moves it
    /// to Closed.
    /// </summary>
    public EventQuestState state;
    public DateTime addAt;
    /// <summary>
    /// Read only when an action is an NPC order supply; it names the ordered item and count.
    /// </summary>
    public NpcOrder npcOrder;
    public int value1;
    public int value2;

    public EventQuestData()
    {
    }

    public QuavaRix.Blueprint.EventQuest QuestRef
    {
        get;
        set;
    }

    public override short Coin
    {
        get
        {
            // For supply quests the coin reward is the per-unit NpcOrderCoin times the ordered
            // count. Example: 15 coin per unit and Count 4 give 60; a missing stuff entry gives 0.
            if (QuestRef.Action1 == EventQuestActionType.NpcOrderSupply || QuestRef.Action2 == EventQuestActionType.NpcOrderSupply)
            {
                int totalCount = 0;
                QuavaRix.Blueprint.Stuff orderStuff = BlueprintStorage.Instance.Tables.Stuff[npcOrder.ItemRef];
                if (orderStuff != null)
                {
                    totalCount = BlueprintStorage.Instance.Tables.Stuff[npcOrder.ItemRef].NpcOrderCoin * npcOrder.Count;
                }

                // The int total is narrowed to short, so totals above short.MaxValue do not fit
                // the result.
                return (short)totalCount;
            }

            return QuestRef.Coin;
        }
    }

    public override short Crystal
    {
        get
        {
            return QuestRef.Crystal;
        }
    }

    public override short Exp
    {
        get
        {
            // Experience follows the same per-unit rule using NpcOrderExp, with the same narrowing
            // to short.
            if (QuestRef.Action1 == EventQuestActionType.NpcOrderSupply || QuestRef.Action2 == EventQuestActionType.NpcOrderSupply)
            {
                int totalCount = 0;
                QuavaRix.Blueprint.Stuff orderStuff = BlueprintStorage.Instance.Tables.Stuff[npcOrder.ItemRef];
                if (orderStuff != null)
                {
                    totalCount = BlueprintStorage.Instance.Tables.Stuff[npcOrder.ItemRef].NpcOrderExp * npcOrder.Count;
                }

                return (short)totalCount;
            }
            return QuestRef.Exp;
        }
    }

    public override int Fame
    {
        get
        {
            return QuestRef.Fame;
        }
    }

    public override short Heart
    {
        get
        {
            return QuestRef.Heart;
        }
    }

    public override int OpenNpcID
    {
        get
        {
            return QuestRef.OpenNpcID;
        }
    }

    public override List<RewardItem> FurnitureReward
    {
        get
        {
            return QuestRef.FurnitureReward;
        }
    }


    public override List<RewardItem> EquipmentReward
    {
        get
        {
            return QuestRef.EquipmentReward;
        }
    }

    public override List<RewardItem> StuffReward
    {
        get
        {
            return QuestRef.StuffReward;
        }
    }

    public override List<RewardItem> ArtifactReward
    {
        get
        {
            return QuestRef.ArtifactReward;
        }
    }

    public override List<RewardItem> TicketReward
    {
        get
        {
            return QuestRef.TicketReward;
        }
    }

    /// <summary>
    /// Stores which action the talk text refers to and the progress counts later returned by
    /// GetActionSuccessCount.
    /// </summary>
    public void SetCurrentAction(int currentAction, int value1, int value2)
    {
        currentActionId = currentAction;
        this.value1 = value1;
        this.value2 = value2;
    }

    public override bool IsClosable()
    {
        return state == EventQuestState.WaitForClose;
    }

    public override bool IsOpenable()
    {
        return (state == EventQuestState.Add);
    }

    public override bool IsOpened()
    {
        return (state == EventQuestState.Opened);
    }

    /// <summary>
    /// Only actions 1 and 2 exist; any other number counts as not a supply action.
    /// </summary>
    public override bool IsItemSupply(int actionId)
    {
        switch (actionId)
        {
        case 1:
            if (QuestRef.Action1 == EventQuestActionType.NpcOrderSupply)
                return true;
            else
                return false;
        case 2:
            if (QuestRef.Action2 == EventQuestActionType.NpcOrderSupply)
                return true;
            else
                return false;
        default:
            return false;
        }
    }

    /// <summary>
    /// Gives the same answer as IsItemSupply for every action number.
    /// </summary>
    public bool IsDynamicItemSupply(int actionId)
    {
        switch (actionId)
        {
        case 1:
            if (QuestRef.Action1 == EventQuestActionType.NpcOrderSupply)
            {
                return true;
            }
            else
            {
                return false;
            }
        case 2:
            if (QuestRef.Action2 == EventQuestActionType.NpcOrderSupply)
            {
                return true;
            }
            else
            {
                return false;
            }
        default:
            return false;
        }
    }

    /// <summary>
    /// Outputs start as empty text, zero ID and count and the opening NPC, and keep those values
    /// for action numbers other than 1 or 2. Supply actions report the ordered item and count,
    /// other actions the blueprint's two parameters.
    /// </summary>
    public override void GetActionData(int actionNo, out string strAction, out int refId, out int count, out int npcId)
    {
        strAction = string.Empty;
        refId = 0;
        count = 0;
        npcId = OpenNpcID;
        
        switch (actionNo)
        {
        case 1:
            strAction = QuestRef.Action1.ToString();
            if (QuestRef.Action1 == EventQuestActionType.NpcOrderSupply)
            {
                refId = npcOrder.ItemRef;
                count = npcOrder.Count;
            }
            else
            {
                refId = QuestRef.Action1Param1;
                count = QuestRef.Action1Param2;
            }
            break;
        case 2:
            strAction = QuestRef.Action2.ToString();
            if (QuestRef.Action2 == EventQuestActionType.NpcOrderSupply)
            {
                refId = npcOrder.ItemRef;
                count = npcOrder.Count;
            }
            else
            {
                refId = QuestRef.Action2Param1;
                count = QuestRef.Action2Param2;
            }
            break;
        }
    }

    /// <summary>
    /// Returns the progress saved by SetCurrentAction, or 0 for unknown action numbers.
    /// </summary>
    public override int GetActionSuccessCount(int actionNo)
    {
        switch (actionNo)
        {
        case 1:
            return value1;
        case 2:
            return value2;
        default:
            return 0;
        }
    }

    public override void SetClose()
    {
        state = EventQuestState.Closed;
    }

    public override string GetTalkString(QuestTalkState talkState)
    {
        // The localized text is keyed by the inherited refId, which must match an EventQuestString
        // entry.
        QuavaRix.Blueprint.L10N.EventQuestString data = BlueprintStorage.Instance.Tables.L10N.EventQuestString[refId];
        switch (talkState)
        {
        case QuestTalkState.Open:
            return data.Open;
        case QuestTalkState.NpcTalk:
        // Both states show the action's request text, chosen by currentActionId.
        case QuestTalkState.ItemSupplyNotEnough:
            switch (currentActionId)
            {
            case 1:
                return data.Action1;
            case 2:
                return data.Action2;
            }
            break;
        case QuestTalkState.ItemSupplyClose:
            switch (currentActionId)
            {
            case 1:
                return data.Action1Close;
            case 2:
                return data.Action2Close;
            }
            break;
        }

        // Reached for talk states without event quest text and for action IDs other than 1 or 2.
        return null;
    }
}
