/*
 * Tracks whether overlay rendering is on and routes each switch to virtual enter and leave hooks.
 * The base enter hook does nothing, while leaving hands the object and layer pairs recorded in
 * originalLayers back to GOHelper.
 */
using System.Collections.Generic;
using UnityEngine;

public class OverlayObject : FieldObject
{
    protected List<KeyValuePair<GameObject, int>> originalLayers;
    protected bool overlayEnabled = false;

    public void SetOverlayRenderMode(bool on)
    {
        overlayEnabled = on;

        if (on)
            OnEnterOverlayRenderMode();
        else
            OnLeaveOverlayRenderMode();
    }

    protected virtual void OnEnterOverlayRenderMode()
    {
    }

    protected virtual void OnLeaveOverlayRenderMode()
    {
        if (originalLayers != null && originalLayers.Count > 0)
        {
            GOHelper.DisableOverlayRendering(originalLayers);
        }
    }
}
