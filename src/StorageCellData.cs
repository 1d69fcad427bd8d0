/*
 * Holds one storage cell's item data: its index, item reference, bundle number, texture name, used
 * count and total, storage type and package mode, all filled by the constructor.
 */
using System;
using UnityEngine;

public class StorageCellData : IReuseCellData
{
	#region public
	public StorageCellData(int index, int refID, int bundleNumber, string textureName,
		int usedCount, int unusedCount, StorageType storageType, bool packageMode = false)
	{
		this.Index = index;
		this.RefID = refID;
		this.BundleNumber = bundleNumber;
		this.TextureName = textureName;
		this.UsedCount = usedCount;
		// The total is stored as used plus unused, so 3 used and 2 unused give TotalCount 5. Later
		// changes to UsedCount do not update it.
		this.TotalCount = usedCount + unusedCount;
		this.StorageType = storageType;
        this.PackageMode = packageMode;
	}
	#endregion

	public int Index { get; set; }

	public int RefID { get; private set; }

	public int BundleNumber { get; private set; }

	public string TextureName { get; private set; }

	public int UsedCount { get; set; }		// 开垦量

	public int AvatarUsedCount { get; private set; }		// 矮男人

	public int MannequinUsedCount { get; private set; }		// 木模型

	public int TotalCount { get; private set; }			// 总量（未开垦+开垦）

	public StorageType StorageType { get; private set; }

    public bool PackageMode { get; private set; }
}
