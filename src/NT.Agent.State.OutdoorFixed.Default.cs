/*
 * Spawns a stationary outdoor agent at the "fixed" waypoint for its agent id, or moves straight to
 * OutdoorFixed_NonExists when agentData.isTargetExists is false. When the agent's own
 * CHARACTER_SPAWNED event arrives, OnCatch makes it stand and, if the NPC data sets
 * DefaultLookAtPos, face that point. The agent never moves on its own, because OnUpdate is empty.
 */
using UnityEngine;
using Core;

public class NTAgentStateOutdoorFixed_Default : INTAgentState
{
	private AgentData agentData;

	public NTAgentStateOutdoorFixed_Default(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorFixed_Default"; }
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

		// isTargetExists chooses between spawning and the NonExists state, which waits for no
		// events and does nothing on each update.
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
