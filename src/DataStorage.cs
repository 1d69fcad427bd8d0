/// <summary>
/// Values of the settings the player keeps on the device.
/// </summary>
public static class DataStorage
{
	/// <summary>
	/// Native keeps the screen; Optimized scales screens wider than 1920 down to a preset width;
	/// Custom uses the saved width.
	/// </summary>
	public enum ScreenResolutionMode
	{
		Native = 0,
		Optimized = 1,
		Custom = 2,
	}
}
