/// <summary>
/// The state of SpeakMessageEventVariable that its other half reads.
/// </summary>
public partial class SpeakMessageEventVariable
{
    private string messageID;
}
