/// <summary>
/// Speaker ids for a dialog state shown without a script: Normal shows the talker itself.
/// </summary>
public static class DialogState
{
    public const int Normal = 0;
}
