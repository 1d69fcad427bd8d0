/*
 * Plays back network-synced actions for one character, one route at a time and in arrival order.
 * Add groups routes that share a nonzero syncID into one SyncPayload, and Playback dispatches the
 * head payload's current route to a handler by its type. Each handler either finishes at once or
 * passes a continue callback to a move or state change. Every finish, skip or failure ends in
 * DequeueAndPlayback, which promotes the next route and calls Playback again. The `current` field
 * keeps two routes from playing together, `started` holds playback until Start runs, and OnDisable
 * drains the queue through Flush.
 */
using System;
using System.Collections.Generic;

using Core;
using UnityEngine;

using Action = Core.Action;

public class CharacterNetSyncPlayback : MonoBehaviour
{
	/// <summary>
	/// Holds one or more routes that share a sync ID. `first` is the route to play now and `queue`
	/// holds later routes with the same ID in arrival order. `spawnAction` is cleared whenever a
	/// queued route is promoted into `first`.
	/// </summary>
	public class SyncPayload
	{
		public long syncID;
		public bool spawnAction;
		public QuavaRix.RouteBase first;
		public Queue<QuavaRix.RouteBase> queue;

		/// <summary>
		/// This checks only the queue, so a grouped payload counts as single again once its queue
		/// is drained.
		/// </summary>
		public bool HasSinglePayload()
		{
			return queue == null || queue.Count == 0;
		}
	}

	/// <summary>
	/// Holds the route now being played. While it is non-null, Playback refuses to start another
	/// route; DequeueAndPlayback clears it.
	/// </summary>
	private QuavaRix.RouteBase current = null;
	/// <summary>
	/// SkipSuccessiveMove sets this when the head payload is a lone move route. Add reads it to
	/// decide whether a newly arriving move stops the current path move.
	/// </summary>
	private bool runningPotentialSingleMove = false;
	/// <summary>
	/// Before Start runs, Add only queues payloads; Start then begins the first one.
	/// </summary>
	private bool started = false;

	/// <summary>
	/// Payloads in arrival order; the head node is the one being played.
	/// </summary>
	private LinkedList<SyncPayload> payloads = new LinkedList<SyncPayload>();

	void Start()
	{
		started = true;
		if (current == null)
			Playback();
	}

	void OnDisable()
	{
		Flush();
	}

	/// <summary>
	/// A route whose nonzero syncID matches the last payload's is appended to that payload's queue.
	/// For example, Add(5,A), Add(5,B), Add(7,C) gives [5: A then B] and [7: C]. A syncID of 0
	/// never merges. Only a new payload can start playback or stop a move.
	/// </summary>
	public void Add(long syncID, QuavaRix.RouteBase payload, bool spawnAction = false)
	{
		var lastPayload = payloads.Last;
		if (lastPayload != null && syncID != 0 && lastPayload.Value.syncID == syncID)
		{
			if (lastPayload.Value.queue == null)
				lastPayload.Value.queue = new Queue<QuavaRix.RouteBase>();
			lastPayload.Value.queue.Enqueue(payload);
		}
		else
		{
			payloads.AddLast(new SyncPayload() { syncID = syncID, spawnAction = spawnAction, first = payload });
			if (current == null)
			{
				// The component is idle and started, so playback begins right away.
				if (started)
					Playback();
			}
			else if (runningPotentialSingleMove && payload is QuavaRix.PositionMoveRoute)
			{
				// A lone move is marked as running and another move arrives, so the character's
				// current path move is stopped; the new payload stays queued.
				var character = GetComponent<CharacterBase>();
				character.StopPathMove(false);
			}
			else {
				// Any other arrival while busy clears the flag, so later moves no longer stop the
				// path move.
				runningPotentialSingleMove = false;
			}
		}
	}

