/// <summary>
/// Sound bundle numbers by kind: effect sounds are in the unnumbered bundle.
/// </summary>
public static class SoundType
{
	public const int SFX = -1;
}
