using UnityEngine;

/// <summary>
/// An object that stands on the town field or in an interior (fish, animals, letters, parcels,
/// buildings, construction scenes, ...): a PhysicalObject whose logic position drives its
/// transform.
/// </summary>
public class FieldObject : PhysicalObject
{
    /// <summary>
    /// Steps the physics with smoothing: height, direction and transform ease to their targets.
    /// </summary>
    public void UpdatePhysics()
    {
        UpdatePhysics(true);
    }

    /// <summary>
    /// Turns the object to face the given grid direction at once.
    /// </summary>
    public void SetDirection(QuavaRix.Blueprint.Direction direction)
    {
        SetAngle(MathFunctions.GetAngleFromDirection(direction));
    }

    /// <summary>
    /// The grid direction the object faces now.
    /// </summary>
    public QuavaRix.Blueprint.Direction GetDirection()
    {
        return MathFunctions.GetDirectionFromAngle(currentAngle);
    }
}
