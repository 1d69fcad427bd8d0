using UnityEngine;

/// <summary>
/// The state of GameObjectVariable that its other half reads.
/// </summary>
public partial class GameObjectVariable
{
    private GameObject obj;
}
