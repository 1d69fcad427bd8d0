/// <summary>
/// Kinds of system action a dialog can wait for, named in the dialog data; no system action event
/// is raised in this game, so none is defined beyond None.
/// </summary>
public enum SystemActionType
{
	None,
}
