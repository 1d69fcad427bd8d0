using UnityEngine;

/// <summary>
/// Angles of characters.
/// </summary>
public static partial class MathFunctions
{
    /// <summary>
    /// The yaw that turns a character toward a logic position.
    /// </summary>
    public static float GetTargetAngle(PhysicalObject character, Vector2 targetLogicPos)
    {
        return GetTargetAngle(character.currentPosition, targetLogicPos);
    }
}
