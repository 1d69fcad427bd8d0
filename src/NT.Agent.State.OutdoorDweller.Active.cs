/*
 * Keeps an outdoor agent standing and wandering near its place. OnEnter spawns the character at
 * its "fixed" waypoint, or, when a live character already exists (as after
 * OutdoorDweller_StartActive), runs the spawn handling at once. That handling makes the agent
 * stand, turns it toward DefaultLookAtPos or else the player, and sets the spawned flag. OnUpdate
 * then sends the arrived character to random free cells chosen by FindNextPos. OnLeave removes the
 * reward cue widget and despawns the character.
 */
using UnityEngine;
using Core;
using System;

internal class NTAgentStateOutdoorDweller_Active : INTAgentState
{
	private AgentData agentData;
	private bool spawned = false;
	/// <summary>
	/// False until the first successful move, so the first arrival after spawning always tries to
	/// move; later arrivals move only on a 1% roll.
	/// </summary>
	private bool moved = false;
	private DwellerData dwellerData;
	private GameObject rewardObj;

	public NTAgentStateOutdoorDweller_Active(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorDweller_Active"; }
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

		if (agentData.character == null || agentData.character.isActiveAndEnabled == false)
		{
			NTAgentHelper.SpawnAtOutdoor(agentData, new Reactive.TargetWaypoint("fixed", (int)agentData.agentID.id), true);
		}
		else
		{
			// The character is already live, so no spawn call is made and the spawn handling runs
			// directly.
			OnCatchSpawned();
		}
	}

	public void OnLeave()
	{
		NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
		NPC targetNPC = ManagerBase<NPCManager>.Instance.GetNPC(this.agentData.agentID);
		if (targetNPC != null)
		{
			targetNPC.GetComponent<CharacterWidgetHolder>().Despawn(CharacterUI3D.RewardCue);
		}

		NTAgentHelper.Despawn(agentData);
	}

	public void OnUpdate()
	{
		if (spawned == false)
			return;

		if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.FocusTargetAndMoveTo)
			return;

		if (agentData.character.IsArrived())
		{
			// Once moved is set, the move goes ahead only when Random.value is at most 0.01, about
			// one arrived update in a hundred.
			if (moved && UnityEngine.Random.value * 100 > 1)
				return;

			Vector2 startPos = agentData.character.currentPosition;
			Vector2 nextPos = FindNextPos(startPos, 10);

			// FindNextPos returns startPos itself for a rejected cell, so equality means no move
			// on this update and moved keeps its value.
			if (nextPos != startPos)
			{
				NTAgentHelper.MoveTo(agentData, false, true, new Reactive.TargetPos(nextPos.x, nextPos.y));
				moved = true;
			}
		}
	}

	/// <summary>
	/// Offsets each axis by (value - 0.5) * distance, so with distance 10 the point lands within 5
	/// units of startPos on each axis. The cell must be unoccupied and walkable on the grid
	/// selected by passing true.
	/// </summary>
	private Vector2 FindNextPos(Vector2 startPos, float distance)
	{
		Vector2 nextPos = new Vector2(startPos.x + (UnityEngine.Random.value - 0.5f) * distance, startPos.y + (UnityEngine.Random.value - 0.5f) * distance);
		GridPos nextGridPos = MathFunctions.GetGridPosByLogicPos(nextPos);
		Grid nextGrid = ManagerBase<GridSystem>.Instance.GetGrid(true, nextGridPos);
		if (nextGrid.HasOccupant() == false && nextGrid.IsWalkable())
		{
			return nextPos;
		}
		else
		{
			return startPos;
		}
	}
}