	/// <summary>
	/// Drops every queued payload and the in-progress marker. It then queues the state update plus
	/// at most one prop or fishing route, the first non-null one in the order listed, all flagged
	/// as spawn actions. If both routes share a nonzero SyncId, the second joins the first's queue
	/// and loses the spawn flag when it is promoted.
	/// </summary>
	public void PlaySpawnAction(QuavaRix.SpawnAction action)
	{
		// Clearing `current` lets the Add calls below start playback immediately, once Start has
		// run.
		current = null;
		runningPotentialSingleMove = false;
		payloads.Clear();
		if (action.UpdateState != null)
		{
			Add(action.UpdateState.SyncId, action.UpdateState, true);
		}
		if (action.FieldDecoLie != null)
		{
			Add(action.FieldDecoLie.SyncId, action.FieldDecoLie, true);
		}
		else if (action.FieldDecoSit != null)
		{
			Add(action.FieldDecoSit.SyncId, action.FieldDecoSit, true);
		}
		else if (action.FieldDecoPlay != null)
		{
			Add(action.FieldDecoPlay.SyncId, action.FieldDecoPlay, true);
		}
		else if (action.FurnitureLie != null)
		{
			Add(action.FurnitureLie.SyncId, action.FurnitureLie, true);
		}
		else if (action.FurnitureSit != null)
		{
			Add(action.FurnitureSit.SyncId, action.FurnitureSit, true);
		}
		else if (action.FurniturePlay != null)
		{
			Add(action.FurniturePlay.SyncId, action.FurniturePlay, true);
		}
		else if (action.PondFishingCast != null)
		{
			Add(action.PondFishingCast.SyncId, action.PondFishingCast, true);
		}
	}

	/// <summary>
	/// Builds the callback given to moves and state changes. While the object is active it advances
	/// with a one-frame delay; while inactive it advances synchronously.
	/// </summary>
	private Action GetContinueAction()
	{
		return new Action(delegate
		{
			DequeueAndPlayback(gameObject.activeSelf);
		});
	}

