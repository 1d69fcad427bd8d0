/// <summary>
/// Furniture placement kinds (Furniture.Placement): digging furniture holds the props dug into
/// it; floating furniture hangs above the floor.
/// </summary>
public enum FurniturePlacement
{
    DIGGING = 8,
    FLOATING = 9,
    FLOATING2 = 10,
}
