using UnityEngine;

/// <summary>
/// The state of PosVariable that its other half reads.
/// </summary>
public partial class PosVariable
{
    private Vector2 logicPos;
    private float height;
}
