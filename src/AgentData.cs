/*
 * Holds the runtime bookkeeping for a scripted agent: where it spawns, its behaviour-tree
 * blackboard, and a stack of execution records with one record per pushed state. PushState and
 * PopState grow and shrink execStack and keep currentExec pointing at its top. SetCurrentState
 * swaps the state inside the current record. Each of these three methods republishes the agent
 * under BehaviorHelper.StateValueKey on the blackboard, so readers of that key see the change.
 * AgentState and AgentStateContext forward to their nt objects, and a context counts as finished
 * once its nt is neither pending nor running.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorTree;
using Reactive;
using UnityEngine.Networking;
using System.Collections;


// 연출용 에이전트
public class AgentLocation
{
    public bool indoor;
    public InstanceID interiorID;
    public InstanceID buildingID;
    public TargetBase targetPos;
    public float targetAngle;
    public bool immediatePartsLoading;

    public AgentLocation() {
    }
    /// <summary>
    /// Indoor locations print as interiorID@target and outdoor ones as Outdoor@target; targetPos
    /// must be set in both cases or the call fails on null.
    /// </summary>
    public override string ToString() {
        if( indoor ) {
            return string.Format( "{0}@{1}", interiorID.ToString(), targetPos.ToString() );
        } else {
            return string.Format( "{0}@{1}", "Outdoor", targetPos.ToString() );
        }
    }
}
// context are copied when running action sequence.
public class AgentSequenceContext {
    public Vector2 currentPos;
    public Vector2 targetPos;
    public float waypointTimer;
    public List<AgentCharacterActionBase> characterContext;
}
public class AgentData {
    public InstanceID agentID;
    public bool isTargetExists;
    public bool isTargetActive;
    public CharacterBase character;
    public Blackboard blackboard = new Blackboard();
    public AgentStateContext context;
    public AgentStateContext currentContext;
    public List<AgentCharacterActionBase> characterContext = new List<AgentCharacterActionBase>();

    public List<AgentExecutionData> execStack = new List<AgentExecutionData>();
    public AgentExecutionData currentExec;
    public Stack<AgentSequenceContext> sequenceContexts = new Stack<AgentSequenceContext>();

    public Queue<AgentStateTaskBase> pendingTaskQ = new Queue<AgentStateTaskBase>();

    public bool statePopSuspended;
    public bool statePopResumed;
    public bool enableLog;

    /// <summary>
    /// Starts a nested execution whose initial and current state are both the given state. The
    /// record being covered drops its sequence contexts, and the new record inherits its spawnLoc,
    /// so a pushed state spawns where its parent did.
    /// </summary>
    public void PushState( AgentState state ) {
        AgentExecutionData newExec = new AgentExecutionData() {
            initialState = state,
            currentState = state,
            lastUpdateTime = Time.time,
            frameCount = 0
        };
        AgentExecutionData oldExec = currentExec;
        if( oldExec != null ) {
            oldExec.currentSeqContexts.Clear();
        }
        execStack.Add( newExec );
        currentExec = newExec;
        if( oldExec != null ) {
            currentExec.spawnLoc = oldExec.spawnLoc;    // copy spawn loc
        }
        blackboard.SetVar( BehaviorHelper.StateValueKey, new AgentStateVariable( this ) );
    }
    public void PopState() {
        // Needs at least two records. The top one is removed and the one beneath becomes current,
        // restarted from its initialState rather than where it left off; its frameCount is kept.
        execStack.RemoveAt( execStack.Count - 1 );
        currentExec = execStack[execStack.Count-1];
        currentExec.currentState = currentExec.initialState;
        blackboard.SetVar( BehaviorHelper.StateValueKey, new AgentStateVariable( this ) );
    }

    public void SetCurrentState(AgentState state) {
        if( currentExec == null ) {
            // With no execution yet, a record is created here and held only in currentExec, not
            // added to execStack.
            currentExec = new AgentExecutionData() {
                initialState = state,
                lastUpdateTime = Time.time,
            };
        }
        // Changing state discards the running sequence contexts and restarts the per-execution
        // frame count.
        currentExec.currentSeqContexts.Clear();
        currentExec.currentState = state;
        currentExec.frameCount = 0;
        blackboard.SetVar( BehaviorHelper.StateValueKey, new AgentStateVariable( this ) );
    }
}
// context for NTAgentControlWheel
public class NTAgentStateContext {
    public bool pending;        // cutscene is pending. 
    public bool running;        // cutscene is running. NTAgentControlWheel is exiting async. 
    public IEnumerator ctrl;
    public IEnumerator current;

    public void Clear() {
        pending = false;
        running = false;
        ctrl = null;
        current = null;
    }
    public void SetRunning() {
        pending = false;
        running = true;
    }
}
public class AgentState {
    public INTAgentState nt;

    public string ID {
        get {
            return nt.ID;
        }
    }
    public string GroupID {
        get {
            return nt.GroupID;
        }
    }
    public int Level {
        get {
            return nt.Level;
        }
    }
    public EventBits WaitEventMask {
        get
        {
            return nt.WaitEventMask;
        }
    }
}
public class AgentStateContext {
    public NTAgentStateContext nt;

    public bool IsObsolete() {
        if( nt != null ) {
            return !nt.pending && !nt.running;
        }
        return true;
    }
    /// <summary>
    /// Only a cutscene that is no longer pending and has a current step yields text; every other
    /// case, including a null nt, gives an empty string.
    /// </summary>
    public override string ToString() {
        if( nt != null ) {
            if( nt.pending == false && nt.current != null ) {
                return nt.current.ToString();
            }
        }
        return string.Empty;
    }
}

public class AgentExecutionData {
    public AgentLocation spawnLoc;
    public AgentState initialState;
    public AgentState currentState;
    public float lastUpdateTime;

    public int frameCount;  // frameCount for current execution. not for root execution.

    /// <summary>
    /// Cleared on the covered record by PushState and on the current record by SetCurrentState.
    /// </summary>
    public List<AgentStateContext> currentSeqContexts = new List<AgentStateContext>();
}
