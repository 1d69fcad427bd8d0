using UnityEngine;

public abstract partial class TutorialBase
{
    /// <summary>
    /// Where the player stands when the game starts into this tutorial: by default the town's
    /// origin, facing north. A tutorial with its own spot declares its own.
    /// </summary>
    public virtual bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }
}
