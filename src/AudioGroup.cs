/// <summary>
/// Sound bundle numbers by group: sounds of world objects are in bundle 0.
/// </summary>
public static class AudioGroup
{
	public const int Object = 0;
}
