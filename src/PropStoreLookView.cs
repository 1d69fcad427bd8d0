/*
 * Drives the UI manager's 3D preview of a store item. Each Show method clears the manager's
 * propStoreViewRT, starts the preview that matches the blueprint type and passes the rotation flag
 * to OnDragPropStoreLookView. HidePropView turns that flag off and stops the preview. OnDrag and
 * OnPress are touch callbacks that spin the previewed object or toggle the flag while
 * blockDragMode is false, so they depend on the last Show call.
 */
using System;
using UnityEngine;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class PropStoreLookView : MonoBehaviour 
{
    /// <summary>
    /// Reset by every Show call; only ShowFurnitureView can set it to true.
    /// </summary>
    private bool blockDragMode = false;

    public void ShowPropView(Blueprint.Artifact artifactRef, bool isBlockView = false)
    {
        // Cleared before the null check, so a null blueprint still drops the previous render
        // texture reference without starting a new preview.
        ManagerBase<UIManager>.Instance.propStoreViewRT = null;
        blockDragMode = false;
        
        if (artifactRef != null)
        {
            ManagerBase<UIManager>.Instance.StartPropStoreLookView(artifactRef, isBlockView);
            ManagerBase<UIManager>.Instance.OnDragPropStoreLookView(true);
        }
    }

    public void ShowSpecialtyView(Blueprint.Specialty specialtyRef)
    {
        ManagerBase<UIManager>.Instance.propStoreViewRT = null;
        blockDragMode = false;

        if (specialtyRef != null)
        {
            ManagerBase<UIManager>.Instance.StartSpecialtyStoreLookView(specialtyRef);
            ManagerBase<UIManager>.Instance.OnDragPropStoreLookView(true);
        }
    }

    public void ShowFurnitureView(Blueprint.Furniture furnitureRef)
    {
        ManagerBase<UIManager>.Instance.propStoreViewRT = null;

        // Wallpaper and linoleum previews cannot be rotated; this flag also makes OnDrag and
        // OnPress ignore input until another preview is shown.
        blockDragMode = furnitureRef != null && (furnitureRef.Type == Blueprint.FurnitureType.Wallpaper || furnitureRef.Type == Blueprint.FurnitureType.Linoleum);
        if (furnitureRef != null)
        {
            ManagerBase<UIManager>.Instance.StartFurnitureLookView(furnitureRef);
            // Wallpaper and linoleum previews start with the flag off; every other furniture type
            // starts with it on.
            ManagerBase<UIManager>.Instance.OnDragPropStoreLookView(!blockDragMode);
        }
    }

    public void HidePropView()
    {
        // The flag is turned off before the preview is stopped, so the manager gets no rotation
        // request for a preview that is going away.
        ManagerBase<UIManager>.Instance.OnDragPropStoreLookView(false);
        ManagerBase<UIManager>.Instance.StopPropStoreLookView();
    }

    void OnDrag()
    {
        if (blockDragMode)
            return;

        // Horizontal finger movement becomes a turn about the vertical axis: a delta.x of 5
        // rotates the object by Vector3.down * 5, that is -5 degrees about Y.
        float y = UICamera.currentTouch.delta.x;
        GameObject cam = ManagerBase<UIManager>.Instance.propStoreCam;
        if (cam != null)
        {
            Transform obj = cam.transform.FindChild("Prop");
            obj.Rotate(Vector3.down * y);
        }
    }

    void OnPress(bool isPressed)
    {
        if (blockDragMode)
            return;

        // The manager gets the inverse of the press state: false while a finger is held down and
        // true again on release.
        ManagerBase<UIManager>.Instance.OnDragPropStoreLookView(!isPressed);
    }
}
