/// <summary>
/// Three HUD menu kinds: the menu bar, field decoration and home decoration.
/// </summary>
public enum HudMenuType
{
	MenuBar,
	FieldDeco,
	HomeDeco,
}
