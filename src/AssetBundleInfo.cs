/*
 * Serializable record of a bundle's name, hash, crc and size, with a parallel ota hash, crc and
 * size.
 */
using System;

[Serializable]
public struct AssetBundleInfo
{
	public string assetBundleName;

	public string hash;

	public uint crc;

	public long size;

	public int dependencyCount;

	public string otaHash;

	public uint otaCrc;

	public long otaSize;
}
