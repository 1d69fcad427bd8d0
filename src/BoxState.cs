/// <summary>
/// State names of the avatar's random box as the HUD reads them: a Normal box is one that is
/// still open to be played.
/// </summary>
public static class BoxState
{
    public const QuavaRix.RandomBoxState Normal = QuavaRix.RandomBoxState.Opened;
}
