/// <summary>
/// Marks an aquarium visitor as dormant. It waits on no events and does nothing per update or on
/// catch. On enter it removes the reward cue from the NPC's widget holder when both the NPC and the
/// holder exist; otherwise enter and leave only log.
/// </summary>
public class NTAgentStateAquariumVisitor_Inactive : INTAgentState
{
    AgentData agentData;

    public NTAgentStateAquariumVisitor_Inactive(AgentData agentData)
    {
        this.agentData = agentData;
    }

    public static string StateID
    {
        get { return "AquariumVisitor_Inactive"; }
    }
    public string ID
    {
        get { return StateID; }
    }
    public string GroupID
    {
        get { return string.Empty; }
    }
    public int Level
    {
        get { return 0; }
    }
    public Reactive.EventBits WaitEventMask
    {
        get { return Reactive.EventBits.None; }
    }

    public void OnCatch(EventBase eventData)
    {
    }

    public void OnEnter()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Enter", ID));

        var npc = NPCManager.Instance.GetNPC(agentData.agentID);
        if (npc != null)
        {
            var widgetHolder = npc.GetComponent<CharacterWidgetHolder>();
            if (widgetHolder != null)
            {
                widgetHolder.Despawn(CharacterUI3D.RewardCue);
            }
        }
    }

    public void OnLeave()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
    }

    public void OnUpdate()
    {
    }

}
