/// <summary>
/// An agent state with a group, an ID and a level, handling enter, leave, update and events
/// matching WaitEventMask.
/// </summary>
public interface INTAgentState
{
	string GroupID { get; }
	string ID { get; }
	int Level { get; }
	Reactive.EventBits WaitEventMask { get; }

	void OnCatch(EventBase eventData);
	void OnEnter();
	void OnLeave();
	void OnUpdate();
}
