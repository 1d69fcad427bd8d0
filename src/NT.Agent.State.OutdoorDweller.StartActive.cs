/*
 * Spawns an outdoor dweller at its house and then hands it over to OutdoorDweller_Active. OnEnter
 * spawns the agent at the house's building spawn point if one exists, and otherwise at the "fixed"
 * waypoint for its agent id. The agent's own CHARACTER_SPAWNED event makes it stand, turns it
 * toward DefaultLookAtPos or the player, and sets the spawned flag. The next OnUpdate clears the
 * flag and requests the state change.
 */
using UnityEngine;
using Core;

internal class NTAgentStateOutdoorDweller_StartActive : INTAgentState
{
	private AgentData agentData;
	private bool spawned = false;
	private DwellerData dwellerData;
	private GameObject rewardObj;

	public NTAgentStateOutdoorDweller_StartActive(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorDweller_StartActive"; }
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
		else
		{
			NTAgentHelper.LookAt(agentData, false, new Reactive.TargetPlayer());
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

		HouseController houseController = ManagerBase<BuildingManager>.Instance.FindHouseController();
		Transform spawnTrans = SceneHelper.GetBuildingSpawnPoint(houseController.GetGameObject());
		if (spawnTrans != null)
		{
			// The spawn transform's world x and z become the 2D position as they are, without the
			// GetLogicPosByPhysicPos conversion that the shopkeeper state uses.
			Vector2 startPos = new Vector2(spawnTrans.position.x, spawnTrans.position.z);
			NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetPos(startPos.x, startPos.y), true);
		}
		else
		{
			NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetWaypoint("fixed", (int)agentData.agentID.id), true);
		}
	}

	public void OnLeave()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
	}

	public void OnUpdate()
	{
		if (spawned == false)
			return;

		// Clearing the flag first means the change is requested only once, even if OnUpdate runs
		// again before the switch. The Active state then finds the character live and does not
		// spawn it again.
		spawned = false;
		NTAgentHelper.ChangeState(agentData.agentID, NTAgentStateOutdoorDweller_Active.StateID);
	}
}
