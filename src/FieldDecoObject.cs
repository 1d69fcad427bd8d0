/*
 * Scene component for a field decoration. It stores the bundle, ref ID, name and async flag, and
 * when loading runs, builds the model either synchronously or through an async request. Requests
 * that arrive before the model exists (overlay, grid occupancy) are remembered and replayed in
 * SetupModelObject, together with the current environment lighting. A pending async load is
 * tracked by ID so that freeing the object can cancel it.
 */
using UnityEngine;
using QuavaRix;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class FieldDecoObject : OverlayObject
{
  int bundleNumber;
  int modelID;
  string modelName;
   
  GameObject modelObject;
  bool modelAsyncLoad;
  /// <summary>
  /// Remembers that occupancy was requested, so SetupModelObject can mark the model's PropGrids
  /// once it arrives.
  /// </summary>
  bool gridOccupied;
  /// <summary>
  /// A value of 0 means no async load is pending. It is set by the async request and cleared in its
  /// callback.
  /// </summary>
  long asyncOpID;

  /// <summary>
  /// Found on the model lazily in ApplyLuminance and then reused.
  /// </summary>
  private VFXLight vfxLight;
  private VFXGlow vfxGlow;

  // Use this for initialization
  void Start()
  {
    this.GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
  }

  public void OnFreeResource()
  {
    if(overlayEnabled) {
      SetOverlayRenderMode(false);
    }
    if(modelObject != null)
    {
      ResourceHelper.DestroyFieldDeco(modelID, modelObject);
    }

    // Cancels a pending load so that no model is set up after the object has been freed.
    if(asyncOpID != 0)
    {
      ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);
    }
  }
  
  void OnDestroy()
  {
  }

  public void SetResourceInfo(int bundleNumber, int propRefID, string resName, bool asyncLoad=false)
  {
    this.bundleNumber = bundleNumber;
    this.modelID = propRefID;
    this.modelName = resName;
    this.modelAsyncLoad = asyncLoad;
  }

  private void OnLoadResource()
  {
    // Loads asynchronously only when both the platform supports it and the ref asks for it.
    // Otherwise the model is created immediately.
    if(GameConfig.IsSupportedAsyncLoading() && modelAsyncLoad) {
      asyncOpID = ResourceHelper.CreateFieldDecoAsync(bundleNumber, modelID, modelName, this.transform, GOAction<GameObject>.New(gameObject).OnLive(new Core.Action<GameObject>((GameObject model)=>{
        // Clears the pending-operation marker first, so OnFreeResource will not try to cancel a
        // finished load.
        asyncOpID = 0;
        SetupModelObject(model);
      })));
    }
    else {
      SetupModelObject(ResourceHelper.CreateFieldDeco(bundleNumber, modelID, modelName, this.transform));
    }
  }

  /// <summary>
  /// Shared by the sync and async paths. It replays overlay and grid occupancy requested before the
  /// model existed.
  /// </summary>
  void SetupModelObject(GameObject go)
  {
    modelObject = go;
    if(overlayEnabled)
    {
      SetOverlayRenderMode(true);
    }
    if(gridOccupied)
    {
      SetGridOccupied();
    }

    EnvironmentSetting setting = GameManager.Scene.EnvironmentController.currentSetting;
    // New models take the current environment's lighting, matching decorations that were lit
    // earlier.
    ApplyLuminance(setting.pointLightLuminance, setting.glowLuminance);
  }

  protected override void OnEnterOverlayRenderMode()
  {
    if (modelObject != null)
    {
      GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
    }
    return;
  }

  public void SetGridOccupied()
  {
    // The flag is set even without a model. The model's PropGrids are marked only if it has that
    // component.
    gridOccupied = true;
    if(modelObject != null)
    {
      PropGrids propGrids = modelObject.GetComponent<PropGrids>();
      if(propGrids != null)
      {
        ManagerBase<GridSystem>.Instance.SetOccupied(isOutdoor, propGrids);
      }
    }
  }

  public void UnsetGridOccupied()
  {
    gridOccupied = false;
    if(modelObject != null)
    {
      PropGrids propGrids = modelObject.GetComponent<PropGrids>();
      if(propGrids != null)
      {
        ManagerBase<GridSystem>.Instance.UnsetOccupied(isOutdoor, propGrids);
      }
    }
  }

  public TraitPropActionPoint GetTraitPropActionPoint()
  {
    if(modelObject != null)
    {
      return modelObject.GetComponent<TraitPropActionPoint>();
    }
    return null;
  }

  public void ApplyLuminance(float pointLightValue, float glowValue)
  {
    if(modelObject != null)
    {
      // Each VFX component is looked up once and enabled when first found. If the model lacks one,
      // the lookup repeats on every call.
      if(vfxLight == null)
      {
        vfxLight = modelObject.GetComponent<VFXLight>();
        if(vfxLight != null)
        {
          vfxLight.enabled = true;
        }
      }

      if (vfxGlow == null)
      {
        vfxGlow = modelObject.GetComponent<VFXGlow>();
        if (vfxGlow != null)
        {
          vfxGlow.enabled = true;
        }
      }

      if(vfxLight != null)
      {
        vfxLight.UpdateRatio(pointLightValue);
      }
      if(vfxGlow != null)
      {
        vfxGlow.UpdateRatio(glowValue);
      }
    }
  }
}
