/*
 * Task objects queued on an agent's pendingTaskQ and drained by AgentManager.Update. Each subclass
 * fixes taskType in its constructor, so Update can switch on that field and cast to the matching
 * subclass to read its payload.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public class AgentStateTaskBase {
	
	public AgentStateTasks	taskType;
	
	protected AgentStateTaskBase(AgentStateTasks taskType) {
		this.taskType = taskType;
	}
}

public class AgentStateTaskStartSequence : AgentStateTaskBase {
	public AgentStateContext context;
	
	public AgentStateTaskStartSequence(AgentStateContext context) : base(AgentStateTasks.StartSequence) {
		this.context = context;
	}
}
	
public class AgentStateTaskStopSequence : AgentStateTaskBase {
	public AgentStateContext context;
	
	public AgentStateTaskStopSequence(AgentStateContext context) : base(AgentStateTasks.StopSequence){
		this.context = context;
	}
}

public class AgentStateTaskStopAllSequences : AgentStateTaskBase {
	public AgentStateTaskStopAllSequences() : base(AgentStateTasks.StopAllSequences) {
	}
}
	
public class AgentStateTaskChangeState : AgentStateTaskBase {
	/// <summary>
	/// Resolved through the manager's factory table only when the queue is drained; an unknown ID
	/// is then logged as an error.
	/// </summary>
	public string id;
	
	public AgentStateTaskChangeState(string id) : base(AgentStateTasks.ChangeState) {
		this.id = id;
	}
}

public class AgentStateTaskDespawn : AgentStateTaskBase {
	public AgentStateTaskDespawn() : base(AgentStateTasks.Despawn) {
	}
}
