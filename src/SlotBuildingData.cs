/*
 * Extends BuildingData for slot buildings, tracking a blueprint, a build time and a state. The two
 * wait checks split WaitForBuild by comparing BuildAt with server time, so exactly one of them is
 * true while the state is WaitForBuild.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class SlotBuildingData : BuildingData
{
    public SlotBuildingData() { }
    
    public QuavaRix.Blueprint.SlotBuilding BuildingRef { get; private set; }
    public DateTime BuildAt { get; private set; }
    public SlotBuildingState BuildingState { get; private set; }

    
    public bool IsWaitForBuild()
    {
        // True while the build time still lies in the future.
        return (BuildingState == SlotBuildingState.WaitForBuild && BuildAt > NetworkManager.Instance.Now);
    }

    public bool IsWaitForBuildComplete()
    {
        // Includes BuildAt equal to Now, so the boundary moment already counts as complete.
        return (BuildingState == SlotBuildingState.WaitForBuild && BuildAt <= NetworkManager.Instance.Now);
    }

    public SlotBuildingData Set(long buildingId, int buildingRefID, GrPos pos, Direction direction)
    {
        // The interior id is always 0 here, and SetBuildingRefID then replaces it through
        // SetInteriorId.
        base.Set(new InstanceID(IdentifierType.SlotBuilding, buildingId), new InstanceID(IdentifierType.BuildingInterior, 0), pos, direction);
        SetBuildingRefID(buildingRefID);

        return this;
    }

    public void SetBuildingRefID(int buildingRefID)
    {
        SetInteriorId(buildingRefID);
        BuildingRef = BlueprintStorage.Instance.Tables.SlotBuilding[buildingRefID];
    }

    public void SetBuildingState(DateTime buildAt, SlotBuildingState state)
    {
        BuildAt = buildAt;
        BuildingState = state;
    }
}
