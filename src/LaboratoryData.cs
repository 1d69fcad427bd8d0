/*
 * Extends building data with a laboratory's blueprint row, its build or evolution end time and its
 * state; SetBuildingState sets time and state together, and the two wait checks split WaitForBuild
 * by comparing buildAt with the network clock.
 */
#pragma warning disable 0108
using System;
using QuavaRix;
using QuavaRix.Blueprint;

public class LaboratoryData : BuildingData
{	    
	// 실험실 정보
	protected QuavaRix.Blueprint.Laboratory laboratoryRef;
	public QuavaRix.Blueprint.Laboratory LaboratoryRef
	{
	    get { return laboratoryRef; }
	}
    
    // 실험실 생성,진화 종료 시간
    protected DateTime buildAt;
    public DateTime BuildAt
    {
        get { return buildAt; }
    }

    //실험실 상태
    protected QuavaRix.LaboratoryState buildingState;
	public QuavaRix.LaboratoryState BuildingState
	{
	    get { return buildingState; }
	}

    public bool IsWaitForBuild()
    {
        // Still building while buildAt is in the future; when buildAt equals Now the check below
        // reports completion instead, so the two never both hold.
        return buildingState == LaboratoryState.WaitForBuild &&
               buildAt > NetworkManager.Instance.Now;
    }

    public bool IsWaitForBuildComplete()
    {
        return buildingState == LaboratoryState.WaitForBuild &&
               buildAt <= NetworkManager.Instance.Now;
    }

    public LaboratoryData Set(int buildingGroupId, int buildingRefID, GrPos pos, Direction direction)
    {
        // Both IDs use IdentifierType.Laboratory; only the numbers differ.
        base.Set(new InstanceID(IdentifierType.Laboratory, buildingGroupId), 
            new InstanceID(IdentifierType.Laboratory, buildingRefID),
            pos, 
            direction);

        SetLaboratoryRefID(buildingRefID);

        return this;
    }

	public void SetLaboratoryRefID(int buildingRefID)
	{
        laboratoryRef = BlueprintStorage.Instance.Tables.Laboratory[buildingRefID];
    }

    public void SetBuildingState(DateTime buildAt, QuavaRix.LaboratoryState state)
    {
        this.buildAt = buildAt;
        this.buildingState = state;
    }
}
