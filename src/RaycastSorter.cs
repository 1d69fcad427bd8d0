#region using

using System.Collections;
using UnityEngine;

#endregion

/// <summary>
/// Provides comparison based raycast hit sorter.
/// </summary>
public class RaycastSorter : IComparer
{
    /// <summary>
    /// Sorts raycast hits from nearest to farthest. Both arguments must be boxed RaycastHit values,
    /// or the cast throws.
    /// </summary>
    public RaycastSorter()
    {
    }
    /// <summary>
    /// Compares the specified a and b.
    /// </summary>
    /// <param name="a">The a.</param>
    /// <param name="b">The b.</param>
    public int Compare(object a, object b)
    {
        var r1 = (RaycastHit) a;
        var r2 = (RaycastHit) b;
        return r1.distance.CompareTo(r2.distance);
    }
}
