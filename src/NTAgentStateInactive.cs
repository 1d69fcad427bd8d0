/// <summary>
/// Represents a generic inactive agent state. It waits on no events, reports an empty group and
/// level 0, and does nothing on catch or update. Enter and leave only write a log line through
/// NTAgentHelper.Log.
/// </summary>
public class NTAgentStateInactive : INTAgentState
{
    AgentData agentData;

    public NTAgentStateInactive(AgentData agentData)
    {
        this.agentData = agentData;
    }

    public static string StateID
    {
        get { return "Inactive"; }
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
    }

    public void OnLeave()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
    }

    public void OnUpdate()
    {
    }

}
