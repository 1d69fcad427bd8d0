/*
 * Holds an aquarium interior's identity, its blueprint row and mutable state such as fish,
 * visitors, tanks and fish reward timing; Set must run before BuildingInteriorRef is read.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Fish = QuavaRix.Fish;

public class AquariumInteriorData : InteriorData
{
    public QuavaRix.Blueprint.Aquarium BuildingInteriorRef { get; private set; }
    public List<Fish> FishList { get; set; }
    public int RemainFishReward { get; set; }
    public float FishRewardPerTime { get; set; }
    public DateTime FishRewardStartAt { get; set; }
    public List<VisitorData> VisitorList { get; set; }
    public FishTank RiverFishTank { get; set; }
    public FishTank SeaFishTank { get; set; }

    public void Set(int buildingGroupId, int buildingRefId)
    {
        base.Set(new InstanceID(IdentifierType.Aquarium, buildingGroupId),
            new InstanceID(IdentifierType.AquariumInterior, buildingRefId));

        BuildingInteriorRef = BlueprintStorage.Instance.Tables.Aquarium[buildingRefId];

        // Lists are created only when null, so calling Set again keeps the fish and visitors
        // already loaded.
        if (VisitorList == null)
            VisitorList = new List<VisitorData>();

        if (FishList == null)
            FishList = new List<Fish>();
    }  
}
