/// <summary>
/// The player's account for this run: the user ID the entry point and the servers know, what the
/// login learned about the avatar, and the device's country and language sent with each login.
/// </summary>
public class AccountInfo
{
    public long UserID { get; set; }

    /// <summary>
    /// The avatar is the account's own: one avatar per user ID.
    /// </summary>
    public long AvatarID
    {
        get { return UserID; }
    }

    /// <summary>
    /// The shard that the native hub keeps the account under is named by the user ID.
    /// </summary>
    public long ShardID
    {
        get { return UserID; }
    }

    /// <summary>
    /// Set when the entry point gave a new user ID, until the hub has saved it.
    /// </summary>
    public bool NewShardID { get; set; }

    public string ExternalID { get; set; }
    public string Nickname { get; set; }
    public int Level { get; set; }

    /// <summary>
    /// Logins of this run; the first counts as a game start, later ones as reconnections.
    /// </summary>
    public int LoginCount { get; set; }

    public string DeviceCountryCode { get; set; }
    public string MccCountryCode { get; set; }
    public string IpCountryCode { get; set; }
    public string DeviceLanguage { get; set; }

    public AccountInfo()
    {
        Reset();
    }

    /// <summary>
    /// Back to the start: nothing is known of the account, and the next login is a game start.
    /// </summary>
    public void Reset()
    {
        UserID = 0;
        NewShardID = false;
        ExternalID = string.Empty;
        Nickname = string.Empty;
        Level = 0;
        LoginCount = 0;

        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        DeviceLanguage = culture.TwoLetterISOLanguageName;
        DeviceCountryCode = culture.Name.Length >= 5 ? culture.Name.Substring(3, 2) : string.Empty;
        MccCountryCode = string.Empty;
        IpCountryCode = string.Empty;
    }
}
