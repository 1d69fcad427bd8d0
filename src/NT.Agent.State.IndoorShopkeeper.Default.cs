/*
 * Places a shopkeeper inside a shop interior whenever the world scene changes. A SCENE_CHANGED
 * event spawns the agent indoors if the new scene's interior has type ShopInterior, and despawns
 * it otherwise. The spawn point comes from a "SOCK/shopkeeper" child of the interior's game
 * object, falling back to the IndoorPos in the NPC data. The agent's own CHARACTER_SPAWNED event
 * then makes it stand. OnEnter only enables logging, so nothing appears until a scene change
 * arrives.
 */
using UnityEngine;
using Core;

public class NTAgentStateIndoorShopkeeper_Default : INTAgentState
{
	private AgentData agentData;

	public NTAgentStateIndoorShopkeeper_Default(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "IndoorShopkeeper_Default"; }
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
		// Unlike the CharacterAction-only states, this mask adds WorldAction, matching the
		// SCENE_CHANGED case handled in OnCatch.
		get { return Reactive.EventBits.WorldAction | Reactive.EventBits.CharacterAction; }
	}

	void OnCatchSceneChanged()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Catch SceneChanged (Indoor)", ID));

		InteriorController con = ManagerBase<InteriorManager>.Instance.FindController<InteriorController>();
		// Transform.Find takes a slash-separated path and returns null when the child is missing,
		// and a null here selects the IndoorPos fallback below.
		Transform transSOCK = con.GetGameObject().transform.Find("SOCK/shopkeeper");

		NpcData data = ManagerBase<NPCManager>.Instance.GetData(agentData.agentID);
		Vector2 startPos;
		if (transSOCK != null)
		{
			startPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), transSOCK.position);
		}
		else
		{
			startPos = new Vector2(data.npcRef.IndoorPos.X, data.npcRef.IndoorPos.Y);
		}

		// The interior id is built from the NPC's BuildingID with type ShopInterior, the same type
		// that the SCENE_CHANGED check in OnCatch requires.
		NTAgentHelper.SpawnAtIndoor(agentData, new InstanceID(IdentifierType.ShopInterior, (long)data.npcRef.BuildingID), new Reactive.TargetPos(startPos.x, startPos.y));
	}

	void OnCatchSpawned()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Catch Spawned", ID));
		NTAgentHelper.Stand(agentData, true, true, 3f);
	}

	public void OnCatch(EventBase eventData)
	{
		WorldEvent worldEvent = eventData as WorldEvent;
		switch ((E_WORLD_EVENT)worldEvent.MsgType)
		{
		case E_WORLD_EVENT.SCENE_CHANGED:
			if (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.ShopInterior)
			{
				OnCatchSceneChanged();
			}
			else
			{
				NTAgentHelper.Despawn(agentData);
			}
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
	}

	public void OnLeave()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
	}

	public void OnUpdate()
	{
	}
}