	/// <summary>
	/// Prop routes look up their furniture or field-decoration controller, make sure its model is
	/// loaded and pass on its action point. If the controller or its object is missing, the route
	/// is skipped.
	/// </summary>
	private void Playback()
	{
		if (current != null) return;
		if (payloads.Count == 0) return;
		// Runs of lone move payloads are collapsed first, so [move A, move B, sit] plays only B
		// and then sit.
		SkipSuccessiveMove(payloads.First);

		current = payloads.First.Value.first;
		bool spawnAction = payloads.First.Value.spawnAction;

		if (current is QuavaRix.PositionMoveRoute)
		{
			OnPositionMove(current as QuavaRix.PositionMoveRoute);
		}
		else if (current is QuavaRix.FurnitureSitRoute)
		{
			var po = current as QuavaRix.FurnitureSitRoute;
			var furnitureController = ManagerBase<FurnitureManager>.Instance.FindController(new InstanceID(IdentifierType.Furniture, po.FurnitureId));
			if (furnitureController != null && furnitureController.GetObject() != null)
			{
				furnitureController.EnsureModelLoaded();
				OnSit(furnitureController.GetObject().GetTraitPropActionPoint(), spawnAction);
			}
			else
			{
				DequeueAndPlayback();
			}
		}
		else if (current is QuavaRix.FieldDecoSitRoute)
		{
			var po = current as QuavaRix.FieldDecoSitRoute;
			var fieldDecoController = ManagerBase<FieldDecoManager>.Instance.FindController(po.FieldDecoId);
			if (fieldDecoController != null && fieldDecoController.GetObject() != null)
			{
				fieldDecoController.EnsureModelLoaded();
				OnSit(fieldDecoController.GetObject().GetTraitPropActionPoint(), spawnAction);
			}
			else
			{
				DequeueAndPlayback();
			}
		}
		else if (current is QuavaRix.UnsitRoute)
		{
			OnUnsit(current as QuavaRix.UnsitRoute);
		}
		else if (current is QuavaRix.FurnitureLieRoute)
		{
			var po = current as QuavaRix.FurnitureLieRoute;
			var furnitureController = ManagerBase<FurnitureManager>.Instance.FindController(new InstanceID(IdentifierType.Furniture, po.FurnitureId));
			if (furnitureController != null && furnitureController.GetObject() != null)
			{
				furnitureController.EnsureModelLoaded();
				OnLie(furnitureController.GetObject().GetTraitPropActionPoint(), spawnAction);
			}
			else
			{
				DequeueAndPlayback();
			}
		}
		else if (current is QuavaRix.FieldDecoLieRoute)
		{
			var po = current as QuavaRix.FieldDecoLieRoute;
			var fieldDecoController = ManagerBase<FieldDecoManager>.Instance.FindController(po.FieldDecoId);
			if (fieldDecoController != null && fieldDecoController.GetObject() != null)
			{
				fieldDecoController.EnsureModelLoaded();
				OnLie(fieldDecoController.GetObject().GetTraitPropActionPoint(), spawnAction);
			}
			else
			{
				DequeueAndPlayback();
			}
		}
		else if (current is QuavaRix.UnlieRoute)
		{
			OnUnlie(current as QuavaRix.UnlieRoute);
		}
		else if (current is QuavaRix.FurniturePlayRoute)
		{
			var po = current as QuavaRix.FurniturePlayRoute;
			var furnitureController = ManagerBase<FurnitureManager>.Instance.FindController(new InstanceID(IdentifierType.Furniture, po.FurnitureId));
			if (furnitureController != null && furnitureController.GetObject() != null)
			{
				furnitureController.EnsureModelLoaded();
				OnPlay(furnitureController.GetObject().GetTraitPropActionPoint(), spawnAction);
			}
			else
			{
				DequeueAndPlayback();
			}
		}
		else if (current is QuavaRix.FieldDecoPlayRoute)
		{
			var po = current as QuavaRix.FieldDecoPlayRoute;
			var fieldDecoController = ManagerBase<FieldDecoManager>.Instance.FindController(po.FieldDecoId);
			if (fieldDecoController != null && fieldDecoController.GetObject() != null)
			{
				fieldDecoController.EnsureModelLoaded();
				OnPlay(fieldDecoController.GetObject().GetTraitPropActionPoint(), spawnAction);
			}
			else
			{
				DequeueAndPlayback();
			}
		}
		else if (current is QuavaRix.UnplayRoute)
		{
			OnUnplay(current as QuavaRix.UnplayRoute);
		}
		else if (current is QuavaRix.PondFishingRoute)
		{
			OnPondFishing(current as QuavaRix.PondFishingRoute, spawnAction);
		}
		else if (current is QuavaRix.UpdateStateRoute)
		{
			OnUpdateUIState(current as QuavaRix.UpdateStateRoute);
		}
	}

	/// <summary>
	/// Removes the head while it is a lone move and the next payload also starts with a move, so
	/// the last move in the run survives. A grouped move, or a move followed by something else,
	/// stops the loop.
	/// </summary>
	private void SkipSuccessiveMove(LinkedListNode<SyncPayload> firstNode)
	{
		runningPotentialSingleMove = false;
		while (firstNode != null && firstNode.Value.HasSinglePayload() && firstNode.Value.first is QuavaRix.PositionMoveRoute)
		{
			runningPotentialSingleMove = true;
			var secondNode = firstNode.Next;
			if (secondNode != null && secondNode.Value.first is QuavaRix.PositionMoveRoute)
			{
				payloads.RemoveFirst();
				firstNode = secondNode;
			}
			else {
				break;
			}
		}
	}

	/// <summary>
	/// Advances the head payload. With first=A and queue=[B,C], finishing A makes B current with C
	/// left queued. After C finishes, the node is removed and Playback starts the next payload.
	/// </summary>
	private void DequeueAndPlayback(bool releaseCallstack = false)
	{
		current = null;
		runningPotentialSingleMove = false;
		if (payloads.Count > 0)
		{
			var firstNode = payloads.First;
			var queue = firstNode.Value.queue;
			if (queue != null && queue.Count > 0)
			{
				// A promoted route is never treated as a spawn action, even if its group started
				// as one.
				firstNode.Value.first = queue.Dequeue();
				firstNode.Value.spawnAction = false;
			}
			else
			{
				firstNode.Value.first = null;
			}

			if (firstNode.Value.first == null)
			{
				if (firstNode.Value.queue == null || firstNode.Value.queue.Count == 0)
				{
					payloads.RemoveFirst();
				}
			}

			// Deferring by one frame through TraitCoroutineQ stops the next route from starting
			// inside the callback that reported the previous route's end.
			if (releaseCallstack)
			{
				var character = GetComponent<TraitCoroutineQ>();
				character.EnqueueFrameDelay(1);
				character.Enqueue(new Action(Playback));
			}
			else {
				Playback();
			}
		}
	}

