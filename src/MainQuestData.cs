/*
 * Adapts a main quest blueprint row to the QuestData interface: reward and opening properties
 * forward to QuestRef, state holds quest progress, and value1 to value3 count success for actions
 * 1 to 3. SetCurrentAction records which action is active, and GetTalkString picks localized
 * dialogue for that action and the talk state. Action numbers outside 1 to 3 fall through to
 * empty, zero or null results.
 */
#pragma warning disable 0108

using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class MainQuestData : QuestData
{
    /// <summary>
    /// Must be set before the reward properties, IsPhone, IsItemSupply or GetActionData are used,
    /// since they read it directly.
    /// </summary>
    public QuavaRix.Blueprint.MainQuest QuestRef { get; set; }

    public QuavaRix.MainQuestState state;
    /// <summary>
    /// Success counts for actions 1, 2 and 3, returned by GetActionSuccessCount.
    /// </summary>
    public int value1;
    public int value2;
    public int value3;
    
    public override short Coin 
    { 
        get { return QuestRef.Coin; }
    }
   
    public override short Crystal 
    {
        get { return QuestRef.Crystal; }
    }

  
    public override short Exp 
    { 
        get { return QuestRef.Exp; } 
    }
 
    public override short Heart 
    {
        get { return QuestRef.Heart; }
    }

   
    public override int OpenNpcID 
    {
        get { return QuestRef.OpenNpcID; }
    }
   
    public override int Fame
    {
        // Main quests carry no fame reward.
        get { return 0; }
    }

    public override List<RewardItem> FurnitureReward
    {
        get { return QuestRef.FurnitureReward; }
    }

    public override List<RewardItem> EquipmentReward
    {
        get { return QuestRef.EquipmentReward; }
    }

    public override List<RewardItem> StuffReward
    {
        get { return QuestRef.StuffReward; }
    }

    public override List<RewardItem> ArtifactReward
    {
        get { return QuestRef.ArtifactReward; }
    }

    public override List<RewardItem> TicketReward
    {
        get { return QuestRef.TicketReward; }
    }

    public override bool IsPhone()
    {
        // The blueprint's QuestOpenType flag decides whether the quest counts as a phone quest.
        return QuestRef.QuestOpenType;
    }

    public void SetCurrentAction(int currentAction, int value1, int value2, int value3 = 0)
    {
        // value3 defaults to 0 when a caller passes only two values; all three counts are
        // overwritten on every call.
        this.currentActionId = currentAction;
        this.value1 = value1;
        this.value2 = value2;
        this.value3 = value3;
    }

    public override bool IsClosable()
    {
        return state == QuavaRix.MainQuestState.WaitForClose;
    }

    public override bool IsOpenable()
    {
        return state == QuavaRix.MainQuestState.Add;
    }

    public override bool IsOpened()
    {
        return state == QuavaRix.MainQuestState.Opened;
    }

    public override bool IsItemSupply(int actionId)
    {
        // An action is an item supply only when its blueprint action type is FixedNpcOrderSupply;
        // unknown action numbers return false.
        switch(actionId)
        {
            case 1:
                if (QuestRef.Action1 == MainQuestActionType.FixedNpcOrderSupply)
                    return true;
                break;
            case 2:
                if (QuestRef.Action2 == MainQuestActionType.FixedNpcOrderSupply)
                    return true;
                break;
            case 3:
                if (QuestRef.Action3 == MainQuestActionType.FixedNpcOrderSupply)
                    return true;
                break;
        }

        return false;
    }

    public override void GetActionData(int actionNo, out string strAction, out int refId, out int count, out int npcId)
    {
        // Defaults make an unknown action number yield an empty action name and zero IDs and
        // count.
        strAction = string.Empty;
        refId = 0;
        count = 0;
        npcId = 0;

        switch(actionNo)
        {
            case 1:
                // The action type's enum name becomes strAction, and params 1 to 3 map to ref ID,
                // count and NPC ID in that order.
                strAction = QuestRef.Action1.ToString();
                refId = QuestRef.Action1Param1;
                count = QuestRef.Action1Param2;
                npcId = QuestRef.Action1Param3;
                break;
            case 2:
                strAction = QuestRef.Action2.ToString();
                refId = QuestRef.Action2Param1;
                count = QuestRef.Action2Param2;
                npcId = QuestRef.Action2Param3;
                break;
            case 3:
                strAction = QuestRef.Action3.ToString();
                refId = QuestRef.Action3Param1;
                count = QuestRef.Action3Param2;
                npcId = QuestRef.Action3Param3;
                break;
        }
    }

    public override int GetActionSuccessCount(int actionNo)
    {
        switch(actionNo)
        {
            case 1:
                return value1;
            case 2:
                return value2;
            case 3:
                return value3;
        }

        return 0;
    }

    public override void SetClose()
    {
        state = MainQuestState.Closed;
    }

    public override string GetTalkString(QuestTalkState talkState)
    {
        // The localized row is keyed by refId, not by the current action; currentActionId then
        // selects the column.
        QuavaRix.Blueprint.L10N.MainQuestString str = BlueprintStorage.Instance.Tables.L10N.MainQuestString[refId];

        switch(talkState)
        {
            case QuestTalkState.Open:
                return str.Open;
            // Not-enough-items and NPC talk share the plain action text.
            case QuestTalkState.ItemSupplyNotEnough:
            case QuestTalkState.NpcTalk:
                switch(currentActionId)
                {
                    case 1:
                        return str.Action1;
                    case 2:
                        return str.Action2;
                    case 3:
                        return str.Action3;
                }
                break;
            case QuestTalkState.ItemSupplyClose:
                switch (currentActionId)
                {
                    case 1:
                        return str.Action1Close;
                    case 2:
                        return str.Action2Close;
                    case 3:
                        return str.Action3Close;
                }
                break;
            case QuestTalkState.Complete:
                switch (currentActionId)
                {
                    case 1:
                        return str.Action1Complete;
                    case 2:
                        return str.Action2Complete;
                    case 3:
                        return str.Action3Complete;
                }
                break;
        }

        // Null when the talk state or current action number has no matching text.
        return null;
    }
}
