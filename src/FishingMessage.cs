/// <summary>
/// Implicit values: FishNetFull is 0, AquariumFull is 1.
/// </summary>
public enum FishingMessage
{
    FishNetFull, // 어망이 만충이라는 메시지
    AquariumFull, // 수족관이 만충이라는 메시지
}
