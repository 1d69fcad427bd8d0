/// <summary>
/// Scene phase values 0 to 4, with None as the zero default.
/// </summary>
public enum TownScenePhase
{
	None = 0,
	Unactivated = 1,
	Prepare = 2,
	Loaded = 3,
	Unactivating = 4,
}
