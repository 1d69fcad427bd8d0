/*
 * Storage, category and ranking tab enums; UIRankingTab's None is -1, so Fame is 0.
 */
using UnityEngine;
using System.Security.Cryptography;


public enum StorageType
{
	Crop,
	Stuff,
	Equipment,
	Furniture,
	Ticket,
}

public enum UIAllCategoryTab
{
	Cloth,
	Furniture,
	Field,
}

public enum UIRankingTab
{
	None = -1,
	Fame,
	FameHall,
	DailyRanking,
	TotalRanking,
}
