/*
 * Gives scripts static control of the player character. The movement calls pass straight through
 * to AvatarManager. WaitUntilArrive and SpeakAndWait wrap coroutines in AgentManager.YieldRoutine,
 * so a caller can yield on the returned instruction. SpeakAndWait sends a PLAYER_SPEAK event and
 * registers an event poller with TriggerManager. It keeps waiting until a TALKATIVE_COMPLETED
 * widget event arrives, then removes the poller.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Core;

public class PlayerHelper
{
	/* BEGIN Character Management */
	public static PlayerCharacter GetPlayer()
	{
		return ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
	}

	public static YieldInstruction WaitUntilArrive()
	{
		return ManagerBase<AgentManager>.Instance.YieldRoutine(Coroutine_WaitUntilArrive());
	}

	public static void LookAt(bool step, Reactive.TargetBase target)
	{
		ManagerBase<AvatarManager>.Instance.SetPlayerLookAt(step, target);
	}

	public static void MoveTo(bool run, Reactive.TargetBase target)
	{
		ManagerBase<AvatarManager>.Instance.SetPlayerMoveTo(run, target, null);
	}

	public static void MoveTo(bool run, Reactive.TargetBase target, Core.Action actionOnTargetReached)
	{
		ManagerBase<AvatarManager>.Instance.SetPlayerMoveTo(run, target, actionOnTargetReached);
	}

	public static void WarpTo(Reactive.TargetBase target)
	{
		ManagerBase<AvatarManager>.Instance.SetPlayerWarpTo(target);
	}

	private static IEnumerator Coroutine_WaitUntilArrive()
	{
		PlayerCharacter character = GetPlayer();
		// Polls once per frame and finishes only when no path request is pending and the move type
		// is no longer Path.
		while (character.IsPathRequested() || character.moveType == CharacterBase.MoveType.Path)
			yield return null;
	}

	/* END   Character Management */


	/* BEGIN Talkative */
	public class PollResult
	{
		/// <summary>
		/// Shared by reference between the poller delegate and the waiting loop, so the loop sees
		/// the flag that the delegate sets.
		/// </summary>
		public bool eventCatched = false;
	}

	public static YieldInstruction SpeakAndWait()
	{
		return ManagerBase<AgentManager>.Instance.YieldRoutine(Coroutine_SpeakAndWait(string.Empty));
	}

	public static YieldInstruction SpeakAndWait(string tag)
	{
		return ManagerBase<AgentManager>.Instance.YieldRoutine(Coroutine_SpeakAndWait(tag));
	}

	public static void Speak(string tag)
	{
		ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_SPEAK, tag);
	}

	private static IEnumerator Coroutine_SpeakAndWait(string tag)
	{
		ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_SPEAK, tag);

		PollResult result = new PollResult();
		System.Int64 id = ManagerBase<TriggerManager>.Instance.AddEventPoller(delegate (EventBase eventData)
			{
				WidgetEvent widgetEvent = eventData as WidgetEvent;
				// Any TALKATIVE_COMPLETED event ends the wait, because the tag sent with
				// PLAYER_SPEAK is not compared.
				if (widgetEvent != null && (E_WIDGET_EVENT)widgetEvent.MsgType == E_WIDGET_EVENT.TALKATIVE_COMPLETED)
				{
					result.eventCatched = true;
				}
			});

		while (result.eventCatched == false)
		{
			yield return null;
		}

		ManagerBase<TriggerManager>.Instance.RemoveEventPoller(id);
	}
	/* END   Talkative */
}
