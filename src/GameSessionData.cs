/// <summary>
/// Holds a login session's IDs plus fishing-paper data, which the constructor creates so it starts
/// non-null.
/// </summary>
public class GameSessionData
{
    // ログインセッションID.
    public long LoginSessionID { get; set; }
    // P2P通信グループID.
    public int P2pGroupID { get; set; }

    public PondFishingPaperData FishingPaper { get; set; }

    public GameSessionData()
    {
        FishingPaper = new PondFishingPaperData();
    }
}
