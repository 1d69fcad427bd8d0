/// <summary>
/// Placement types of indoor props on a GridIndoorPlace cell (GridObjectAttribute.placementType).
/// Wall items, next-floor items and carpet bars take a cell without raising its stacking height.
/// </summary>
public enum PlacementType : short
{
    Wall = 4,
    NextFloor = 5,
    Carpetbar = 7,
}
