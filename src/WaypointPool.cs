/*
 * Tracks wander waypoints by group and hands each one out only while it is free. Add gives each
 * waypoint a pool-wide waypointID, records it in its group's ID set and puts it in the group's
 * free set for its level. GetRandom and Get take a waypoint out of the free set when they return
 * it, and Release puts it back. Interior groups are keyed with an "I5_"-style prefix while outdoor
 * groups use the bare name, which is how ClearInterior and the lookups pick groups.
 */
using System.Collections.Generic;
using UnityEngine;

public class Waypoints
{
    /// <summary>
    /// Key assigned by the pool and unique across all groups; id below is the caller's own id,
    /// which Get and IsWaypointInGroup match on.
    /// </summary>
    public int waypointID;
    public int interiorRefID;
    public int id;
    /// <summary>
    /// Index into the group's free-set list, so it must stay below MaxLevel; Add always starts it
    /// at 0.
    /// </summary>
    public int level;
    public List<Vector3> data;
    public bool invalid;
}

/// <summary>
/// 마을 전체, 개별 방, 선행도시에서 NPC 및 동물들의 Wander 시 목적지로 사용되는 waypoint 모음
/// Wandering waypoint is defined as keyword "path" in game table.
/// From that, tools will convert and classify waypoint.
/// </summary>
public class WaypointPool
{
    private const int MaxLevel = 5;

    private Dictionary<int, Waypoints> waypoints = new Dictionary<int, Waypoints>();
    /// <summary>
    /// Every waypoint added to a group, whether free or taken; Release uses it to find a waypoint's
    /// group.
    /// </summary>
    private Dictionary<string, HashSet<int>> groupIDSet = new Dictionary<string, HashSet<int>>();
    /// <summary>
    /// Per group, one set of currently free waypointIDs per level; taking a waypoint removes it
    /// only from here.
    /// </summary>
    private Dictionary<string, List<HashSet<int>>> groupFreeSet = new Dictionary<string, List<HashSet<int>>>();

    /// <summary>
    /// Clear does not reset this, so IDs keep growing across clears.
    /// </summary>
    private int nextID = 1;

    public void Clear()
    {
        waypoints.Clear();
        groupIDSet.Clear();
        groupFreeSet.Clear();
    }

    public void ClearInterior(int interiorRefID)
    {
        var prefix = GetWaypointGroupPrefix(interiorRefID);

        List<string> erased = new List<string>();
        foreach (var pair in groupIDSet)
        {
            // The trailing underscore stops "I1_" from matching "I12_path". For interiorRefID 0
            // the empty prefix matches every group, so everything is cleared.
            if (pair.Key.StartsWith(prefix))
            {
                foreach (var id in pair.Value)
                {
                    waypoints.Remove(id);
                }
                erased.Add(pair.Key);
            }
        }

        // Keys are removed after the scan because removing from a dictionary while enumerating it
        // throws.
        foreach (var id in erased)
        {
            groupIDSet.Remove(id);
            groupFreeSet.Remove(id);
        }
    }

    public void Add(string groupID, int interiorRefID, int id, List<Vector3> data)
    {
        var prefix = GetWaypointGroupPrefix(interiorRefID);
        if (!string.IsNullOrEmpty(prefix))
        {
            // Interior 5 with group "path" is stored as "I5_path", while outdoor groups keep their
            // name.
            groupID = prefix + groupID;
        }

        var waypoint = new Waypoints { waypointID = nextID++, interiorRefID = interiorRefID, id = id, level = 0, data = data };

        HashSet<int> idSet;
        if (!groupIDSet.TryGetValue(groupID, out idSet))
        {
            idSet = new HashSet<int>();
            groupIDSet.Add(groupID, idSet);
        }

        idSet.Add(waypoint.waypointID);
        AddToFreeSet(groupID, waypoint);
        waypoints.Add(waypoint.waypointID, waypoint);
    }

    private void AddToFreeSet(string groupID, Waypoints waypoint)
    {
        List<HashSet<int>> freeSet;
        if (!groupFreeSet.TryGetValue(groupID, out freeSet))
        {
            freeSet = new List<HashSet<int>>(MaxLevel);
            for (int i = 0; i < MaxLevel; i++)
            {
                freeSet.Insert(i, new HashSet<int>());
            }
            groupFreeSet.Add(groupID, freeSet);
        }
        freeSet[waypoint.level].Add(waypoint.waypointID);
    }

    /// <summary>
    /// Puts a taken waypoint back into its group's free set at its level. An unknown ID does
    /// nothing, and releasing twice is harmless because the set ignores duplicates.
    /// </summary>
    public void Release(int waypointID)
    {
        foreach (var pair in groupIDSet)
        {
            if (pair.Value.Contains(waypointID))
            {
                AddToFreeSet(pair.Key, waypoints[waypointID]);
                return;
            }
        }
    }

