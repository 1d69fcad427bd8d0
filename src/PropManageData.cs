/*
 * Keeps one list of rows per placeable category and sums the gaps as new-item counts. Each row
 * pairs an item reference with how many the avatar's level allows and how many are already in the
 * field. RefreshDataList rebuilds every list from the blueprint tables. The Add methods insert or
 * refresh one row, the update path only refreshes a row that exists, and RemovePropInfoData drops
 * a row. Every mutation is skipped unless DataManager reports the player is in their own town.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;
using Tree = QuavaRix.Blueprint.Tree;

public class PropManageData
{
	/// <summary>
	/// Sort keys are category * 5,000,000 + level * 10,000 + item number. These bands stay apart
	/// only while the item number is below 10,000 and the level below 500.
	/// </summary>
	private const int SortKey_CategoryMultiplier = 5000000;
	private const int SortKey_LevelMultiplier = 10000;

	// Data
	Dictionary<IdentifierType, List<PropInfoData>> propInfoDataList = new Dictionary<IdentifierType, List<PropInfoData>>();

	public PropManageData()
	{
	}

	public void RefreshDataList()
	{
		// Clearing first drops rows for records that no longer exist. Outside the player's own
		// town every Add returns early, so the lists stay empty after this call.
		propInfoDataList.Clear();

		foreach (var refer in BlueprintStorage.Instance.Tables.Farm.Records)
		{
			AddFarm(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Tree.Records)
		{
			AddTree(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Ranch.Records)
		{
			AddRanch(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Livestock.Records)
		{
			AddLivedstock(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Factory.Records)
		{
			AddFactory(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Artifact.Records)
		{
			// Artifacts and specialty makers of the Piece assembly type never get a row.
			if (refer.Value.AssemblyType == ArtifactAssemblyType.Piece)
			{
				continue;
			}
			AddFieldDeco(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Specialty.Records)
		{
			if (refer.Value.AssemblyType == SpecialtyAssemblyType.Piece)
			{
				continue;
			}
			AddSpecialty(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Aquarium.Records)
		{
			// For aquarium, laboratory and beauty shop, only records of grade 1 or lower are
			// listed, and their rows are keyed by GroupID rather than ID.
			if (refer.Value.Grade > 1)
			{
				continue;
			}
			AddAquarium(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Laboratory.Records)
		{
			if (refer.Value.Grade > 1)
			{
				continue;
			}
			AddLaboratory(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.BeautyShop.Records)
		{
			if (refer.Value.Grade > 1)
			{
				continue;
			}
			AddBeautyShop(refer.Value);
		}
		foreach (var refer in BlueprintStorage.Instance.Tables.Facility.Records)
		{
			AddFacility(refer.Value);
		}
	}

	/// <summary>
	/// Returns the stored list itself, so the caller sees later refreshes. An unknown category gets
	/// a new empty list that is not stored.
	/// </summary>
	public List<PropInfoData> GetPropDataList(IdentifierType itemType)
	{
		List<PropInfoData> list;
		if (propInfoDataList.TryGetValue(itemType, out list))
		{
			return list;
		}

		// 빈 데이터 리턴
		return new List<PropInfoData>();
	}

	public void AddFarm(Farm farmRef)
	{
		// Farm rows ignore level: every one sorts at 10,000 + ID, so ID 3 gives 10,003.
		AddPropInfoData(IdentifierType.Farm, farmRef.ID, SortKey_LevelMultiplier + farmRef.ID);
	}

	/// <summary>
	/// Only refreshes the counts of the existing farm row; the row stays listed.
	/// </summary>
	public void RemoveFarm(int farmRefID)
	{
		UpdatePropInfoData(IdentifierType.Farm, farmRefID);
	}

	public void AddTree(Tree treeRef)
	{
		// LevLimit 5 and ID 1203 give 5 * 10,000 + 1,203 = 51,203, so trees order by level and
		// then by ID.
		AddPropInfoData(IdentifierType.Tree, treeRef.ID, treeRef.LevLimit * SortKey_LevelMultiplier + treeRef.ID);
	}

	public void AddRanch(Ranch ranchRef)
	{
		AddPropInfoData(IdentifierType.Ranch, ranchRef.ID, ranchRef.LevLimit1 * SortKey_LevelMultiplier + ranchRef.ID);
	}

	public void RemoveRanch(int ranchRefID)
	{
		UpdatePropInfoData(IdentifierType.Ranch, ranchRefID);
	}

	public void AddLivedstock(Livestock livestockRef)
	{
		AddPropInfoData(IdentifierType.Livestock, livestockRef.ID, livestockRef.LevLimit * SortKey_LevelMultiplier + livestockRef.ID);
	}

	public void RemoveLivestock(int livestockRefID)
	{
		UpdatePropInfoData(IdentifierType.Livestock, livestockRefID);
	}

	public void RemoveTree(Tree treeRef)
	{
		UpdatePropInfoData(IdentifierType.Tree, treeRef.ID);
	}

	public void AddFieldDeco(Artifact artifactRef)
	{
		AddPropInfoData(IdentifierType.FieldDeco, artifactRef.ID, artifactRef.LevLimit * SortKey_LevelMultiplier + artifactRef.SortingOrder);
	}

	public void AddSpecialty(Specialty specialtyRef)
	{
		// Specialty makers also get a category band of 3. LevLimit 12 and SortingOrder 7 give
		// 15,000,000 + 120,000 + 7 = 15,120,007.
		AddPropInfoData(IdentifierType.SpecialtyMaker, specialtyRef.ID, 3 * SortKey_CategoryMultiplier + specialtyRef.LevLimit * SortKey_LevelMultiplier + specialtyRef.SortingOrder);
	}

	public void RemoveFieldDeco(int artifactRefId)
	{
		RemovePropInfoData(IdentifierType.FieldDeco, artifactRefId);
	}

	public void AddFactory(Factory factoryRef)
	{
		AddPropInfoData(IdentifierType.Factory, factoryRef.ID, factoryRef.LevLimit1 * SortKey_LevelMultiplier + factoryRef.ID);
	}

	public void RemoveFactory(int factoryRefID)
	{
		UpdatePropInfoData(IdentifierType.Factory, factoryRefID);
	}

	/// <summary>
	/// This overload only refreshes the counts of a facility row that already exists; it never
	/// inserts one.
	/// </summary>
	public void AddFacility(int facilityRefId)
	{
		UpdatePropInfoData(IdentifierType.Facility, facilityRefId);
	}

	public void AddAquarium(Aquarium aquariumRef)
	{
		AddPropInfoData(IdentifierType.Aquarium, aquariumRef.GroupID, aquariumRef.LevLimit * SortKey_LevelMultiplier + aquariumRef.GroupID);
	}

	public void AddLaboratory(Laboratory laboratoryRef)
	{
		AddPropInfoData(IdentifierType.Laboratory, laboratoryRef.GroupID, laboratoryRef.LevLimit * SortKey_LevelMultiplier + laboratoryRef.GroupID);
	}

	public void AddBeautyShop(BeautyShop beautyShopRef)
	{
		AddPropInfoData(IdentifierType.BeautyShop, beautyShopRef.GroupID, beautyShopRef.LevLimit * SortKey_LevelMultiplier + beautyShopRef.GroupID);
	}

	public void AddFacility(Facility facilityRef)
	{
		AddPropInfoData(IdentifierType.Facility, facilityRef.ID, facilityRef.LevLimit * SortKey_LevelMultiplier + facilityRef.SortingOrder);
	}

	private void AddPropInfoData(IdentifierType itemType, int itemRefID, int sortKey)
	{
		if (!DataManager.Instance.IsInMyTown())
			return;

		List<PropInfoData> list;
		if (!propInfoDataList.TryGetValue(itemType, out list))
		{
			list = new List<PropInfoData>();
			propInfoDataList.Add(itemType, list);
		}

		// An existing row with the same refId gets fresh counts but keeps its original sortKey. A
		// new row is appended, so list order is insertion order, not sortKey order.
		bool bFind = false;
		for (int i = 0; i < list.Count; ++i)
		{
			PropInfoData data = list[i];
			if (data.refId == itemRefID)
			{
				bFind = true;
				data.possibleCount = PossibleCount(itemType, itemRefID);
				data.inFieldCount = InFieldCount(itemType, itemRefID);
				break;
			}
		}

		// 목록에 없으면 추가
		if (!bFind)
		{
			list.Add(new PropInfoData { idType = itemType, refId = itemRefID, possibleCount = PossibleCount(itemType, itemRefID), inFieldCount = InFieldCount(itemType, itemRefID), sortKey = sortKey });
		}
	}

	/// <summary>
	/// Finds the row by refId and recomputes both counts in place. Nothing happens when the
	/// category or the row is missing.
	/// </summary>
	private void UpdatePropInfoData(IdentifierType itemType, int itemRefID)
	{
		if (!DataManager.Instance.IsInMyTown())
			return;

		List<PropInfoData> list;
		if (propInfoDataList.TryGetValue(itemType, out list))
		{
			PropInfoData data = list.Find(a => a.refId == itemRefID);
			if (data != null)
			{
				data.possibleCount = PossibleCount(itemType, itemRefID);
				data.inFieldCount = InFieldCount(itemType, itemRefID);
			}
		}
	}

	private void RemovePropInfoData(IdentifierType itemType, int itemRefID)
	{
		if (!DataManager.Instance.IsInMyTown())
			return;

		List<PropInfoData> list;
		if (!propInfoDataList.TryGetValue(itemType, out list))
		{
			return;
		}

		// 삭제 대상 되는 데이터
		PropInfoData deleteData = null;

		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].refId == itemRefID)
			{
				deleteData = list[i];
				break;
			}
		}

		if (deleteData != null)
		{
			// The refId is checked against the unused count of its own category;
			// that count reaching zero removes the row.
			int unusedCount = itemType == IdentifierType.SpecialtyMaker
				? DataManager.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(deleteData.refId)
				: DataManager.Instance.GetMyAvatar().GetUnusedArtifactItemCount(deleteData.refId);
			if (unusedCount == 0)
			{
				list.Remove(deleteData);
			}
		}
	}

	public int GetAllNewCount()
	{
		int count = 0;
		foreach (var category in propInfoDataList)
		{
			for (int index = 0; index < category.Value.Count; index++)
			{
				var data = category.Value[index];

				// Each row adds only its positive gap: possible 4 and in-field 1 add 3, while
				// possible 3 and in-field 5 add 0 rather than -2.
				count += Mathf.Max(data.possibleCount - data.inFieldCount, 0);
			}
		}

		return count;
	}

	/// <summary>
	/// Same clamped sum as GetAllNewCount, limited to one category; a category with no list gives
	/// 0.
	/// </summary>
	public int GetNewCount(IdentifierType itemType)
	{
		int count = 0;
		List<PropInfoData> list;
		if (propInfoDataList.TryGetValue(itemType, out list))
		{
			for (int i = 0; i < list.Count; ++i)
			{
				PropInfoData data = list[i];
				count += Mathf.Max(data.possibleCount - data.inFieldCount, 0);
			}
		}

		return count;
	}

	/// <summary>
	/// Returns how many of an item the avatar's current level allows. Types with no case here, such
	/// as BeautyShop, give 0, and so do FieldDeco, NamePlate and SpecialtyMaker, so their rows
	/// never add to new counts.
	/// </summary>
	public int PossibleCount(IdentifierType itemType, int itemRefID)
	{
		int avatarLevel = DataManager.Instance.GetMyAvatar().Level;
		int possibleCount = 0;
		switch (itemType)
		{
			case IdentifierType.Farm:
				{
					// Farm takes the largest MaxQty among FarmQty rows whose Lv is at or below the
					// avatar level, whatever itemRefID is. Rows (Lv 1, 2), (Lv 10, 4) and (Lv 20,
					// 6) at level 15 give 4.
					foreach (var farmQtyItem in BlueprintStorage.Instance.Tables.FarmQty.Records)
					{
						FarmQty refData = farmQtyItem.Value as FarmQty;
						if (refData.Lv <= avatarLevel)
						{
							if (possibleCount < refData.MaxQty)
							{
								possibleCount = refData.MaxQty;
							}
						}
					}
				}
				break;
			case IdentifierType.Tree:
				{
					Tree refData = BlueprintStorage.Instance.Tables.Tree[itemRefID];
					if (avatarLevel >= refData.LevLimit)
					{
						possibleCount = refData.QuantityMax;
					}
				}
				break;
			case IdentifierType.Ranch:
				{
					possibleCount = CalcPossibleCountByType(BlueprintStorage.Instance.GetRanchOpenValue(itemRefID), (short)avatarLevel);
				}
				break;
			case IdentifierType.Livestock:
				{
					// Livestock is capped by the record's Type, so all records sharing a Type
					// report the same limit.
					Livestock livestockRef = BlueprintStorage.Instance.Tables.Livestock[itemRefID];
					possibleCount = DataManager.Instance.GetLiveStockLimitCount(livestockRef.Type);
				}
				break;
			case IdentifierType.Factory:
				{
					possibleCount = CalcPossibleCountByType(BlueprintStorage.Instance.GetFactoryOpenValue(itemRefID), (short)avatarLevel);
				}
				break;
			case IdentifierType.FieldDeco:
			case IdentifierType.NamePlate:
			case IdentifierType.SpecialtyMaker:
				possibleCount = 0;
				break;
			case IdentifierType.Facility:
				{
					Facility refData = BlueprintStorage.Instance.Tables.Facility[itemRefID];
					if (avatarLevel >= refData.LevLimit)
					{
						possibleCount = refData.MaxQty;
					}
				}
				break;
			case IdentifierType.Shop:
				{
					Shop refData = BlueprintStorage.Instance.Tables.Shop[itemRefID];
					// Shop, Aquarium and Laboratory allow exactly one once LevLimit is reached,
					// and none before.
					possibleCount = refData.LevLimit <= avatarLevel ? 1 : 0;
				}
				break;
			case IdentifierType.Aquarium:
				{
					Aquarium refData = BlueprintStorage.Instance.Tables.Aquarium[itemRefID];
					possibleCount = refData.LevLimit <= avatarLevel ? 1 : 0;
				}
				break;
			case IdentifierType.Laboratory:
				{
					Laboratory refData = BlueprintStorage.Instance.Tables.Laboratory[itemRefID];
					possibleCount = refData.LevLimit <= avatarLevel ? 1 : 0;
				}
				break;
		}
		return possibleCount;
	}

	/// <summary>
	/// Counts entries whose level is at or below avatarLevel: levels 1, 5 and 12 at level 6 give 2,
	/// and an empty list gives 0.
	/// </summary>
	int CalcPossibleCountByType(List<BlueprintStorage.OpenLevelLimit> openList, short avatarLevel)
	{
		int cnt = 0;
		for (var i = 0; i < openList.Count; i++)
		{
			if (openList[i].level <= avatarLevel)
			{
				cnt++;
			}
		}
		return cnt;
	}

    /// <summary>
    /// Returns how many of the item are placed in the field, as reported by DataManager. Types with
    /// no case here, such as Shop and BeautyShop, give 0.
    /// </summary>
    public int InFieldCount(IdentifierType itemType, int itemRefID)
    {
        int inFieldCount = 0;
        switch (itemType)
        {
            case IdentifierType.Farm:
                inFieldCount = DataManager.Instance.GetFarmCount(itemRefID);
                break;
            case IdentifierType.Tree:
                inFieldCount = DataManager.Instance.GetTreeCount(itemRefID);
                break;
            case IdentifierType.Ranch:
                inFieldCount = DataManager.Instance.GetRanchCount(itemRefID);
                break;
            case IdentifierType.Livestock:
                {
                    // As in PossibleCount, livestock is counted by Type, so every record of that
                    // Type reports the same in-field number.
                    Livestock livestockRef = BlueprintStorage.Instance.Tables.Livestock[itemRefID];
                    inFieldCount = DataManager.Instance.GetLiveStockCount(livestockRef.Type);
                }
                break;
            case IdentifierType.Factory:
                inFieldCount = DataManager.Instance.GetFactoryCount(itemRefID);
                break;
            case IdentifierType.FieldDeco:
            case IdentifierType.NamePlate:
            case IdentifierType.SpecialtyMaker:
                inFieldCount = 0;
                break;
            case IdentifierType.Facility:
                inFieldCount = DataManager.Instance.GetFacilityCount(itemRefID);
                break;
            case IdentifierType.Aquarium:
                {
                    // Aquarium and Laboratory look up the record and count placements by its
                    // GroupID.
                    Aquarium refData = BlueprintStorage.Instance.Tables.Aquarium[itemRefID];
                    inFieldCount = DataManager.Instance.ExistAquarium(refData.GroupID);
                }
                break;
            case IdentifierType.Laboratory:
                {
                    Laboratory refData = BlueprintStorage.Instance.Tables.Laboratory[itemRefID];
                    inFieldCount = DataManager.Instance.ExistLaboratory(refData.GroupID);
                }
                break;
        }
        return inFieldCount;
	}

	/// <summary>
	/// Re-adds every tree without clearing first. Existing rows get fresh counts and keep their
	/// sort keys, and rows for new records are appended.
	/// </summary>
	public void RefreshTreeData()
	{
		foreach (var refer in BlueprintStorage.Instance.Tables.Tree.Records)
		{
			AddTree(refer.Value);
		}
	}

	/// <summary>
	/// The same refresh, run over every livestock record.
	/// </summary>
	public void RefreshLivestockData()
	{
		foreach (var refer in BlueprintStorage.Instance.Tables.Livestock.Records)
		{
			AddLivedstock(refer.Value);
		}
	}
}
