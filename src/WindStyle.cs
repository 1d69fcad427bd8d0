using System;
using UnityEngine;

/// <summary>
/// One kind of wind in a sky's wind cycle: how long it blows (random between durationRange.x and
/// .y seconds) and how often it is picked against the other non-calm styles (weight).
/// </summary>
[Serializable]
public class WindStyle
{
    public WindPresets preset;
    public Vector2 durationRange;
    public float weight;
}
