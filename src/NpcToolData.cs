/*
 * Holds an NPC id with its waypoint group and level.
 */
using UnityEngine;

public class NpcToolData {
	public int id;
	public string waypointGroup;
	public int waypointLevel;
}
