/*
 * Holds the model of one furniture prop: SetResourceInfo records which model to load,
 * OnLoadResource creates it under this object, and OnFreeResource turns overlay off and destroys
 * it. Overlay and grid occupancy may be requested before the model exists; both are remembered and
 * applied once the model loads.
 */
using UnityEngine;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class FurnitureObject : OverlayObject
{
    private int bundleNumber;
    private int modelID;
    private string modelName;
    protected GameObject modelObject;
    private bool gridOccupied;

    private void Start()
    {
        // TraitDelayLoading is given the default child and whether the model is already loaded.
        this.GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
    }

    public string GetModelName()
    {
        return this.modelName;
    }

    public void OnFreeResource()
    {
        // Overlay is switched off before the model is released.
        if (overlayEnabled)
        {
            SetOverlayRenderMode(false);
        }

        if (this.modelObject != null)
        {
            ResourceHelper.DestroyFurniture(this.modelID, this.modelObject);
        }
    }

    private void OnDestroy()
    {
    }

    public void SetResourceInfo(int bundleNumber, int propRefID, string resName)
    {
        this.bundleNumber = bundleNumber;
        this.modelID = propRefID;
        this.modelName = resName;
    }

    protected virtual void OnLoadResource()
    {
        this.modelObject = ResourceHelper.CreateFurniture(
            this.bundleNumber, 
            this.modelID,
            this.modelName, 
            transform);

        // Re-applies state requested before the model existed: overlay rendering and sub-grid
        // occupancy.
        if (overlayEnabled)
        {
            SetOverlayRenderMode(true);
        }

        if (gridOccupied)
        {
            SetGridOccupied();
        }
    }

    protected override void OnEnterOverlayRenderMode()
    {
        if (modelObject != null)
        {
            GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
        }
    }

    public void SetGridOccupied()
    {
        // The flag is set even without a model so OnLoadResource can apply it later; only a model
        // carrying PropSubGrids touches the grid.
        gridOccupied = true;
        if (modelObject != null)
        {
            PropSubGrids propSubGrids = modelObject.GetComponent<PropSubGrids>();
            if (propSubGrids != null)
            {
                ManagerBase<GridSystem>.Instance.SetOccupied(isOutdoor, propSubGrids);
            }
        }
    }

    public void UnsetGridOccupied()
    {
        gridOccupied = false;
        if (modelObject != null)
        {
            PropSubGrids propSubGrids = modelObject.GetComponent<PropSubGrids>();
            if (propSubGrids != null)
            {
                ManagerBase<GridSystem>.Instance.UnsetOccupied(isOutdoor, propSubGrids);
            }
        }
    }

    public TraitPropActionPoint GetTraitPropActionPoint()
    {
        if (modelObject != null)
        {
            return this.modelObject.GetComponent<TraitPropActionPoint>();
        }
        return null;
    }
}
