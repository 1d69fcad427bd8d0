using System;

/// <summary>
/// Values the game keeps on the device between runs, as PlayerLocalData stores them.
/// </summary>
public interface LocalSavingProperty
{
	void SetShopUpdateTime(string id, DateTime time);
}
