/*
 * Extends BuildingData with the beauty shop's blueprint row, build time, build state and interior
 * data. Set assigns a building id typed BeautyShop and an interior id typed BeautyShopInterior,
 * then loads the blueprint and its BGM. The two wait checks compare BuildAt against the network
 * manager's current time.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System;

public class BeautyShopData : BuildingData
{
	public QuavaRix.Blueprint.BeautyShop BeautyShopRef
	{
		get;
		private set;
	}

	public DateTime BuildAt
	{
		get;
		private set;
	}

	public BeautyShopState BuildingState
	{
		get;
		private set;
	}

	public BeautyShopInteriorData InteriorData
	{
		get;
		private set;
	}

	public bool IsWaitForBuild()
	{
		// Build time not yet reached; when BuildAt equals Now, IsWaitForBuildComplete returns true
		// instead.
		return BuildingState == BeautyShopState.WAIT_FOR_BUILD && BuildAt > ManagerBase<NetworkManager>.Instance.Now;
	}

	public bool IsWaitForBuildComplete()
	{
		return BuildingState == BeautyShopState.WAIT_FOR_BUILD && BuildAt <= ManagerBase<NetworkManager>.Instance.Now;
	}

	public BeautyShopData Set(int buildingGroupRef, int buildingRefID, GrPos pos, Direction direction)
	{
		Set(new InstanceID(IdentifierType.BeautyShop, buildingGroupRef), new InstanceID(IdentifierType.BeautyShopInterior, buildingRefID), pos, direction);
		SetBeautyShopRefID(buildingRefID);
		return this;
	}

	/// <summary>
	/// Keeps the interior id type and replaces its number with the ref, then reads the blueprint
	/// row and copies its BGM.
	/// </summary>
	public void SetBeautyShopRefID(int buildingRefID)
	{
		SetInteriorId(buildingRefID);
		BeautyShopRef = BlueprintStorage.Instance.Tables.BeautyShop[buildingRefID];
		BGM = BeautyShopRef.BGM;
	}

	public void SetBuildingState(DateTime buildAt, BeautyShopState state)
	{
		BuildAt = buildAt;
		BuildingState = state;
	}

	public void SetInteriorData(BeautyShopInteriorData interiorData)
	{
		InteriorData = interiorData;
	}
}
