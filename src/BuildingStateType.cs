/// <summary>
/// Building states shared by the slot buildings and the beauty shop. BUILDPREPARE is a building
/// whose construction is still waiting to be finished; it converts to that member of each
/// building's own state enum, so it compares with either.
/// </summary>
public struct BuildingStateType
{
    public static readonly BuildingStateType BUILDPREPARE = new BuildingStateType();

    public static implicit operator QuavaRix.SlotBuildingState(BuildingStateType state)
    {
        return QuavaRix.SlotBuildingState.WaitForBuild;
    }

    public static implicit operator QuavaRix.BeautyShopState(BuildingStateType state)
    {
        return QuavaRix.BeautyShopState.WAIT_FOR_BUILD;
    }
}
