/// <summary>
/// Bits of an equipment's ClearParts mask: the sockets hidden while the item is worn. The bits
/// are those of the Socket enum.
/// </summary>
public static class ClearPart
{
    public const int Head_Accessory = (int)QuavaRix.Blueprint.Socket.HeadAcc;
}
