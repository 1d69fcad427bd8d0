/// <summary>
/// The language the game shows, as the servers' texts are keyed.
/// </summary>
public static partial class GameConfig
{
    public static string GetLanguage()
    {
        return Locale.Current.Lang;
    }
}
