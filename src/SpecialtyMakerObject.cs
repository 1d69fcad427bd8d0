/*
 * Loads and animates the scene model of a specialty maker. SetResourceInfo records which model to
 * build and which controller it belongs to. OnLoadResource creates the model, synchronously or
 * asynchronously, and passes it to SetupModelObject. That method finds the model's Animation,
 * starts or stops the process animation from the controller's FinishAt time, reapplies any pending
 * grid occupancy, notifies the controller and applies the current environment luminance. Starting
 * production plays the start clip and then produce, and stopping plays end and then idle01, with
 * the animate flag making one transition wait for the other.
 */
using System.Collections;
using UnityEngine;
using Core;
using QuavaRix.Blueprint;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class SpecialtyMakerObject : OverlayObject {
    private int bundleNumber;
    private int modelID;
    private string modelName;
    private GameObject modelObject;
    private bool modelAsyncLoad;
    private Animation processAnim;
    /// <summary>
    /// Remembered so SetupModelObject can apply occupancy that was requested before the model
    /// existed.
    /// </summary>
    private bool gridOccupied = false;
    /// <summary>
    /// Nonzero only while an async load is pending; the load callback resets it and OnFreeResource
    /// cancels it.
    /// </summary>
    private long asyncOpID = 0;
    /// <summary>
    /// Set by UnsetGridOccupied and cleared by SetGridOccupied; while true, PlayProcessAnim does
    /// nothing.
    /// </summary>
    private bool offAnim = false;

    /// <summary>
    /// Last state accepted by PlayProcessAnim; OnEnable replays it and StopProduceAnim uses it to
    /// skip the end clip.
    /// </summary>
    private bool animActive;
    /// <summary>
    /// True while a start or end clip is running, so a second coroutine waits instead of cutting it
    /// off.
    /// </summary>
    private bool animate;
    private long ctrlId = 0;
    private VFXLight vfxLight;
    private VFXGlow vfxGlow;

    /// <summary>
    /// Member names are passed through ToString as clip names, so they must match the clips on the
    /// model's Animation.
    /// </summary>
    enum animType {
        idle01,
        start,
        produce,
        end,
    }

    void Start() {
        this.GetComponent<TraitDelayLoading>().Begin(this.transform.Find("default"),
            this.modelObject != null);
    }

    /// <summary>
    /// Leaves overlay mode before the model is destroyed, then cancels any pending async load.
    /// </summary>
    public void OnFreeResource() {
        if(this.overlayEnabled) {
            this.SetOverlayRenderMode(false);
        }
        if(this.modelObject != null) {
            ResourceHelper.DestroyFieldDeco(modelID, modelObject);
        }
        if(this.asyncOpID != 0) {
            ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
        }
    }

    void OnDestroy() {
    }

    /// <summary>
    /// Unity stops coroutines when an object is deactivated and PlayProcessAnim refuses while
    /// inactive, so the last requested state is replayed on enable.
    /// </summary>
    void OnEnable() {
        this.PlayProcessAnim(this.animActive);
    }

    public void SetResourceInfo(int bundleNumber, int propRefID, string resName, long specialtyId, bool asyncLoad = false) {
        this.bundleNumber = bundleNumber;
        this.modelID = propRefID;
        this.modelName = resName;
        this.modelAsyncLoad = asyncLoad;
        this.ctrlId = specialtyId;
    }

    void OnLoadResource() {
        // The async path needs both the config support and the caller's asyncLoad flag; otherwise
        // the model is created and set up immediately.
        if(GameConfig.IsSupportedAsyncLoading() && modelAsyncLoad) {
            this.asyncOpID = ResourceHelper.CreateFieldDecoAsync(this.bundleNumber, this.modelID, this.modelName, 
                this.transform, GOAction<GameObject>.New(this.gameObject).OnLive((go) => {
                    // Reset before setup so a later OnFreeResource does not cancel an operation
                    // that has already finished.
                    this.asyncOpID = 0;
                    this.SetupModelObject(go);
                }));
        } else {
            this.SetupModelObject(
                ResourceHelper.CreateFieldDeco(this.bundleNumber, this.modelID, this.modelName, 
                    this.transform));
        }
    }

    void SetupModelObject(GameObject go) {
        this.modelObject = go;

        // Overlay mode may have been switched on before the model existed, so it is applied to the
        // new model here.
        if(this.overlayEnabled) {
            this.SetOverlayRenderMode(true);
        }

        SpecialtyMakerController ctrl = SpecialtyMakerManager.Instance.FindController(ctrlId);

        var root = this.modelObject.transform.Find("DRT/SKEL");
        if(root != null) {
            this.processAnim = root.GetComponent<Animation>();
            if(this.processAnim != null && ctrl != null) {
                // If FinishAt is later than the network time, production is still running and
                // start then produce is played; otherwise the end path runs, which does nothing on
                // a fresh object because animActive is still false.
                this.PlayProcessAnim(ctrl.GetData().FinishAt > NetworkManager.Instance.Now);
            }
        }

        if(this.gridOccupied) {
            this.SetGridOccupied();
        }

        if(ctrl != null) {
            ctrl.ShowHandPossible();
            ctrl.SpawnHander();
        }

        // view state setup
        WidgetHolder tempWidgetHolder = GOHelper.GetComponent<WidgetHolder>(this.modelObject);

        // Only the first MeshRenderer found in the children gets a TraitVisibility component.
        MeshRenderer tempMeshRanderer = this.modelObject.GetComponentInChildren<MeshRenderer>();
        if (tempMeshRanderer != null) {
            GOHelper.GetComponent<TraitVisibility>(tempMeshRanderer.gameObject);
        }

        // environment setup
        var setting = GameManager.Scene.EnvironmentController.currentSetting;
        this.ApplyLuminance(setting.pointLightLuminance, setting.glowLuminance);
    }

    protected override void OnEnterOverlayRenderMode() {
        if(this.modelObject != null) {
            GOHelper.EnableOverlayRendering(this.modelObject, ref this.originalLayers);
        }
    }

    /// <summary>
    /// Occupying the grid also allows the process animation to play again.
    /// </summary>
    public void SetGridOccupied() {
        this.gridOccupied = true;
        this.offAnim = false;

        if(this.modelObject != null) {
            PropGrids grids = this.modelObject.GetComponent<PropGrids>();
            if(grids != null) {
                GridSystem.Instance.SetOccupied(this.isOutdoor, grids);
            }
        }
    }

    public void UnsetGridOccupied() {
        this.gridOccupied = false;
        this.offAnim = true;

        if(this.modelObject != null) {
            PropGrids grids = this.modelObject.GetComponent<PropGrids>();
            if(grids != null) {
                GridSystem.Instance.UnsetOccupied(this.isOutdoor, grids);
            }
        }
    }

    public TraitPropActionPoint GetTraitPropActionPoint() {
        if(this.modelObject != null) {
            return this.modelObject.GetComponent<TraitPropActionPoint>();
        }
        return null;
    }

    /// <summary>
    /// Returns early until the model exists; the VFX components are looked up and enabled on the
    /// first call that finds them, and every call then updates their ratios.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue) {
        if (this.modelObject == null) {
            return;
        }

        if (this.vfxLight == null) {
            this.vfxLight = this.modelObject.GetComponent<VFXLight>();
            if (this.vfxLight != null) {
                this.vfxLight.enabled = true;
            }
        }

        if (this.vfxGlow == null) {
            this.vfxGlow = this.modelObject.GetComponent<VFXGlow>();
            if (this.vfxGlow != null) {
                this.vfxGlow.enabled = true;
            }
        }

        if (this.vfxLight != null) {
            this.vfxLight.UpdateRatio(pointLightValue);
        }

        if (this.vfxGlow != null) {
            this.vfxGlow.UpdateRatio(glowValue);
        }
    }

    /// <summary>
    /// Each early return leaves animActive unchanged, so a request made while the object is
    /// inactive is not recorded.
    /// </summary>
    public void PlayProcessAnim(bool active) {
        if (this.modelObject == null) {
            return;
        }

        if (this.offAnim) {
            return;
        }

        if (!this.gameObject.activeInHierarchy) {
            return;
        }

        if(this.processAnim != null) {
            if (active) {
                // A coroutine runs synchronously up to its first yield, so StopProduceAnim checks
                // animActive before the assignment below and sees the previous state.
                StartCoroutine(this.PlayProduceAnim());
            }
            else {
                StartCoroutine(this.StopProduceAnim());
            }
        }

        this.animActive = active;
    }

    /// <summary>
    /// Returns at once if produce is already playing, and otherwise waits for any running
    /// transition. For example, with a 1.5 second start clip, produce begins 1.5 seconds later; a
    /// missing start clip has length 0, so produce begins on the next frame.
    /// </summary>
    IEnumerator PlayProduceAnim() {
        if (this.IsPlaying(animType.produce)) {
            yield break;
        }

        while (this.animate) {
            yield return null;
        }

        StopAnim();

        float anim_length = PlayAnim(animType.start);
        animate = true;
        yield return new WaitForSeconds(anim_length);
        StopAnim();
        animate = false;

        anim_length = PlayAnim(animType.produce);
    }

    /// <summary>
    /// Plays end and then idle01 only if production was active before this request, waiting first
    /// for any running transition.
    /// </summary>
    IEnumerator StopProduceAnim() {
        if (!this.animActive) {
            yield break;
        }

        while (animate) {
            yield return null;
        }

        StopAnim();

        float anim_length = PlayAnim(animType.end);
        animate = true;
        yield return new WaitForSeconds(anim_length);
        StopAnim();
        animate = false;

        anim_length = PlayAnim(animType.idle01);
    }

    /// <summary>
    /// Returns false when the model has no clip with that name.
    /// </summary>
    bool IsPlaying(animType anim_type) {
        if (this.processAnim != null) {
            var ac = this.processAnim.GetClip(anim_type.ToString());
            if (ac == null) {
                return false;
            }
            return this.processAnim.IsPlaying(anim_type.ToString());
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Returns the clip length in seconds so callers can wait for it, or 0 when there is no
    /// Animation or no such clip.
    /// </summary>
    float PlayAnim(animType anim_type) {
        if (this.processAnim != null) {
            var ac = this.processAnim.GetClip(anim_type.ToString());
            if (ac == null) {
                return 0;
            }
            this.processAnim.Play(anim_type.ToString());
            return ac.length;
        }
        else {
            return 0;
        }
    }

    void StopAnim() {
        if (this.processAnim != null) {
            this.processAnim.Stop();
        }
    }
}
