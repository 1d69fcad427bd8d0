/// <summary>
/// Four quality tiers rising from Low (0) to UltraHigh (3).
/// </summary>
public enum QualityLevel
{
	Low,
	Normal,
	High,
	UltraHigh,
}
