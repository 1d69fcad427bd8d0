using System.Collections.Generic;

/// <summary>
/// Small helpers of the NPC agents.
/// </summary>
public static class NTUtils
{
	public static bool isNullOrEmpty<T>(List<T> list)
	{
		return list == null || list.Count == 0;
	}
}
