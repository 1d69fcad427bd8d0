/*
 * Adapts a side-quest blueprint to the QuestData interface. The rewards and open NPC come from
 * QuestRef, and the open, close and opened checks come from the stored SideQuestState. Progress
 * holds only one action slot: SetCurrentAction records the action id and its count in value1, and
 * action number 1 is the only one that reports data or a success count.
 */
using System;

public class SideQuestData : QuestData
{
    /// <summary>
    /// Most overrides dereference QuestRef, so it must be assigned before they are used.
    /// </summary>
    public QuavaRix.Blueprint.SideQuest QuestRef { get; set; }
    public QuavaRix.SideQuestState state;

    public override Int16 Coin
    {
        get { return QuestRef.Coin; }
    }

    public override Int16 Exp
    {
        get { return QuestRef.Exp; }
    }

    public override int OpenNpcID
    {
        get { return QuestRef.OpenNpcID; }
    }

    public int value1 = 0;

    public SideQuestData() { }

    /// <summary>
    /// The blueprint's QuestOpenType is read as a bool and returned directly.
    /// </summary>
    public override bool IsPhone()
    {
        return QuestRef.QuestOpenType;
    }

    //해당 퀘스트 진행도 정보 저장
    public void SetCurrentAction(int action, int value1)
    {
        this.currentActionId = action;
        this.value1 = value1;
    }


    public override bool IsClosable()
    {
        return state == QuavaRix.SideQuestState.WaitForClose;
    }

    public override bool IsOpenable()
    {
        return state == QuavaRix.SideQuestState.Add;
    }

    public override bool IsOpened()
    {
        return state == QuavaRix.SideQuestState.Opened;
    }

    public override bool IsItemSupply(int actionId)
    {
        //사이드 퀘스트는 item 구분이 없다!
        return false;
    }
    

    //refId : 대사(단문, 장문)
    public override void GetActionData(int actionNo, out string strAction, out int refId, out int count, out int npcId)
    {
        // The outputs are zeroed first, so any action number other than 1 returns empty values.
        strAction = string.Empty; refId = 0; count = 0; npcId = 0;
        switch(actionNo)
        {
            case 1: 
                // For action 1, the first parameter becomes refId and the second becomes the
                // required count.
                strAction = QuestRef.Action1.ToString();
                refId = QuestRef.Action1Param1;
                count = QuestRef.Action1Param2;
                break;
        }
    }

    //없으면 0
    public override int GetActionSuccessCount(int actionNo)
    {
        switch (actionNo)
        {
            case 1: return value1;
        }

        return 0;
    }

    /// <summary>
    /// Only moves the state to Closed; no other fields are touched.
    /// </summary>
    public override void SetClose() { this.state = QuavaRix.SideQuestState.Closed; }

    /// <summary>
    /// Only the Open talk state yields text. Every other state returns null.
    /// </summary>
    public override string GetTalkString(QuestTalkState talkState)
    {
        QuavaRix.Blueprint.L10N.SideQuestString qStr = BlueprintStorage.Instance.Tables.L10N.SideQuestString[refId];

        switch(talkState)
        {
            case QuestTalkState.Open:
                return qStr.Open;
        }

        return null;
    }
}
