/*
 * Holds an outdoor agent for a quest event and lets it drift around its spot. OnEnter reuses a
 * live character, or spawns one at its "fixed" waypoint and waits for its CHARACTER_SPAWNED event.
 * Either path stops any current movement and sets the spawned flag. On about 1% of updates where
 * the character has arrived, OnUpdate walks it to a random walkable point within 5 units on each
 * axis. OnLeave does nothing, so the character stays where it is.
 */
using UnityEngine;
using Core;
using System;

public class NTAgentStateOutdoorFixed_EventQuest : INTAgentState
{
	private AgentData agentData;
	private bool spawned = false;

	public NTAgentStateOutdoorFixed_EventQuest(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorFixed_EventQuest"; }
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
		if (agentData.character != null)
		{
			// Both the direct move and the path move are stopped before the state starts its own
			// wandering.
			agentData.character.StopMove();
			agentData.character.StopPathMove();
		}

		spawned = true;
	}

	public void OnCatch(EventBase eventData)
	{
		WorldEvent worldEvent = eventData as WorldEvent;
		switch ((E_WORLD_EVENT)worldEvent.MsgType)
		{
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

		if (agentData.character != null && agentData.character.isActiveAndEnabled)
		{
			OnCatchSpawned();
		}
		else
		{
			NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetWaypoint("fixed", (int)agentData.agentID.id));
		}
	}

	public void OnLeave()
	{
	}

	public void OnUpdate()
	{
		if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.FocusTargetAndMoveTo)
			return;

		if (spawned && agentData.character != null && agentData.character.IsArrived())
		{
			if (UnityEngine.Random.value * 100 > 1)
				return;

			Vector2 startPos = agentData.character.currentPosition;
			Vector2 nextPos = new Vector2(startPos.x + (UnityEngine.Random.value - 0.5f) * 10, startPos.y + (UnityEngine.Random.value - 0.5f) * 10);
			GridPos nextGridPos = MathFunctions.GetGridPosByLogicPos(nextPos);
			Grid nextGrid = ManagerBase<GridSystem>.Instance.GetGrid(agentData.character.isOutdoor, nextGridPos);
			// Only walkability is tested here, so unlike FindNextPos in OutdoorDweller_Active this
			// does not reject occupied cells.
			if (nextGrid.IsWalkable())
			{
				NTAgentHelper.MoveTo(agentData, false, true, new Reactive.TargetPos(nextPos.x, nextPos.y));
			}
		}
	}
}
