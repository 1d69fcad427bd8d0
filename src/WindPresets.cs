/// <summary>
/// Wind preset levels numbered from 0 (None) to 4 (Turbulence).
/// </summary>
public enum WindPresets
{
	None,
	Calm,
	Mild,
	Wild,
	Turbulence,
}
