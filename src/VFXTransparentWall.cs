using UnityEngine;

/// <summary>
/// An interior wall that hides itself while it stands between the camera and the room: its
/// forward direction (turned by forwardEulerOffset) points into the room, so the wall is hidden
/// when that direction goes the same way as the camera looks.
/// </summary>
public class VFXTransparentWall : VFXTransparent
{
    public Vector3 forwardEulerOffset;

    private bool dirty = true;

    public override void Hide()
    {
        hidden = true;
        ApplyVisible();
    }

    /// <summary>
    /// Takes the offset and the hidden state of the given wall.
    /// </summary>
    public void Restore(VFXTransparentWall source)
    {
        forwardEulerOffset = source.forwardEulerOffset;
        hidden = source.hidden;
        SetDirty();
    }

    /// <summary>
    /// Asks for the visibility to be applied again on the next frame (e.g. after a material
    /// change).
    /// </summary>
    public void SetDirty()
    {
        dirty = true;
    }

    protected override void LateUpdate()
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return;
        }
        Vector3 forward = transform.rotation * Quaternion.Euler(forwardEulerOffset) * Vector3.forward;
        bool hide = Vector3.Dot(forward, camera.transform.forward) > 0f;
        if (hide != hidden || dirty)
        {
            hidden = hide;
            dirty = false;
            ApplyVisible();
        }
    }
}
