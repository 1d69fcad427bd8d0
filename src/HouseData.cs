/*
 * Extends building data with a house's blueprint row, interior data and interior point; Set
 * registers the house and interior IDs, then SetHouseRefID caches the House row and copies its
 * BGM.
 */
#pragma warning disable 0108
using System;
using QuavaRix;
using QuavaRix.Blueprint;

public class HouseData : BuildingData
{
    public QuavaRix.Blueprint.House HouseRef { get; private set; }
    public DateTime CanRewardTime { get; private set; }
    
    public int InteriorPoint { get; private set; }
    public int InteriorCost { get; private set; }
    
    public HouseInteriorData InteriorData { get; private set; }
    public string TutorialResource { get; set; }

    public HouseData Set(long buildingId, int houseRefID, GrPos pos, Direction direction)
    {
        base.Set(new InstanceID(IdentifierType.House, buildingId), new InstanceID(IdentifierType.HouseInterior, houseRefID), pos, direction);

        SetHouseRefID(houseRefID);

        // Returns this so creation and setup can be chained.
        return this;
    }

    public void SetHouseRefID(int houseRefID)
    {
        SetInteriorId(houseRefID);
        HouseRef = BlueprintStorage.Instance.Tables.House[houseRefID];

        // BGM is copied only when HouseRef is non-null; otherwise the previous BGM stays.
        if (HouseRef != null)
        {
            BGM = HouseRef.BGM;
        }
    }    

    public void SetInteriorData(HouseInteriorData interiorData)
    {
        InteriorData = interiorData;
    }

    public void SetInteriorPoint(int point)
    {
        InteriorPoint = point;
    }
}
