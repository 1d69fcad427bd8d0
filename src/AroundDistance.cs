/// <summary>
/// Two float radius constants: Character at 2f, ItemOnInventoryFull at 1f.
/// </summary>
public static class AroundDistance
{
	public const float Character = 2f;

	public const float ItemOnInventoryFull = 1f;
}