	/// <summary>
	/// Advances through every remaining route the same way DequeueAndPlayback does, without playing
	/// any of them. It returns only after the list is empty and `current` is null.
	/// </summary>
	public void Flush()
	{
		// rewind all
		if (current != null)
		{
			FlushAction(current);
			current = null;
		}

		while (payloads.Count > 0)
		{
			var firstNode = payloads.First;
			var queue = firstNode.Value.queue;
			if (queue != null && queue.Count > 0)
			{
				firstNode.Value.first = queue.Dequeue();
				firstNode.Value.spawnAction = false;
			}
			else
			{
				firstNode.Value.first = null;
			}

			if (firstNode.Value.first == null)
			{
				if (firstNode.Value.queue == null || firstNode.Value.queue.Count == 0)
				{
					payloads.RemoveFirst();
				}
			}

			if (payloads.Count == 0) return;
			// Moves are collapsed here as in Playback, so a skipped move is never handed to
			// FlushAction.
			SkipSuccessiveMove(payloads.First);
			FlushAction(payloads.First.Value.first);
		}
	}

	private void FlushAction(QuavaRix.RouteBase payload)
	{
	}

	// playback

	private void OnPositionMove(QuavaRix.PositionMoveRoute po)
	{
		// Starts the move or turn on the character, then advances at once without waiting for it
		// to finish.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			// The character's outdoor flag differs from the local scene's, so the route is
			// skipped. The sit, lie, play and fishing handlers open with the same check.
			DequeueAndPlayback();
			return;
		}

		var pos = new Vector2(po.TarPos.X, po.TarPos.Y);

		// turn if at the same place
		if (Vector2.SqrMagnitude(character.currentPosition - pos) < 0.0001f)
		{
			// A squared distance under 0.0001 means the target is within 0.01 units, so the
			// character only turns to the target angle.
			character.TurnTo(po.TarAngle);
		}
		else {
			// The logical 2D position is raycast onto the ground-height layers to get the world
			// point to walk to.
			var mapPos = MathFunctions.GetRayCastPhysicPosByLogicPos(character.isOutdoor, pos, LayerDef.maskForGroundHeight);
			// move to position
			character.MoveAndTurnToward(mapPos, po.TarAngle);
		}

