/// <summary>
/// Dialog contract with a settable priority, lifecycle calls, bool message handling, a quit check
/// and its widget.
/// </summary>
public interface IDialog
{
	int Priority { get; set; }

	void Quit();
	bool CanQuit();
	void OnStart();
	void OnStop();
	void OnUpdate();
	bool OnMessage(EventBase msg);
	WidgetBase GetWidget();
}
