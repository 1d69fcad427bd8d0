/// <summary>
/// Five console command groups; Hacks is first and the default value.
/// </summary>
public enum CommandCategory
{
	Hacks,
	System,
	Analysis,
	Shortcuts,
	Misc
}
