/*
 * Makes an indoor agent wander in small random steps once its character has spawned. OnCatch sets
 * the spawned flag when a CHARACTER_SPAWNED event names this agent, and until then OnUpdate
 * returns at once. After that, while the UI is not in FocusTargetAndMoveTo and the character has
 * arrived indoors, a rare random roll picks a nearby point and walks there if its grid cell is
 * walkable. This state never spawns the character itself.
 */
using UnityEngine;
using Core;
using System;

internal class NTAgentStateIndoorDweller_Active : INTAgentState
{
	private AgentData agentData;
	/// <summary>
	/// Set only by OnCatchSpawned and never cleared, so wandering starts with the first spawn event
	/// for this agent.
	/// </summary>
	private bool spawned = false;
	private DwellerData dwellerData;
	private GameObject rewardObj;

	public NTAgentStateIndoorDweller_Active(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "IndoorDweller_Active"; }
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
	}

	public void OnLeave()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
	}

	public void OnUpdate()
	{
		if (spawned == false)
			return;

		if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.FocusTargetAndMoveTo)
			return;

		if (agentData.character != null && agentData.character.IsArrived() && agentData.character.isOutdoor == false)
		{
			// Random.value lies in [0,1], so the move goes ahead only when it is at most 0.001,
			// roughly one arrived update in a thousand.
			if (UnityEngine.Random.value * 100 > 0.1)
				return;

			Vector2 startPos = agentData.character.currentPosition;
			// Each axis is offset by (value - 0.5) * 2, a range of -1 to 1. From (4, 6), rolls of
			// 0.75 and 0.25 give (4.5, 5.5).
			Vector2 nextPos = new Vector2(startPos.x + (UnityEngine.Random.value - 0.5f) * 2, startPos.y + (UnityEngine.Random.value - 0.5f) * 2);
			GridPos nextGridPos = MathFunctions.GetGridPosByLogicPos(nextPos);
			// The first argument is false here, since this branch is only reached when the
			// character is indoors.
			Grid nextGrid = ManagerBase<GridSystem>.Instance.GetGrid(agentData.character.isOutdoor, nextGridPos);
			if (nextGrid.IsWalkable())
			{
				NTAgentHelper.MoveTo(agentData, false, false, new Reactive.TargetPos(nextPos.x, nextPos.y));
			}
		}
	}
}
