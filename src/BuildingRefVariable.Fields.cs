using QuavaRix.Blueprint;

/// <summary>
/// The state of BuildingRefVariable that its other half reads.
/// </summary>
public partial class BuildingRefVariable
{
    private Shop buildingRef;
}
