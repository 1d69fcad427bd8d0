/// <summary>
/// A console command that gives its category, name, description and usage lines, and runs on an
/// EventParam to return a ConsoleCommandResult.
/// </summary>
public interface IConsoleCommand
{
	CommandCategory GetCategory();
	string GetCommand();
	string GetDescription();
	string[] GetUsage();
	ConsoleCommandResult Execute(EventParam param);
}