		DequeueAndPlayback();
	}

	private void OnSit(TraitPropActionPoint traitActionPoint, bool spawnAction)
	{
		// The action point must be a sit point, and the character must be able to occupy it;
		// otherwise the route is skipped.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}

		if (!(traitActionPoint is TraitPropActionPointSit))
		{
			DequeueAndPlayback();
			return;
		}

		character.EnsurePartsLoaded();

		// A spawn action attaches the character to the prop directly instead of walking there and
		// playing the sit-start state.
		if (spawnAction)
		{
			CharacterHelper.SetPropAttached(character, traitActionPoint);
			DequeueAndPlayback();
		}
		else {
			var actionPoint = traitActionPoint.GetStartPoint(character.transform.position);
			// The start point nearest the character's position is occupied before the walk, so the
			// prop is reserved during the move.
			if (actionPoint != null && character.OccupyProp(traitActionPoint, actionPoint))
			{
				var continueAction = GetContinueAction();
				character.MoveToTransform(actionPoint, false, new Action(
					delegate ()
					{
						// The prop may have become inactive during the walk. In that case, and on
						// a failed move, the occupation is released and playback advances.
						if (traitActionPoint.IsActive())
						{
							// The continue callback is passed for both outcomes of the state and
							// to ChangeState, so playback resumes however the sit start ends.
							character.ChangeState(new CharacterStateSitStart(traitActionPoint, actionPoint, continueAction, continueAction), continueAction);
						}
						else {
							character.UnoccupyProp();
							DequeueAndPlayback();
						}
					}
				), new Action(
					delegate ()
					{
						character.UnoccupyProp();
						DequeueAndPlayback();
					}
				));
			}
			else {
				DequeueAndPlayback();
			}
		}
	}

	private void OnUnsit(QuavaRix.UnsitRoute po)
	{
		// Acts only while the character is sitting idle on a sit point; the exit point is chosen
		// from the route's direction. In any other state the route is skipped.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}

		E_CHARACTER_STATE currentState = character.GetCurrentCharacterState();
		if (currentState == E_CHARACTER_STATE.SIT_IDLE)
		{
			if (character.occupyingProp is TraitPropActionPointSit)
			{
				character.EnsurePartsLoaded();
				var continueAction = GetContinueAction();
				character.ChangeState(new CharacterStateSitEnd(character.occupyingProp, character.occupyingProp.GetEndPoint(character, po.Direction), continueAction), continueAction);
				return;
			}
		}
		DequeueAndPlayback();
	}

	private void OnLie(TraitPropActionPoint traitActionPoint, bool spawnAction)
	{
		// Mirrors OnSit with lie action points and the lie-start state.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}

		if (!(traitActionPoint is TraitPropActionPointLie))
		{
			DequeueAndPlayback();
			return;
		}

		character.EnsurePartsLoaded();

		if (spawnAction)
		{
			CharacterHelper.SetPropAttached(character, traitActionPoint);
			DequeueAndPlayback();
		}
		else {
			var actionPoint = traitActionPoint.GetStartPoint(character.transform.position);
			if (actionPoint != null && character.OccupyProp(traitActionPoint, actionPoint))
			{
				var continueAction = GetContinueAction();
				character.MoveToTransform(actionPoint, false, new Action(
					delegate ()
					{
						if (traitActionPoint.IsActive())
						{
							character.ChangeState(new CharacterStateLieStart(traitActionPoint, actionPoint, continueAction, continueAction), continueAction);
						}
						else {
							character.UnoccupyProp();
							DequeueAndPlayback();
						}
					}
				), new Action(
					delegate ()
					{
						character.UnoccupyProp();
						DequeueAndPlayback();
					}
				));
			}
			else {
				DequeueAndPlayback();
			}
		}
	}

	private void OnUnlie(QuavaRix.UnlieRoute po)
	{
		// Mirrors OnUnsit: acts only in LIE_IDLE on a lie point.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}

		E_CHARACTER_STATE currentState = character.GetCurrentCharacterState();
		if (currentState == E_CHARACTER_STATE.LIE_IDLE)
		{
			if (character.occupyingProp is TraitPropActionPointLie)
			{
				character.EnsurePartsLoaded();
				var continueAction = GetContinueAction();
				character.ChangeState(new CharacterStateLieEnd(character.occupyingProp, character.occupyingProp.GetEndPoint(character, po.Direction), continueAction), continueAction);
				return;
			}
		}
		DequeueAndPlayback();
	}

	private void OnPlay(TraitPropActionPoint traitActionPoint, bool spawnAction)
	{
		// Tries a single-actor play effect first and a multi-actor one second. If neither can be
		// occupied, the final call skips the route.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}

		if (!(traitActionPoint is TraitPropActionPointPlay))
		{
			DequeueAndPlayback();
			return;
		}

		character.EnsurePartsLoaded();

		if (spawnAction)
		{
			CharacterHelper.SetPropAttached(character, traitActionPoint);
			DequeueAndPlayback();
		}
		else {
			var actionPoint = traitActionPoint.GetStartPoint(character.transform.position);
			if (actionPoint != null)
			{
				// The single-actor path needs a TraitPropFXActorPlay on the point and a successful
				// OccupyProp.
				var actorPlay = traitActionPoint.GetComponent<TraitPropFXActorPlay>();
				if (actorPlay != null && character.OccupyProp(traitActionPoint, actionPoint))
				{
					var continueAction = GetContinueAction();
					character.MoveToTransform(actionPoint, false, new Action(
						delegate ()
						{
							if (traitActionPoint.IsActive())
							{
								character.ChangeState(new CharacterStatePlayStart(actorPlay, actionPoint, continueAction, continueAction), continueAction);
							}
							else {
								character.UnoccupyProp();
								DequeueAndPlayback();
							}
						}
					), new Action(
						delegate ()
						{
							character.UnoccupyProp();
							DequeueAndPlayback();
						}
					));
					return;
				}

				var actorNPlay = traitActionPoint.GetComponent<TraitPropFXNActorPlay>();
				if (actorNPlay != null)
				{
					// ClearNoActorPlay runs before CanJoin, so the join check sees the effect
					// after that reset.
					actorNPlay.ClearNoActorPlay();
					if (actorNPlay.CanJoin() && character.OccupyProp(traitActionPoint, actionPoint))
					{
						var continueAction = GetContinueAction();
						character.MoveToTransform(actionPoint, false, new Action(
							delegate ()
							{
								if (traitActionPoint.IsActive())
								{
									character.ChangeState(new CharacterStateNPlayReady(actorNPlay, continueAction, continueAction), continueAction);
								}
								else {
									character.UnoccupyProp();
									DequeueAndPlayback();
								}
							}
						), new Action(
							delegate ()
							{
								character.UnoccupyProp();
								DequeueAndPlayback();
							}
						));
						return;
					}
				}
			}

			DequeueAndPlayback();
		}
	}

	private void OnUnplay(QuavaRix.UnplayRoute po)
	{
		// PLAY_IDLE ends through the play-end state at the front exit point. NPLAY_IDLE hands the
		// continue callback to the multi-actor effect's Stop. Any other state skips the route.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}

		character.EnsurePartsLoaded();
		E_CHARACTER_STATE currentState = character.GetCurrentCharacterState();
		if (currentState == E_CHARACTER_STATE.PLAY_IDLE)
		{
			if (character.occupyingProp is TraitPropActionPointPlay)
			{
				var continueAction = GetContinueAction();
				character.ChangeState(new CharacterStatePlayEnd(character.occupyingProp.GetComponent<TraitPropFXActorPlay>(), character.occupyingProp.GetEndPoint(character, QuavaRix.PropActionPointDirection.Front), continueAction), continueAction);
				return;
			}
		}
		else if (currentState == E_CHARACTER_STATE.NPLAY_IDLE)
		{
			if (character.occupyingProp is TraitPropActionPointPlay)
			{
				var continueAction = GetContinueAction();
				var actorNPlay = character.occupyingProp.GetComponent<TraitPropFXNActorPlay>();
				actorNPlay.Stop(character, continueAction);
				return;
			}
		}

		DequeueAndPlayback();
	}

	private void OnPondFishing(QuavaRix.PondFishingRoute po, bool spawnAction)
	{
		// The route names its state as a string that is compared with E_CHARACTER_STATE names.
		// Cast, cancel and catch wait for their state to finish; release and pull advance at once.
		var character = GetComponent<CharacterBase>();

		// check if both at the same outdoor
		if (character.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DequeueAndPlayback();
			return;
		}


		if (E_CHARACTER_STATE.POND_FISHING_CAST.ToString().Equals(po.CharacterState))
		{
			// Both points are projected as outdoor positions onto water or ground, and the facing
			// angle runs from the character toward the cork.
			var curPos = MathFunctions.GetRayCastPhysicPosByLogicPos(true, po.CurPos.ToUnityVector2(), LayerDef.maskForWater | LayerDef.maskForGroundHeight);
			var corkPos = MathFunctions.GetRayCastPhysicPosByLogicPos(true, po.CorkPos.ToUnityVector2(), LayerDef.maskForWater | LayerDef.maskForGroundHeight);
			float angle = MathFunctions.GetAngle(corkPos - curPos);
			// A spawn action goes straight into the hold state at the cork without walking.
			if (spawnAction)
			{
				var continueAction = GetContinueAction();
				character.ChangeState(new CharacterStatePondFishingHoldSync(corkPos, continueAction), continueAction);
			}
			else {
				var continueAction = GetContinueAction();
				var action = new Action(
					delegate ()
					{
						character.ChangeState(new CharacterStatePondFishingCastSync(corkPos, continueAction), continueAction);
					});
				// The same callback is used for success and failure, so the cast state starts even
				// if the walk fails.
				character.MoveAndTurnToward(curPos, angle, false, action, action);
			}
		}
		else if (E_CHARACTER_STATE.POND_FISHING_RELEASE.ToString().Equals(po.CharacterState))
		{
			switch (character.GetCurrentCharacterState())
			{
				case E_CHARACTER_STATE.POND_FISHING_HOLD:
				case E_CHARACTER_STATE.POND_FISHING_PULL:
					// Release is applied only from hold or pull, and pull only from hold or
					// release; otherwise the route changes nothing.
					character.ChangeState(new CharacterStatePondFishingRelease());
					break;
			}
			DequeueAndPlayback();
		}
		else if (E_CHARACTER_STATE.POND_FISHING_PULL.ToString().Equals(po.CharacterState))
		{
			switch (character.GetCurrentCharacterState())
			{
				case E_CHARACTER_STATE.POND_FISHING_HOLD:
				case E_CHARACTER_STATE.POND_FISHING_RELEASE:
					character.ChangeState(new CharacterStatePondFishingPull());
					break;
			}
			DequeueAndPlayback();
		}
		else if (E_CHARACTER_STATE.POND_FISHING_CANCEL.ToString().Equals(po.CharacterState))
		{
			switch (character.GetCurrentCharacterState())
			{
				case E_CHARACTER_STATE.POND_FISHING_CAST:
				case E_CHARACTER_STATE.POND_FISHING_HOLD:
				case E_CHARACTER_STATE.POND_FISHING_RELEASE:
				case E_CHARACTER_STATE.POND_FISHING_PULL:
					{
						var continueAction = GetContinueAction();
						// Cancel and catch act only from a cast, hold, release or pull state; in
						// any other state they are skipped.
						character.ChangeState(new CharacterStatePondFishingCancel(continueAction), continueAction);
						break;
					}
				default:
					DequeueAndPlayback();
					break;
			}
		}
		else if (E_CHARACTER_STATE.POND_FISHING_CATCH.ToString().Equals(po.CharacterState))
		{
			switch (character.GetCurrentCharacterState())
			{
				case E_CHARACTER_STATE.POND_FISHING_CAST:
				case E_CHARACTER_STATE.POND_FISHING_HOLD:
				case E_CHARACTER_STATE.POND_FISHING_RELEASE:
				case E_CHARACTER_STATE.POND_FISHING_PULL:
					{
						var continueAction = GetContinueAction();
						// The catch state gets two callbacks: one returns the character to idle,
						// and a separate continue callback advances playback.
						character.ChangeState(new CharacterStatePondFishingCatch(po.FishRef, po.FishSize, new Action(
							delegate ()
							{
								character.ChangeState(new CharacterStateIdle());
							}
						), GetContinueAction()), continueAction);
						break;
					}
				default:
					DequeueAndPlayback();
					break;
			}
		}
	}
	/// <summary>
	/// Shows the widget on this character and sets its GUI flag when the route's UIState equals the
	/// GUIView name. It then advances without checking outdoor state.
	/// </summary>
	private void OnUpdateUIState(QuavaRix.UpdateStateRoute po)
	{
		var proxy = GetComponent<CharacterWidgetHolder>();
		var wid = proxy.Show("Friend Locator Widget") as FriendLocatorWidget;
		wid.isGuiState = (po.UIState == UIState.GUIView.ToString());
		DequeueAndPlayback();
	}
}
