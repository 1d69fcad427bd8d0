using UnityEngine;

/// <summary>
/// An object that fades out of the way while it stands between the camera and the player: the
/// camera asks it to Hide every frame it is in the way, and it shows again once a frame passes
/// without that. A hidden one lets touches pass through it.
/// </summary>
public class VFXTransparent : MonoBehaviour
{
    protected bool hidden;
    private int hiddenAtFrame;

    public bool IsHidden()
    {
        return hidden;
    }

    public virtual void Hide()
    {
        hiddenAtFrame = Time.frameCount;
        if (!hidden)
        {
            hidden = true;
            ApplyVisible();
        }
    }

    protected virtual void LateUpdate()
    {
        if (hidden && Time.frameCount - hiddenAtFrame > 1)
        {
            hidden = false;
            ApplyVisible();
        }
    }

    protected void ApplyVisible()
    {
        Renderer r = GetComponent<Renderer>();
        if (r != null)
        {
            r.enabled = !hidden;
        }
    }
}
