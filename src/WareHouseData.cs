/*
 * Adds a warehouse table row to building data. Set fills the base with a WareHouse-typed instance
 * id and a BuildingInterior id of 0, then looks up the row and returns the same object for
 * chaining.
 */
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public class WareHouseData : BuildingData
{
    public WareHouseData()
    {
    }

    public Blueprint.WareHouse WareHouseRef
    {
        get;
        private set;
    }

	public WareHouseData Set(long buildingId, int wareHouseRefId, GrPos pos, Blueprint.Direction direction)
	{
		base.Set(new InstanceID(IdentifierType.WareHouse, buildingId), new InstanceID(IdentifierType.BuildingInterior, 0), pos, direction);
        this.SetWareHouseRefID(wareHouseRefId);

		return this;
	}

    public void SetWareHouseRefID(int wareHouseRefId)
    {
        WareHouseRef = BlueprintStorage.Instance.Tables.WareHouse[wareHouseRefId];   
    }
}
