/*
 * Makes an outdoor agent follow the player. OnEnter spawns the character at the player, or
 * switches to OutdoorFixed_NonExists when isTargetExists is false. The agent's own
 * CHARACTER_SPAWNED event starts the follow, applies any DefaultLookAtPos and sets the spawned
 * flag. From then on, each outdoor update measures the distance to the NPC data's followTarget and
 * spawns the character at the player again if it has fallen more than 20 units behind.
 */
using Core;

public class NTAgentStateOutdoorFollow_Default : INTAgentState
{
	private AgentData agentData;
	private bool spawned = false;

	public NTAgentStateOutdoorFollow_Default(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorFollow_Default"; }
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
		get { return Reactive.EventBits.WorldAction | Reactive.EventBits.CharacterAction; }
	}

	void OnCatchSpawned()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Catch Spawned", ID));

		NTAgentHelper.Follow(agentData, true, new Reactive.TargetPlayer());

		NpcData data = ManagerBase<NPCManager>.Instance.GetData(agentData.agentID);
		if (string.IsNullOrEmpty(data.npcRef.DefaultLookAtPos) == false)
		{
			NTAgentHelper.LookAt(agentData, false, new Reactive.TargetPos(data.npcRef.DefaultLookAtPos));
		}

		spawned = true;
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

		if (agentData.isTargetExists)
		{
			NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetPlayer());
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
		if (spawned && ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			NpcData data = ManagerBase<NPCManager>.Instance.GetData(agentData.agentID);
			if (data.followTarget == null || agentData.character == null)
				return;

			float distance = (data.followTarget.currentPosition - agentData.character.currentPosition).magnitude;
			// This is a straight-line distance between 2D positions. A target at (0, 0) and the
			// agent at (15, 16) give about 21.9, which triggers the respawn; at (12, 16) the
			// distance is exactly 20 and nothing happens.
			if (distance > 20f)
			{
				NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetPlayer());
			}
		}
	}
}
