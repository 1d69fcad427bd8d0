/// <summary>
/// One-method contract: implementers take an EventBase message and return a bool.
/// </summary>
public interface EventListener
{
	bool OnMessage(EventBase msg);
}
