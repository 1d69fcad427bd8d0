/*
 * Holds a package's identifier, grid cell, state, item state and removal time. Set fills the
 * identifier, both states and the removal time together, SetPos converts a GrPos into a GridPos,
 * and IsOutdoor is always true.
 */
using QuavaRix;
using QuavaRix.Blueprint;

public class PackageData
{
    public PackageData()
    {}

    public long PackageID { get; private set; }
    
    public bool IsOutdoor
    {
        get { return true; }
    }
    public GridPos GridPos { get; private set; }
    public PackageState State { get; set; }
    public PackageItemState ItemState { get; set; }
    public System.DateTime RemoveAt { get; set; }

    public void Set(long packageID, PackageState state, PackageItemState itemState, System.DateTime removeAt)
    {
        this.PackageID = packageID;
        State = state;
        RemoveAt = removeAt;
        ItemState = itemState;
    }

    public void SetPos(GrPos pos)
    {
        this.GridPos = pos.ToGridPos();
    }
}
