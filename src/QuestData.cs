using System.Collections.Generic;
using QuavaRix;

/// <summary>
/// Common face of the main, side and event quests: the quest's row id, its current action (1, 2
/// or 3) and the flags the quest list shows. isAction is set once the current action is done (or
/// its items are at hand), isLock while a request about the quest is on its way, isNew until the
/// player has looked at the quest.
/// </summary>
public abstract class QuestData
{
    public int refId;
    public int currentActionId;
    public bool isAction;
    public bool isLock;
    public bool isNew;

    public abstract short Coin { get; }

    public abstract short Exp { get; }

    public abstract int OpenNpcID { get; }

    public virtual short Crystal
    {
        get { return 0; }
    }

    public virtual short Heart
    {
        get { return 0; }
    }

    public virtual int Fame
    {
        get { return 0; }
    }

    public virtual List<RewardItem> FurnitureReward
    {
        get { return null; }
    }

    public virtual List<RewardItem> EquipmentReward
    {
        get { return null; }
    }

    public virtual List<RewardItem> StuffReward
    {
        get { return null; }
    }

    public virtual List<RewardItem> ArtifactReward
    {
        get { return null; }
    }

    public virtual List<RewardItem> TicketReward
    {
        get { return null; }
    }

    /// <summary>
    /// Phone quests are opened from the quest list instead of by talking to the NPC. Only the
    /// kinds with an open type can be one.
    /// </summary>
    public virtual bool IsPhone()
    {
        return false;
    }

    public abstract bool IsClosable();

    public abstract bool IsOpenable();

    public abstract bool IsOpened();

    public abstract bool IsItemSupply(int actionId);

    public abstract void GetActionData(int actionNo, out string strAction, out int refId, out int count, out int npcId);

    public abstract int GetActionSuccessCount(int actionNo);

    public abstract void SetClose();

    public abstract string GetTalkString(QuestTalkState talkState);

    /// <summary>
    /// What the given NPC has to say about this quest. An openable quest is offered by its opening
    /// NPC. An opened quest talks through the NPC of its current action: an item supply action
    /// asks for the items (ItemSupplyClose once they are at hand, ItemSupplyNotEnough before), and
    /// an NPC talk action that is not done yet gives NpcTalk. Anything else is None.
    /// </summary>
    public QuestTalkState GetTalkState(int npcId)
    {
        if (IsOpenable())
        {
            return OpenNpcID == npcId ? QuestTalkState.Open : QuestTalkState.None;
        }
        if (!IsOpened())
        {
            return QuestTalkState.None;
        }

        string strAction;
        int itemRef;
        int count;
        int actionNpcId;
        GetActionData(currentActionId, out strAction, out itemRef, out count, out actionNpcId);
        if (actionNpcId != npcId)
        {
            return QuestTalkState.None;
        }
        if (IsItemSupply(currentActionId))
        {
            // The items at hand are counted as the quest manager counts them (the barn, else the seed storage):
            // isAction is also the list's mark, which the quest's info clears once the player has looked at it.
            var avatar = DataManager.Instance.GetMyAvatar();
            int have = avatar.StuffStorage.FindItemByRefID(itemRef);
            if (have == 0) have = avatar.SeedStorage.FindItemByRefID(itemRef);
            return have >= count ? QuestTalkState.ItemSupplyClose : QuestTalkState.ItemSupplyNotEnough;
        }
        if (strAction == QuavaRix.Blueprint.MainQuestActionType.NpcTalk.ToString() && !isAction)
        {
            return QuestTalkState.NpcTalk;
        }
        return QuestTalkState.None;
    }
}
