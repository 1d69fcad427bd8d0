/// <summary>
/// Three sound channels: BGM 0, AMBIENCE 1 and UI 2.
/// </summary>
public enum E_SOUND_CHANNEL
{
	BGM,
	AMBIENCE,
	UI
}
