/*
 * Keeps one AgentData record per registered NPC and drives each record's stack of behaviour
 * states, which are built from string IDs through a factory table. Other code queues tasks on an
 * agent, such as starting or stopping sequences, changing state or despawning. Update drains those
 * queues first, then hands pending world events to states whose wait mask matches, then calls each
 * state's OnUpdate and starts pending sequence coroutines on a shared JobRunner. Every push, pop
 * or change calls OnLeave on the old top state, which also stops its sequences, before OnEnter on
 * the new one. Awake must run before agents are added, since it creates the runner and the factory
 * table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using BehaviorTree;
using QuavaRix.Blueprint;
using Talkative;

using Func=Core.Func<AgentData, INTAgentState>;

//==============================
// Changing the game world, NPC
//==============================
public class AgentManager : ManagerBase<AgentManager>, IUpdatable {

	/// <summary>
	/// Public so other code can set it; within this class it is only reset to null, by UnloadTown.
	/// </summary>
	public	AgentData								currentAgentInExecution;	// The agent in handling conditional evaluating event, NOT THE AGENT CURRENTLY EXECUTING !!!
	/// <summary>
	/// Set by ExecuteCatch to the event being delivered and reset after Update's dispatch loop, so
	/// it is non-null only while OnCatch handlers run.
	/// </summary>
	public	EventBase								currentEventData;
	/// <summary>
	/// Searched linearly by agentID. Duplicates are not rejected, so adding the same NPC twice
	/// gives two entries and lookups return the first.
	/// </summary>
	private List<AgentData>							agents = new List<AgentData>();
	/// <summary>
	/// Maps a state ID to a constructor that builds a fresh state for an agent; filled once by
	/// PrepareAgentStateFactory.
	/// </summary>
	private	Dictionary<string, Func>				stateFactories;
	/// <summary>
	/// Hosts every agent coroutine, so StopAllCoroutines on it halts all running sequences at once.
	/// </summary>
	private	JobRunner							runner;
	/// <summary>
	/// Scratch list reused each frame to collect obsolete contexts, so they are not removed from
	/// currentSeqContexts while it is being walked by index.
	/// </summary>
	private	List<AgentStateContext>					deleteQ = new List<AgentStateContext>();

	// This class connects blueprints & NPC on the world. You can attach 'npc blueprint' to the 'game object' using this class.
	//
	// The basic concept is that, each NPC has his own 'State Machine'. 
	// Each state has just one 'command path'.
	// Command path is defined as NPC's command in a flow from beginning to the end.
	
	public AgentManager() {}

	/// <summary>
	/// The runner object is created only when missing, so a repeated Awake does not make a second
	/// one.
	/// </summary>
	public override void Awake() {
		if(runner == null) {
			GameObject go = new GameObject("Agent");
			GameManager.Scene.AttachRunner(go);
			runner = GOHelper.GetComponent<JobRunner>(go);
		}
		PrepareAgentStateFactory();
	}

	public override void Start() {}
	
	private void PrepareAgentStateFactory() {
		// Dictionary.Add throws on a duplicate key, so this guard keeps a second call from
		// failing; two state classes sharing one StateID would also throw here.
		if(stateFactories != null) return;
		stateFactories = new Dictionary<string, Func>();
		stateFactories.Add(NTAgentStateInactive.StateID,							(agentData) => new NTAgentStateInactive(agentData));
		stateFactories.Add(NTAgentStateIndoorShopkeeper_Default.StateID,			(agentData) => new NTAgentStateIndoorShopkeeper_Default(agentData));
		stateFactories.Add(NTAgentStateHairDesigner_Default.StateID,				(agentData) => new NTAgentStateHairDesigner_Default(agentData));
		stateFactories.Add(NTAgentStateAquariumVisitor_Default.StateID,				(agentData) => new NTAgentStateAquariumVisitor_Default(agentData));
		stateFactories.Add(NTAgentStateAquariumVisitor_Inactive.StateID,			(agentData) => new NTAgentStateAquariumVisitor_Inactive(agentData));
		stateFactories.Add(NTAgentStateOutdoorFixed_Default.StateID,				(agentData) => new NTAgentStateOutdoorFixed_Default(agentData));
		stateFactories.Add(NTAgentStateOutdoorFixed_NonExists.StateID,				(agentData) => new NTAgentStateOutdoorFixed_NonExists(agentData));
		stateFactories.Add(NTAgentStateOutdoorFixed_RunAndDisappear.StateID, 		(agentData) => new NTAgentStateOutdoorFixed_RunAndDisappear(agentData));
		stateFactories.Add(NTAgentStateOutdoorFixed_EventQuest.StateID, 			(agentData) => new NTAgentStateOutdoorFixed_EventQuest(agentData));
		stateFactories.Add(NTAgentStateOutdoorFollow_Default.StateID,				(agentData) => new NTAgentStateOutdoorFollow_Default(agentData));
		stateFactories.Add(NTAgentStateOutdoorDweller_Active.StateID,				(agentData) => new NTAgentStateOutdoorDweller_Active(agentData));
		stateFactories.Add(NTAgentStateOutdoorDweller_StartActive.StateID,			(agentData) => new NTAgentStateOutdoorDweller_StartActive(agentData));
		stateFactories.Add(NTAgentStateIndoorDweller_Active.StateID,				(agentData) => new NTAgentStateIndoorDweller_Active(agentData));
		stateFactories.Add(NTAgentStateEventShop_Default.StateID,					(agentData) => new NTAgentStateEventShop_Default(agentData));
	}
	
	/// <summary>
	/// Only the per-town data is dropped; the runner and the factory table survive for the next
	/// town.
	/// </summary>
	public override void UnloadTown() {
		runner.StopAllCoroutines();
		agents.Clear();
		currentAgentInExecution = null;
		currentEventData = null;
	}
	
	/// <summary>
	/// Returns the first agent with a matching ID, or null.
	/// </summary>
	public AgentData GetData(InstanceID instanceID) {
		return agents.Find(agentData => agentData.agentID.Equals(instanceID));
	}
	public void AddAgent(Npc npcRef) {
		// An NPC with no default state is never registered as an agent.
		if(string.IsNullOrEmpty(npcRef.DefaultAgentState)) return;
		AgentData agentData = new AgentData();
		agentData.agentID = new InstanceID(IdentifierType.Npc, npcRef.ID);
		SetStaticVariables(agentData.blackboard, agentData, npcRef);
		agents.Add(agentData);
		// Existence is decided now, while the initial push is deferred through JobHelper, so
		// isTargetExists is already set when the default state's OnEnter runs.
		CheckExistence(npcRef, agentData);
		JobHelper.Push(() => {
			PushState(agentData, npcRef.DefaultAgentState);	// <- CheckExistence()와 순서가 바뀌면 안됨
		});
	}

	/// <summary>
	/// Registers the named variables that blackboard expressions can read. It must run before
	/// CheckExistence, whose conditions use the "Agent" variable.
	/// </summary>
	private void SetStaticVariables(Blackboard blackboard, AgentData agentData, Npc npcRef) {
		blackboard.SetStaticVar("NpcRef",			new NpcRefVariable(npcRef));
		blackboard.SetStaticVar("BuildingRef",		new BuildingRefVariable());
		blackboard.SetStaticVar("GameConfig",		new GameConfigVariable());
		blackboard.SetStaticVar("String",			new StringDictionaryVariable());
		blackboard.SetStaticVar("Logic",			new LogicVariable());
		blackboard.SetStaticVar("Math",				new MathVariable());
		blackboard.SetStaticVar("DateTime",			new DateTimeVariable());
		blackboard.SetStaticVar("World",			new WorldSceneVariable());
		blackboard.SetStaticVar("Town",				new TownVariable());
		// Player and MyAvatar are captured when the agent is added, so the local avatar must
		// already exist at that point.
		blackboard.SetStaticVar("Player",			new CharacterVariable(AvatarManager.Instance.GetMyAvatar().Identity, AvatarManager.Instance.GetMyAvatar().Character));
		blackboard.SetStaticVar("MyAvatar",			new AvatarDataVariable(DataManager.Instance.GetMyAvatar()));
		blackboard.SetStaticVar("Agent", 			new AgentVariable(agentData));
	}

	// This should be executed only by 'spawn location owner (like QUEST)'
	private void Despawn(AgentData agentData) {

		// An agent that neither exists nor is active has nothing to despawn, and nothing changes.
		if(!agentData.isTargetExists && !agentData.isTargetActive) return;
		
		agentData.currentExec.spawnLoc = null;
		agentData.isTargetExists = false;
		
		// Drops the player's teleport link if it points at this agent's object.
		GameObject go = AvatarManager.Instance.GetPlayerCharacter().teleportLink;
		if(go != null && go.GetComponent<Identity>().instanceID == agentData.agentID) AvatarManager.Instance.GetPlayerCharacter().teleportLink = null;
		NPCManager.Instance.UpdateSpawnLoc(agentData); // 상태변화 하기 전에, 관련 spawn데이터 업데이트
		
		// The bottom state is never popped here, so an agent despawned in its default state stays
		// in that state.
		if(agentData.execStack.Count > 1) {
			PopStateNow(agentData);
		}
	}

	public void CheckExistence(Npc npcRef, AgentData agentData) {
		// No condition means the NPC always exists.
		if(string.IsNullOrEmpty(npcRef.ExistenceCond)) {
			agentData.isTargetExists = true;
			return;
		}
		
		BoolValue resultExistence = agentData.blackboard.GetBoolFromExpr(npcRef.ExistenceCond);	// EXAMPLE - Agent:CheckExistence(Occupy,8), Agent:CheckExistence(Active,8)
		// If the expression cannot be evaluated, isTargetExists keeps its previous value and the
		// error is only logged.
		if(resultExistence != null) agentData.isTargetExists = resultExistence.Value;
		else ACon.LogError("Check out ExistenceCond: " + npcRef.ExistenceCond + " NpcRefID=" + npcRef.ID);
	}
	
	/// <summary>
	/// An unknown ID is ignored silently. The event is sent after the fields are set, so listeners
	/// see the new character.
	/// </summary>
	public void SetAgentActive(InstanceID agentID, CharacterBase character) {
		AgentData agentData = agents.Find(obj => obj.agentID.Equals(agentID));
		if(agentData != null) {
			agentData.isTargetActive = true;
			agentData.character = character;
			WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.AGENT_ACTIVATED, agentData);
		}
	}
	
	public void SetAgentDeactive(InstanceID agentID) {
		AgentData agentData = agents.Find(obj => obj.agentID.Equals(agentID));
		if(agentData != null) {
			agentData.isTargetActive = false;
			agentData.character = null;
			WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.AGENT_DEACTIVATED, agentData);
		}
	}
	
	/// <summary>
	/// Each call builds a new state instance; an unknown ID is logged and gives null.
	/// </summary>
	public AgentState FindState(AgentData agentData, string id) {
		Func handler;
		if(stateFactories.TryGetValue(id, out handler)) {
			return new AgentState() {nt = handler(agentData)};
		} else {
			ACon.LogError("Cannot find state ID=" + id + " in " + agentData.agentID.ToString() + "'s resources");
			return null;
		}
	}

	// QuavaRix & Web uses NpcData.ID, AgentManager uses Agent.GameObject.ID, NpcManager uses NpcData.ID, 
	public AgentData GetAgent(InstanceID agentID) {
		for(int i=0; i < agents.Count; i++) {
			AgentData agentData = agents[i];
			if(agentData.agentID.Equals(agentID)) {
				return agentData;
			}
		}

		return null;
	}

	public override void UnloadGame() {
		runner.StopAllCoroutines();
	}

	/// <summary>
	/// Routines started here run on the shared runner, so UnloadTown and UnloadGame stop them too.
	/// </summary>
	public Coroutine YieldRoutine(IEnumerator routine) {
		return runner.StartCoroutine(routine);
	}
	
	public void StopRoutine(Coroutine routine) {
		runner.StopCoroutine(routine);
	}
	
	/// <summary>
	/// Steps the sequence's enumerator by hand and yields each value it produces, so Unity waits on
	/// those values; the sequence is cleared once the enumerator is exhausted.
	/// </summary>
	IEnumerator RunSequence(AgentStateContext context) {
		context.nt.SetRunning();
		while(context.nt.current.MoveNext()) yield return context.nt.current.Current;
		context.nt.Clear();
	}

	public void PushState(InstanceID agentID, string id) {
		PushState(GetAgent(agentID), id);
	}

	private void PushState(AgentData agentData, string id) {
		// A suspended pop is finished first, so it is not later applied to the state being pushed.
		if(agentData.statePopSuspended) PopStateNow(agentData);
		if(agentData.currentExec != null && agentData.currentExec.currentState != null) ExecuteLeave(agentData);
		AgentState state = FindState(agentData, id);
		agentData.PushState(state);
		if(agentData.currentExec.currentState != null) ExecuteEnter(agentData);
	}
	
	/// <summary>
	/// Never pops the last state. Example: with a stack of 3 and a suspended pop, the suspended pop
	/// runs (3 to 2) and then this pop runs (2 to 1). With a stack of 2, only the suspended pop
	/// runs, and the second check stops there.
	/// </summary>
	public void PopState(InstanceID agentID) {
		AgentData agentData = GetAgent(agentID);
		if(agentData.execStack.Count <= 1) {
			return;
		}
		if(agentData.statePopSuspended) PopStateNow(agentData);
		if(agentData.execStack.Count <= 1) {
			return;
		}

		// PopStateNow clears statePopSuspended, so this test passes after the branch above unless
		// the flag was set again in the meantime.
		if(!agentData.statePopSuspended) PopStateNow(agentData);
	}
	
	/// <summary>
	/// Clears both suspension flags before leaving, so Update does not replay this pop later; the
	/// caller must ensure the stack has more than one state.
	/// </summary>
	private void PopStateNow(AgentData agentData) {
		agentData.statePopSuspended = false;
		agentData.statePopResumed = false;
		if(agentData.currentExec != null && agentData.currentExec.currentState != null) ExecuteLeave(agentData);
		agentData.PopState();
		if(agentData.currentExec.currentState != null) ExecuteEnter(agentData);
	}
	
	/// <summary>
	/// Compares Levels to pick the transition. Example: current Level 1 and next Level 2 pushes the
	/// new state over the old one; next Level 0 pops once and then replaces whatever state is now
	/// on top; equal Levels replace the top state. FindState is called here only to read Level, and
	/// the state actually entered is built again.
	/// </summary>
	public void ChangeState(InstanceID agentID, string id) {

		AgentData agentData = GetAgent(agentID);
		if(agentData.currentExec == null || agentData.currentExec.currentState == null) {
			ACon.LogWarning("Current agent state is null (@ChangeState): NextID=" + id);
			return;
		}
		
		int level = agentData.currentExec.currentState.Level;
		AgentState nextState = FindState(agentData, id);
		if(nextState == null) {
			DCon.LogError("Not found: StateID=" + id);
			return;
		}
		
		if(level < nextState.Level) {
			PushState(agentData, id);
		} else if(level > nextState.Level) {
			PopState(agentID);
			ChangeState(agentData, id);
		} else {
			ChangeState(agentData, id);
		}
	}
	
	/// <summary>
	/// Replaces the top state in place, without pushing or popping.
	/// </summary>
	private void ChangeState(AgentData agentData, string id) {
		if(agentData.currentExec != null && agentData.currentExec.currentState != null) 
			ExecuteLeave(agentData);
		
		AgentState state = FindState(agentData, id);
		agentData.SetCurrentState(state);
		if(agentData.currentExec.currentState != null) ExecuteEnter(agentData);
	}
	
	/// <summary>
	/// Returns null when the agent has no current state.
	/// </summary>
	public string GetCurrentState(InstanceID agentID) {
		AgentData agentData = GetAgent(agentID);
		if(agentData.currentExec != null && agentData.currentExec.currentState != null) return agentData.currentExec.currentState.ID;
		return null;
	}
	
	// !!!CAUTION!!! 
	// If you add WorldState member variable in AgentState here, and update there, then it causes FLOOD EVENT !!! 
	// Because runtime instance's value changes which is related to default(state) var in NPC file.
	
	// WorldScene Event(NTWorldScene.Update) containes AgentData, but that AgentData doesn't containes 'AgentState' ...
	private void ExecuteCatch(AgentData agentData, Reactive.EventBits eventBit, EventBase eventData) {
		// Exposed for the duration of OnCatch so handlers can read the event through the manager.
		currentEventData = eventData;
		AgentState state = agentData.currentExec.currentState;
		if(state.nt != null) state.nt.OnCatch(eventData);
	}
	
	private void ExecuteEnter(AgentData agentData) {
		AgentState state = agentData.currentExec.currentState;
		if(state.nt != null) state.nt.OnEnter();
	}
	
	/// <summary>
	/// Sequences are stopped before OnLeave, so no coroutine of the old state keeps running into
	/// the new one.
	/// </summary>
	private void ExecuteLeave(AgentData agentData) {
		AgentState state = agentData.currentExec.currentState;
		if(state.nt != null) {
			StopAllSequences(agentData.currentExec);
			state.nt.OnLeave();
		}
	}
	
	private void ExecuteUpdate(AgentData agentData) {
		AgentExecutionData state = agentData.currentExec;
		// Inactive targets get no OnUpdate; lastUpdateTime and frameCount only advance when
		// OnUpdate is actually called.
		if(state.currentState.nt != null && agentData.isTargetActive) {
			state.lastUpdateTime = Time.time;
			state.frameCount++;
			state.currentState.nt.OnUpdate();
		}
	}
	
	/// <summary>
	/// Stops each context's coroutine and clears it, then empties the list.
	/// </summary>
	private void StopAllSequences(AgentExecutionData state) {
		if(state.currentSeqContexts == null) return;
		for(int i=0; i < state.currentSeqContexts.Count; i++) {
			AgentStateContext context = state.currentSeqContexts[i];
			if(context.nt != null) {
				if(context.nt.ctrl != null) runner.StopCoroutine(context.nt.ctrl);
				context.nt.Clear();
			}
		}
		state.currentSeqContexts.Clear();
	}
	
	/// <summary>
	/// The list keeps one movement action, followed by trailing LookAt and ChangeState actions.
	/// Example: [MoveTo, LookAt] plus a new LookAt gives [MoveTo, LookAt'], then ChangeState gives
	/// [MoveTo, LookAt', ChangeState], then LookAt appends, since the top is no longer a LookAt. A
	/// movement action wipes the whole list. Other action types are ignored.
	/// </summary>
	public void StoreCharacterAction(AgentData agentData, AgentCharacterActionBase action) {
		switch(action.actionType) {
		case AgentCharacterActions.Stand:
		case AgentCharacterActions.MoveTo:
		case AgentCharacterActions.MoveAlong:
		case AgentCharacterActions.Follow:
			agentData.characterContext.Clear();
			agentData.characterContext.Add(action);
			break;
		case AgentCharacterActions.LookAt:
			while(agentData.characterContext.Count > 0 && agentData.characterContext[agentData.characterContext.Count-1].actionType == AgentCharacterActions.LookAt) agentData.characterContext.RemoveAt(agentData.characterContext.Count-1);	// remove top
			agentData.characterContext.Add(action);
			break;
		case AgentCharacterActions.ChangeState:
			while(agentData.characterContext.Count > 0 && agentData.characterContext[agentData.characterContext.Count-1].actionType == AgentCharacterActions.ChangeState) agentData.characterContext.RemoveAt(agentData.characterContext.Count-1);		// remove top
			agentData.characterContext.Add(action);
			break;
		}
	}
	
	/// <summary>
	/// The action list is copied, so later StoreCharacterAction calls do not change the snapshot;
	/// character must be non-null.
	/// </summary>
	public void SaveCharacterContext(AgentData agentData) {
		agentData.sequenceContexts.Push(new AgentSequenceContext() {
				currentPos			= agentData.character.currentPosition,
				targetPos 			= agentData.character.targetPosition,
				waypointTimer		= agentData.character.waypointTimer,
				characterContext 	= new List<AgentCharacterActionBase>(agentData.characterContext)
		});
	}
	
	/// <summary>
	/// An empty stack does nothing. Otherwise the latest snapshot is replayed action by action
	/// through NPCManager, in stored order.
	/// </summary>
	public void RestoreCharacterContext(AgentData agentData) {
		if(agentData.sequenceContexts.Count == 0) return;
		AgentSequenceContext context = agentData.sequenceContexts.Pop();
		for(int i=0; i < context.characterContext.Count; i++) {
			AgentCharacterActionBase actionBase = context.characterContext[i];
			if(actionBase.actionType == AgentCharacterActions.Stand) {
				AgentCharacterStandAction actionStand = actionBase as AgentCharacterStandAction;
				NPCManager.Instance.SetAgentStand(agentData, actionStand.lookAtPlayer, actionStand.stepAwayFromPlayer, actionStand.range);
			} else if(actionBase.actionType == AgentCharacterActions.MoveTo) {
				AgentCharacterMoveToAction actionMoveTo = actionBase as AgentCharacterMoveToAction;
				NPCManager.Instance.SetAgentMoveTo(agentData, actionMoveTo.run, actionMoveTo.lookAtPlayer, actionMoveTo.targetPos, 0.0f);
			} else if(actionBase.actionType == AgentCharacterActions.MoveAlong) {
				AgentCharacterMoveAlongAction actionMoveAlong = actionBase as AgentCharacterMoveAlongAction;
				NPCManager.Instance.SetAgentMoveAlong(agentData, actionMoveAlong.playMode, actionMoveAlong.connectStartPos, actionMoveAlong.targetPos);
			} else if(actionBase.actionType == AgentCharacterActions.Follow) {
				AgentCharacterFollowAction actionFollow = actionBase as AgentCharacterFollowAction;
				NPCManager.Instance.SetAgentFollow(agentData, actionFollow.run, actionFollow.targetPos);
			} else if(actionBase.actionType == AgentCharacterActions.LookAt) {
				AgentCharacterLookAtAction actionLookAt = actionBase as AgentCharacterLookAtAction;
				NPCManager.Instance.SetAgentLookAt(agentData, actionLookAt.targetPos, actionLookAt.step);
			} else if(actionBase.actionType == AgentCharacterActions.ChangeState) {
				AgentCharacterChangeStateAction actionChangeState = actionBase as AgentCharacterChangeStateAction;
				NPCManager.Instance.SetAgentChangeState(agentData, actionChangeState.state);
			}
		}
		// The timer is set after the replay, so it ends up with the saved value.
		agentData.character.waypointTimer = context.waypointTimer;
	}

	public void Update() {
		// In these UI states the method returns before anything else, so queued tasks and pending
		// events wait for a later frame.
		switch(UIManager.Instance.GetCurrentState()) { // UIState.Transition in MarketB, UIState.Idle in Hairshop
		case UIState.Idle:
		case UIState.Transition:
		case UIState.Dialog:
			// prevent agents from doing anything until the UI is ready
			return;
		}

		for(int i=0; i < agents.Count; i++) {
			AgentData agentData = agents[i];
			bool stateChanged = false;
			// Records whether any task was present before draining, so the processed event fires
			// once per agent, and only when work was done.
			bool agentDataChanged = agentData.pendingTaskQ.Count > 0;

			while(agentData.pendingTaskQ.Count > 0) {
				AgentStateTaskBase task = agentData.pendingTaskQ.Dequeue();
				switch(task.taskType) {
				case AgentStateTasks.StartSequence:
					// After a ChangeState or Despawn earlier in the same drain, later sequence
					// tasks are dequeued and dropped. Example: a queue of [ChangeState A,
					// StartSequence s] enters A, and s never starts.
					if(stateChanged) break;
					AgentStateTaskStartSequence tss = task as AgentStateTaskStartSequence;
					agentData.currentExec.currentSeqContexts.Add(tss.context);
					break;
				case AgentStateTasks.StopSequence:
					if(stateChanged) break;
					AgentStateTaskStopSequence tts = task as AgentStateTaskStopSequence;
					if(tts.context.nt != null) {
						if(tts.context.nt.ctrl != null) runner.StopCoroutine(tts.context.nt.ctrl);
						tts.context.nt.Clear();
					}
					agentData.currentExec.currentSeqContexts.Remove(tts.context);
					break;
				case AgentStateTasks.StopAllSequences:
					if(stateChanged) break;
					StopAllSequences(agentData.currentExec);
					break;
				case AgentStateTasks.ChangeState:
					AgentStateTaskChangeState tcs = task as AgentStateTaskChangeState;
					string id = tcs.id;
					ChangeState(agentData, id);		// ChangeState() will deQ statePop if any(imperfect: it will mess up agentData.currentExec).
					stateChanged = true;
					break;
				case AgentStateTasks.Despawn:
					Despawn(agentData);
					stateChanged = true;
					break;
				}
			}
			if(agentDataChanged) {
				WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.AGENT_PENDING_TASK_PROCESSED, agentData);
			}

			// Contexts that report themselves obsolete are removed here; their coroutines are not
			// stopped by this step.
			if(agentData.currentExec == null || agentData.currentExec.currentSeqContexts.Count == 0) continue;
			deleteQ.Clear();
			for(int j=0; j < agentData.currentExec.currentSeqContexts.Count; j++) { // check obsolete context
				AgentStateContext context = agentData.currentExec.currentSeqContexts[j];
				if(context.IsObsolete()) deleteQ.Add(context);
			}
			for(int k=0; k < deleteQ.Count; k++) {
				AgentStateContext context = deleteQ[k];
				agentData.currentExec.currentSeqContexts.Remove(context);
			}
		}

		AgentEventStorage	events = TriggerManager.Instance.AgentEvents;

		if(events.GetCount() > 0) {
		
			for(int i=0; i < agents.Count; i++) {
				AgentData agentData = agents[i];
				if(agentData.currentExec == null || agentData.currentExec.currentState == null) continue;
				// Only events the current state waits for are kept. Example: pending bits 0110
				// with a mask of 0011 give 0010.
				Reactive.EventBits eventBit = events.currentEventBits & agentData.currentExec.currentState.WaitEventMask;	// CALCULATE EVENT BIT TO PROCESS
				if(eventBit == 0) continue;

				// Each enum value whose bits all lie in eventBit is handled in enum order, and
				// every stored event of that kind is delivered to this agent.
				foreach(Reactive.EventBits val in Enum.GetValues(typeof(Reactive.EventBits))) {
					if((val & eventBit) != val) continue;
					List<EventBase> eventArray = events.GetEvents(val);
					for(int j=0; j < eventArray.Count; j++) {
						ExecuteCatch(agentData, val, eventArray[j]);
					}
				}
			}
		
			currentEventData = null;
			// Reset only after all agents are served, so every agent sees the same events in this
			// frame.
			events.Reset();
		}
		
		InstanceID dialogTalkerNpcId = InstanceID.InvalidID;
		if(DialogManager.Instance.DialogNow) {
			dialogTalkerNpcId = DialogManager.Instance.DialogTalkerID;
		}
		
		for(int i=0; i < agents.Count; i++) {
			AgentData agentData = agents[i];
			if(agentData.currentExec == null || agentData.currentExec.currentState == null) continue;
			// The NPC currently in dialog gets no OnUpdate and starts no sequences.
			if(dialogTalkerNpcId.Equals(agentData.agentID)) continue;		// DON'T UPDATE WHOSE TALKING
			ExecuteUpdate(agentData);				// OnUpdate() : DISPATCH UPDATE - EACH AGENT STATE
			if(agentData.isTargetActive) {
				for(int j=0; j < agentData.currentExec.currentSeqContexts.Count; j++) {
					AgentStateContext context = agentData.currentExec.currentSeqContexts[j];
					if(context.nt != null && context.nt.pending) {
						// The coroutine is stored in ctrl so StopSequence and StopAllSequences can
						// halt it.
						context.nt.ctrl = RunSequence(context);
						runner.StartCoroutine(context.nt.ctrl);
					}
				}
			}

			// A resumed pop completes only if it is still suspended; the resumed flag is cleared
			// either way.
			if(agentData.statePopResumed) {		// NT provides 'ResumeStatePop()'
				agentData.statePopResumed = false;
				if(agentData.statePopSuspended) {
					PopStateNow(agentData);
				}
			}
		}
	}

	// IF THE ARG OF ACTION (:startSeq, :stopSeq, etc) IS "1", THEN SOURCE AGENT WILL BE AFFECTED.
	// IF IT'S ANOTHER "ID", THEN THAT AGENT WILL BE AFFECTED.
	private AgentData GetActor(string actor, AgentData agentData) {
		int id;
		// Any string that parses as an int, "1" included, is looked up as an NPC ID and may give
		// null; an empty or non-numeric string selects the source agent.
		if (!string.IsNullOrEmpty(actor) && int.TryParse(actor, out id)) {
			return GetAgent(new InstanceID(IdentifierType.Npc, int.Parse(actor)));
		} else {
			return agentData;
		}
	}

	/// <summary>
	/// Prints a table of agents to the dev console. A copy is sorted, so the order of agents is not
	/// touched; List.Sort is unstable, so order inside each group can change.
	/// </summary>
	public void PrintAgentStates() {
		DevCon.Log("{0,15} | {1,5} | {2,25} | {3,20} | {4,20} | ", "Name", "RefID", "State", "Seq", "SpawnLoc");
		DevCon.Log("{0:L15} | {1:L5} | {2:L25} | {3:L20} | {4:L20} | ", (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty);

		// THIS LIST IS HERE TO DO SORTING - ONLY ACTIVATED NPC EMERGES TO THE TOP
		List<AgentData> activatedAgents = new List<AgentData>(this.agents);
		activatedAgents.Sort((obj1, obj2) => {
			if(obj1.isTargetActive) {
				if(obj2.isTargetActive) return 0;
				return -1;
			}
			if(obj2.isTargetActive) {
				return 1;
			}
			return 0;
		});

		foreach(AgentData agentData in activatedAgents) {

			string agentName = string.Empty;
			int agentRefID = 0;
			// RefID stays 0 for avatar agents.
			if(agentData.agentID.idType == IdentifierType.Npc) {
				NpcData npcData = NPCManager.Instance.GetData(agentData.agentID);
				agentName = npcData.npcRef.L10N().ExtName;
				agentRefID = npcData.npcRef.ID;
			} else if(agentData.agentID.idType == IdentifierType.Avatar) {
				AvatarData avatarData = DataManager.Instance.GetAvatar(agentData.agentID.id);
				agentName = avatarData.Nickname;
			}
			string stateName = string.Empty;
			string ctxsStr = string.Empty;
			string spawnLocStr = string.Empty;
			if(agentData.currentExec != null) {
				if(agentData.currentExec.currentState != null) {
					stateName = agentData.currentExec.currentState.ID;
				}
				foreach(AgentStateContext ctx in agentData.currentExec.currentSeqContexts) {
					ctxsStr += ctx.ToString() + " ";
				}
				if(agentData.currentExec.spawnLoc != null) {
					spawnLocStr = agentData.currentExec.spawnLoc.ToString();
				}
			}

			// Active agents print white and inactive ones grey.
			string colorStr = agentData.isTargetActive ? "[FFFFFF]" : "[AAAAAA]";

			DevCon.Log(colorStr + "{0:-15} | {1,5} | {2,25} | {3,20} | {4,20} |[-]", (PaddedString)agentName, agentRefID, stateName, ctxsStr, spawnLocStr);
		}

		DevCon.Log("{0:L15} | {1:L5} | {2:L25} | {3:L20} | {4:L20} | ", (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty);
	}
}
