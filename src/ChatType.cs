/// <summary>
/// Seven chat channel kinds, numbered from GLOBAL 0 through GLOBAL_SYSTEM 6.
/// </summary>
public enum ChatType
{
	GLOBAL,
	GROUP,
	MEGAPHONE,
	SPECIALMEGAPHONE,
	GUILD,
	TOWN_SYSTEM,
	GLOBAL_SYSTEM
}
