/*
 * Parks an agent whose target does not exist; OutdoorFixed_Default, EventShop_Default and
 * OutdoorFollow_Default switch here when isTargetExists is false. It waits for no events, ignores
 * anything it catches and does nothing on each update. Unlike those states, its OnEnter logs
 * without calling EnableLog.
 */
using UnityEngine;
using Core;

public class NTAgentStateOutdoorFixed_NonExists : INTAgentState
{
	private AgentData agentData;

	public NTAgentStateOutdoorFixed_NonExists(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorFixed_NonExists"; }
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
