/*
 * Scene component for a farm plot. It stores which model to load, defers loading through
 * TraitDelayLoading starting from its "default" child, and when loading runs, builds the model
 * under itself. SetFarmState only records the crop flag and UpdateView applies it, so a state set
 * before the model exists is shown once it loads. Overlay mode is reapplied to a model that
 * arrives while overlay is already on.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class FarmObject : OverlayObject
{
  private int modelID;
  private string modelName;

  private GameObject modelObject;
  private bool hasCrop;
  // Use this for initialization
  void Start()
  {
    // Passes whether a model already exists, starting from the "default" child.
    this.GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
  }

  public void OnFreeResource()
  {
    // Overlay is switched off before the model is destroyed.
    if (overlayEnabled) {
      SetOverlayRenderMode(false);
    }
    if (modelObject != null)
    {
      ResourceHelper.DestroyFarm(modelID, modelObject);
    }
  }

  void OnDestroy()
  {
  }

  private void OnLoadResource()
  {
    LoadModelObject(modelID, modelName);
  }

  public void SetResourceInfo(int propRefID, string resName)
  {
    this.modelID = propRefID;
    this.modelName = resName;
  }

  /// <summary>
  /// Only stores the flag. UpdateView or a later model load applies it.
  /// </summary>
  public void SetFarmState(bool hasCrop)
  {
    this.hasCrop = hasCrop;
  }

  public void UpdateView()
  {
    // Does nothing before the model exists. LoadModelObject calls this again after loading.
    if(modelObject == null) return;

    // Expects the model to have "on" and "off" children. Transform.Find returns null otherwise,
    // and .gameObject would throw.
    modelObject.transform.Find("on").gameObject.SetActive(hasCrop);
    modelObject.transform.Find("off").gameObject.SetActive(!hasCrop);
  }

  void LoadModelObject(int refID, string resName)
  {
    modelObject = ResourceHelper.CreateFarm(refID, resName, transform);
    // Overlay may have been turned on before the model existed, so it is applied again to the new
    // model.
    if (overlayEnabled)
    {
      SetOverlayRenderMode(true);
    }
    UpdateView();
  }

  protected override void OnEnterOverlayRenderMode()
  {
    if (modelObject != null)
    {
      GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
    }
    return;
  }

  public override Vector3 GetCameraLookAtPosition()
  {
    // Falls back to this object's own position until the model is loaded.
    return modelObject != null ? modelObject.transform.position : transform.position;
  }

  public override Vector3 GetTargetLookAtPosition()
  {
    return GetCameraLookAtPosition();
  }
}
