using System.Collections.Generic;

/// <summary>
/// Helpers on lists.
/// </summary>
public static class ListExtensions
{
	/// <summary>
	/// Puts the items in a random order, each order equally likely.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; --i)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}
}