    public bool IsWaypointInGroup(int waypointID, int interiorRefID, List<string> groupIDs, int id)
    {
        foreach (var pair in groupIDSet)
        {
            var prefix = GetWaypointGroupPrefix(interiorRefID);
            if (!string.IsNullOrEmpty(groupIDs.Find(groupID => prefix + groupID == pair.Key) ) &&
                pair.Value.Contains(waypointID))
            {
                // An id of 0 accepts any waypoint in the group, and membership is checked whether
                // or not the waypoint is currently free.
                if (id != 0)
                {
                    return waypoints[waypointID].id == id;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Weights each free set by its size. The first pass builds running totals, so free sets of 3
    /// and 2 give [3, 5], and r from 0 to 4 lands in the first set below 3 and in the second
    /// otherwise. Both passes walk the dictionary in the same order with no change in between, so
    /// index lines up with the totals.
    /// </summary>
    public bool GetRandom(int interiorRefID, List<string> groupIDs, int level, bool validOnly, out Waypoints waypoint)
    {
        var groupPrefix = GetWaypointGroupPrefix(interiorRefID);

        List<int> indices = new List<int>();
        int total = 0;
        foreach (var pair in groupFreeSet)
        {
            if (groupIDs.Exists(groupID => groupPrefix + groupID == pair.Key))
            {
                for (int i = 0; i <= Mathf.Min(level, pair.Value.Count - 1); i++)
                {
                    var set = pair.Value[i];
                    if (set.Count > 0)
                    {
                        total += set.Count;
                        indices.Add(total);
                    }
                }
            }
        }

        int r = Random.Range(0, total);
        int index = 0;
        foreach (var pair in groupFreeSet)
        {
            if (groupIDs.Exists(groupID => groupPrefix + groupID == pair.Key))
            {
                for (int i = 0; i <= Mathf.Min(level, pair.Value.Count - 1); i++)
                {
                    var idSet = pair.Value[i];
                    if (idSet.Count > 0)
                    {
                        if (r < indices[index])
                        {
                            // If every waypoint in the chosen set is invalid, the loop moves on.
                            // Each later set also has r below its larger total, so later sets act
                            // as fallback, but earlier sets are never tried.
                            if (validOnly)
                            {
                                var list = new List<int>(idSet);
                                list.Shuffle();
                                foreach (var id in list)
                                {
                                    if (!waypoints[id].invalid)
                                    {
                                        idSet.Remove(id);
                                        waypoint = waypoints[id];
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                // A uniform pick within a set chosen with probability count/total
                                // gives each free waypoint a 1/total chance.
                                int idIndex = Random.Range(0, idSet.Count);
                                int j = 0;
                                foreach (var id in idSet)
                                {
                                    if (j == idIndex)
                                    {
                                        idSet.Remove(id);
                                        waypoint = waypoints[id];
                                        return true;
                                    }
                                    j++;
                                }
                            }
                        }
                        index++;
                    }
                }
            }
        }

        waypoint = null;
        return false;
    }

    public bool Get(int interiorRefID, List<string> groupIDs, int level, int id, out Waypoints waypoint)
    {
        var groupPrefix = GetWaypointGroupPrefix(interiorRefID);

        foreach (var pair in groupFreeSet)
        {
            if (groupIDs.Exists(groupID => groupPrefix  +groupID == pair.Key))
            {
                // Searches from the highest allowed level, capped at MaxLevel - 1, down to 0 and
                // ignores the invalid flag.
                for (int i = Mathf.Min(level, pair.Value.Count - 1); i >= 0; i--)
                {
                    var idSet = pair.Value[i];
                    foreach (var wpID in idSet)
                    {
                        var wp = waypoints[wpID];
                        if (wp.id == id)
                        {
                            waypoint = wp;
                            // Removing while enumerating works here only because the method
                            // returns right away.
                            idSet.Remove(wpID);
                            return true;
                        }
                    }
                }
            }
        }

        waypoint = null;
        return false;
    }

    private bool IsValidPoint(bool isOutdoor, Vector3 point)
    {
        // Only x and y of the point are used; a missing cell counts as valid and an occupied one
        // as not.
        var grid = ManagerBase<GridSystem>.Instance.GetGrid(isOutdoor, MathFunctions.GetGridPosByLogicPos(new Vector2(point.x, point.y)));
        if (grid != null && grid.HasOccupant())
            return false;

        return true;
    }

    /// <summary>
    /// Only outdoor waypoints are checked; only the first, middle and last points are tested.
    /// </summary>
    public void CheckValidityAll(int interiorRefID)
    {
        if (interiorRefID != 0)
            return;

        foreach (var waypoint in waypoints)
        {
            var count = waypoint.Value.data.Count;
            if (waypoint.Value.interiorRefID != interiorRefID || count == 0)
            {
                continue;
            }
            else if (count == 1)
            {
                waypoint.Value.invalid = !IsValidPoint(true, waypoint.Value.data[0]);
            }
            else if (count == 2)
            {
                waypoint.Value.invalid = !(IsValidPoint(true, waypoint.Value.data[0]) && IsValidPoint(true, waypoint.Value.data[1]));
            }
            else
            {
                // With 5 points, indices 0, 2 and 4 are tested; with 4 points, 0, 2 and 3. Flags
                // are recomputed on each call, so a waypoint can become valid again, while empty
                // waypoints keep their old flag.
                waypoint.Value.invalid = !(IsValidPoint(true, waypoint.Value.data[0]) && IsValidPoint(true, waypoint.Value.data[count / 2]) && IsValidPoint(true, waypoint.Value.data[count - 1]));
            }
        }
    }

    private static string GetWaypointGroupPrefix(int interiorRefID)
    {
        return interiorRefID == 0 ? string.Empty : string.Format("I{0}_", interiorRefID.ToString());
    }
}
