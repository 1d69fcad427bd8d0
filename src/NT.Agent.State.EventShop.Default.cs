/*
 * Places the agent outdoors at the "fixed" waypoint indexed by its own agent id when
 * agentData.isTargetExists is true, and otherwise hands over at once to OutdoorFixed_NonExists.
 * After the spawn, the agent's own CHARACTER_SPAWNED event reaches OnCatch, which makes the agent
 * stand and, if its NPC data gives a DefaultLookAtPos, face that point. Apart from the state id,
 * the behaviour matches OutdoorFixed_Default.
 */
using UnityEngine;
using Core;

public class NTAgentStateEventShop_Default : INTAgentState
{
	private AgentData agentData;

	public NTAgentStateEventShop_Default(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "EventShop_Default"; }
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
		get { return Reactive.EventBits.CharacterAction; }
	}

	void OnCatchSpawned()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Catch Spawned", ID));
		NTAgentHelper.Stand(agentData, true, true);

		NpcData data = ManagerBase<NPCManager>.Instance.GetData(agentData.agentID);
		// DefaultLookAtPos is a string, so the TargetPos below stores it as an expression and gets
		// its coordinates only when ExprToValue resolves it.
		if (string.IsNullOrEmpty(data.npcRef.DefaultLookAtPos) == false)
		{
			NTAgentHelper.LookAt(agentData, false, new Reactive.TargetPos(data.npcRef.DefaultLookAtPos));
		}
	}

	public void OnCatch(EventBase eventData)
	{
		WorldEvent worldEvent = eventData as WorldEvent;
		switch ((E_WORLD_EVENT)worldEvent.MsgType)
		{
		case E_WORLD_EVENT.CHARACTER_DESPAWNED:
			break;
		case E_WORLD_EVENT.CHARACTER_SPAWNED:
			// Spawn events carry the character id as parameter 0, and events about other agents
			// are ignored.
			if ((InstanceID)worldEvent.GetParam(0) == agentData.agentID)
			{
				OnCatchSpawned();
			}
			break;
		}
	}

	public void OnEnter()
	{
		NTAgentHelper.EnableLog(agentData);
		NTAgentHelper.Log(agentData, string.Format("{0}:Enter", ID));

		if (agentData.isTargetExists)
		{
			NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetWaypoint("fixed", (int)agentData.agentID.id));
		}
		else
		{
			NTAgentHelper.ChangeState(agentData, NTAgentStateOutdoorFixed_NonExists.StateID);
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
