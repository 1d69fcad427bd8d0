/// <summary>
/// Wraps world and widget enums as integer-typed EventBase events carrying parameters.
/// </summary>
public class WorldEvent : EventBase
{
	public WorldEvent(E_WORLD_EVENT type, params object[] param) : base((int)type, param)
	{

	}
}

public class WidgetEvent : EventBase
{
	public WidgetEvent(E_WIDGET_EVENT type, params object[] param) : base((int)type, param)
	{

	}
}
