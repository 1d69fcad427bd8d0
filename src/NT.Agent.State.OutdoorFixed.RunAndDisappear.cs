/*
 * Moves an agent away and removes it once it gets there. OnEnter sends the character to the spawn
 * location's TargetPos when its current execution has one, and otherwise tries random nearby
 * cells. OnUpdate despawns the character and switches to the "Inactive" state as soon as it is
 * active and has arrived. Without a live character, OnEnter despawns and switches at once.
 */
using UnityEngine;
using Core;
using System;

public class NTAgentStateOutdoorFixed_RunAndDisappear : INTAgentState
{
	private AgentData agentData;

	public NTAgentStateOutdoorFixed_RunAndDisappear(AgentData agentData)
	{
		this.agentData = agentData;
	}

	public static string StateID
	{
		get { return "OutdoorFixed_RunAndDisappear"; }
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

	public void OnEnter()
	{
		if (agentData.character == null || agentData.character.isActiveAndEnabled == false)
		{
			NTAgentHelper.Despawn(agentData);
			NTAgentHelper.ChangeState(agentData, "Inactive");
		}
		else if (agentData.currentExec.spawnLoc.targetPos is Reactive.TargetPos)
		{
			Reactive.TargetPos pos = agentData.currentExec.spawnLoc.targetPos as Reactive.TargetPos;
			NTAgentHelper.MoveTo(agentData, true, true, pos);
		}
		else
		{
			Vector2 startPos = agentData.character.currentPosition;
			// Up to five tries, each within 5 units on each axis, look for an unoccupied walkable
			// cell. The first hit is used, and if all five fail no move is issued.
			for (int i = 0; i < 5; i++)
			{
				Vector2 nextPos = new Vector2(startPos.x + (UnityEngine.Random.value - 0.5f) * 10, startPos.y + (UnityEngine.Random.value - 0.5f) * 10);
				GridPos nextGridPos = MathFunctions.GetGridPosByLogicPos(nextPos);
				Grid nextGrid = ManagerBase<GridSystem>.Instance.GetGrid(agentData.character.isOutdoor, nextGridPos);
				if (nextGrid.HasOccupant() == false && nextGrid.IsWalkable())
				{
					NTAgentHelper.MoveTo(agentData, false, true, new Reactive.TargetPos(nextPos.x, nextPos.y));
					break;
				}
			}
		}
	}

	public void OnCatch(EventBase eventData)
	{
	}

	public void OnLeave()
	{
	}

	public void OnUpdate()
	{
		if (agentData.character != null && agentData.character.isActiveAndEnabled && agentData.character.IsArrived())
		{
			NTAgentHelper.Despawn(agentData);
			NTAgentHelper.ChangeState(agentData, "Inactive");
		}
	}
}
