/*
 * Drives the scene object for a ranch. Once the delay loader fires, it builds the model or
 * scaffolding and reapplies saved overlay and grid state. It also spawns lemur workers and plays
 * build effects chosen by the controller's RanchBuildState. Instance state is filled by
 * SetResourceInfo and AddConstruction before Start runs the delay loader, which later calls
 * OnLoadResource. OnFreeResource returns the model and any construction scaffolding to
 * ResourceHelper and stops a running removal coroutine. A timer set in SetRanchStatus marks the
 * controller COMPLETEAUTO at the build time and asks it to rebuild the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class RanchObject : OverlayObject
{
    /// <summary>
    /// The bundleNumber, modelID and modelName fields are passed to ResourceHelper to create the
    /// model and to destroy it again.
    /// </summary>
    private int bundleNumber;
    
    private int modelID;

    private string modelName;

    /// <summary>
    /// Null until OnLoadResource runs, so every use of the model is guarded or happens after
    /// loading.
    /// </summary>
    private GameObject modelObject;
    
    /// <summary>
    /// Key used to look up this ranch's RanchController in RanchManager.
    /// </summary>
    private long ctrlId;
    
    /// <summary>
    /// Remembers that grid occupancy was requested, so OnLoadResource can apply it once the model
    /// and its PropGrids exist.
    /// </summary>
    private bool gridOccupied;
    
    /// <summary>
    /// Set when lemurs were requested while the object was inactive, since a coroutine cannot start
    /// then. OnEnable replays the spawn.
    /// </summary>
    private bool isHideLemur;

    /// <summary>
    /// Chooses between the scaffolding and ranch create/destroy helpers for the main model.
    /// </summary>
    private bool isScaffolding;

    /// <summary>
    /// A nonzero value means a construction scaffolding must be shown over the model and then
    /// removed. Zero means none.
    /// </summary>
    private int constructRefId;

    private string constructResName;

    private GameObject constructObject;

    /// <summary>
    /// Handle to RemoveConstruct or RemoveCompleteConstruct, kept so OnFreeResource can stop it.
    /// </summary>
    private Coroutine constructCoroutine;

    private VFXLight vfxLight;

    private VFXGlow vfxGlow;

    /// <summary>
    /// Units per second that the scaffolding's DRT child sinks, so the 2 unit drop takes 1 second.
    /// </summary>
    const float heightSpeed = 2f;
 
    /// <summary>
    /// Scale per second added to the model, so growing from 0.5 to 1 takes 1 second.
    /// </summary>
    const float scaleUpSpeed = 0.5f;

    /// <summary>
    /// Scale per second removed from the scaffolding in RemoveCompleteConstruct. From 1 down to the
    /// 0.2 floor takes about 0.89 seconds.
    /// </summary>
    const float scaleDownSpeed = 0.9f;

    void Start()
    {
        // The second argument tells the loader whether the model already exists.
        GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
    }

    public void OnFreeResource()
    {
        if (overlayEnabled)
        {
            SetOverlayRenderMode(false);
        }

        // The same flag that chose the create helper must choose the matching destroy helper.
        if (modelObject != null)
        {
            if (isScaffolding) {
                ResourceHelper.DestroyScaffolding(modelID, modelObject);
            }
            else {
                ResourceHelper.DestroyRanch(modelID, modelObject);
            }
        }

        if (constructCoroutine != null) {
            StopCoroutine(constructCoroutine);
            constructCoroutine = null;
        }

        // The SRT/DRT pieces are put back as they were before the removal animation moved or hid
        // them, and only then is the scaffolding handed back.
        if (constructObject != null) {
            constructObject.transform.Find("SRT").gameObject.SetActive(true);
            constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
            constructObject = null;
            constructRefId = 0;
        }
    }

    void OnEnable()
    {
        if (isHideLemur && gameObject.activeInHierarchy) {
            SpawnLemurs();
            isHideLemur = false;
        }
    }

    void OnDestroy()
    {
    }

    void OnLoadResource()  // called by delay loader
    {
       // The model is created first, because overlay, grid occupancy, lemurs, effects and
       // luminance below all read modelObject.
       if(isScaffolding){
            modelObject = ResourceHelper.CreateScaffolding(bundleNumber,modelID, modelName, transform);
       }
       else{
            modelObject = ResourceHelper.CreateRanch(bundleNumber,modelID, modelName, transform);
       }

        if (overlayEnabled)
        {
            SetOverlayRenderMode(true);
        }

        if (gridOccupied)
        {
            SetGridOccupied();
        }
        
        SpawnLemurs();

        // Effects and coroutines are only started while the object is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            RanchController ctrl = ManagerBase<RanchManager>.Instance.FindController(ctrlId);
            if (constructRefId != 0)
            {
                // The scaffolding covers the model, which starts at half scale and grows back to 1
                // in the removal coroutine.
                constructObject = ResourceHelper.CreateScaffolding(-1, constructRefId, constructResName, transform);
                modelObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                // A firework plays for a completed build, whether it was finished by a click or
                // instantly.
                if (ctrl.GetData().BuildState == RanchBuildState.COMPLETECLICKED || ctrl.GetData().BuildState == RanchBuildState.COMPLETENOW) {
                    StartCoroutine(PlayFireEffect());
                }

                // A click-completed build shrinks the scaffolding away. Any other state sinks it
                // into the ground. In both cases BuildState is reset to NONE so the animation
                // plays only once.
                if (ctrl.GetData().BuildState == RanchBuildState.COMPLETECLICKED) {
                    constructCoroutine = StartCoroutine(RemoveCompleteConstruct());
                    ctrl.GetData().BuildState = RanchBuildState.NONE;
                }
                else {
                    constructCoroutine = StartCoroutine(RemoveConstruct());
                    ctrl.GetData().BuildState = RanchBuildState.NONE;
                }
            }
            else if (ctrl.GetData().BuildState != RanchBuildState.FIRSTPLACE) {
                SceneHelper.SelectVFX.PlayAnim(modelObject);
            }

            if (ctrl.GetData().BuildState != RanchBuildState.FIRSTPLACE) {
                StartCoroutine(PlayPlaceEffect());
            }
        }

        var currentSetting = GameManager.Scene.EnvironmentController.currentSetting;
        ApplyLuminance(currentSetting.pointLightLuminance, currentSetting.glowLuminance);
    }

    protected override void OnEnterOverlayRenderMode()
    {
        if (modelObject != null)
        {
            GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
        }
    }

    /// <summary>
    /// Must run before Start, because OnLoadResource reads these fields. It also clears any pending
    /// lemur spawn.
    /// </summary>
    public void SetResourceInfo(int bundleNumber,int ranchRefID, string resName, long ctrlId, bool isScaffolding = false)
    {
        this.bundleNumber = bundleNumber;
        this.ctrlId = ctrlId;
        modelID = ranchRefID;
        modelName = resName;
        isHideLemur = false;
        this.isScaffolding = isScaffolding;
    }

    /// <summary>
    /// A nonzero propRefID makes the next OnLoadResource show this scaffolding and animate its
    /// removal.
    /// </summary>
    public void AddConstruction(int propRefID, string resName)
    {
        constructRefId = propRefID;
        constructResName = resName;
    }

    public void SetRanchStatus(DateTime buildAt)
    { 
        TraitTimeTrigger timeTrigger = GetComponent<TraitTimeTrigger>() as TraitTimeTrigger;
        // Any earlier trigger is stopped first, so only the latest build time stays scheduled.
        timeTrigger.StopAll();

        timeTrigger.Run(buildAt, GOAction.New(this.gameObject).OnLive(() =>
        {
            UpdateStatus(this.ctrlId);
        }));
    }

    /// <summary>
    /// The flag is set even without a model. OnLoadResource then applies occupancy once PropGrids
    /// can be read.
    /// </summary>
    public void SetGridOccupied()
    {
        gridOccupied = true;
        if (modelObject != null)
        {
            PropGrids pGrids = modelObject.GetComponent<PropGrids>();
            if(pGrids != null)
            {
                ManagerBase<GridSystem>.Instance.SetOccupied(isOutdoor,pGrids);
            }
        }
    }

    public void UnsetGridOccupied()
    {
        gridOccupied = false;
        if (modelObject != null)
        {
            PropGrids pGrids = modelObject.GetComponent<PropGrids>();
            if(pGrids != null)
            {
                ManagerBase<GridSystem>.Instance.UnsetOccupied(isOutdoor,pGrids);
            }
        }
    }

    /// <summary>
    /// Despawns the controller and marks it COMPLETEAUTO before ChangeRanchObject, so the rebuilt
    /// object sees the auto-complete state.
    /// </summary>
    void UpdateStatus(long ctrlId)
    {
        RanchController ctrl = ManagerBase<RanchManager>.Instance.FindController(ctrlId);
        if (ctrl != null)
        {
            ctrl.Despawn();
            ctrl.GetData().BuildState = RanchBuildState.COMPLETEAUTO;
            ctrl.ChangeRanchObject();
        }
    }

    public override Vector3 GetCameraLookAtPosition()
    {
        // Falls back to this transform while the model is not loaded.
        return (modelObject != null)? modelObject.transform.position : transform.position;
    }

    public override Vector3 GetTargetLookAtPosition()
    {
        Vector3 targetLookAt = GetCameraLookAtPosition();
        // The target point sits 1.5 units above the camera look-at point.
        targetLookAt.y += (1.5f);
        return targetLookAt;
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (modelObject != null)
        {
            // VFXLight and VFXGlow are looked up once from the loaded model and enabled on first
            // find. Later calls only push new ratios.
            if (vfxLight == null)
            {
                vfxLight = modelObject.GetComponent<VFXLight>();
                if (vfxLight != null)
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

            if (vfxLight != null)
            {
                vfxLight.UpdateRatio(pointLightValue);
            }

            if (vfxGlow != null)
            {
                vfxGlow.UpdateRatio(glowValue);
            }
        }
    }

    #region lemur

    public void SpawnLemurs()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(SpawnLemurObjs());
        }
        else
        {
            isHideLemur = true;
        }
    }

    /// <summary>
    /// Each lemur gets a distinct direction slot 0 to 3, and its list index doubles as its tool
    /// index.
    /// </summary>
    IEnumerator SpawnLemurObjs(){
        var ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(ctrlId);
        List<CreatureController> lemurs = ranchCtrl.GetLemurs();
        if(lemurs == null || lemurs.Count == 0){
            yield break;
        }
        List<int> dirList = new List<int>();
        for(int i = 0; i < lemurs.Count; i++){
            var dir = FindRandomPos(dirList);
            dirList.Add(dir);
            SpawnLemur(lemurs[i], i, dir);
        }
    }

    int FindRandomPos(List<int> exist){
        while(true){
            // Range with int bounds excludes 4, so the result is 0 to 3. Values already in the
            // list are rejected.
            var pos = UnityEngine.Random.Range(0, 4);
            if(exist.Contains(pos)){
                continue;
            }
            return pos;
        }
    }

    void SpawnLemur(CreatureController ctrl, int toolIndex, int angleIndex){
        // A lemur that already has a creature object is left as it is.
        if(ctrl.CreatureObject != null){
            return;
        }
        Quaternion angle = Quaternion.AngleAxis(angleIndex * 90f, Vector3.up);
        // Tool index 2 stays at the centre (distance 0). The others stand at a radius of 1.5 on
        // the 0 and 180 degree slots and 1.7 on the 90 and 270 degree slots.
        var length = toolIndex == 2 ? 0f : 2.5f;
        float x = 0f;
        if(toolIndex != 2){
            if(angleIndex == 0 || angleIndex == 2){
                x = 1.5f;
            }
            else if(angleIndex == 1 || angleIndex == 3){
                x = 1.7f;
            }
        }
        var charSearchPoint = transform.position + (angle * Vector3.forward) * x;
        // Home lies on the same ray at 2.5 units. For example, with angleIndex 1 the ray points
        // along +x, so the lemur spawns at +2.5 and walks in to +1.7.
        var charHomePoint = transform.position + ((charSearchPoint - transform.position).normalized * length);

        ctrl.Spawn(-1, "lemur01", "lemur", true, MathFunctions.GetLogicPosByPhysicPos(true, charHomePoint));
        ctrl.SetAnimWalk("jump_walk01", 2.0f);
        ctrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, charSearchPoint));
        ctrl.ChangeState(WorkerRanchConstruct(ctrl.CreatureObject, toolIndex), 0);
    }
 
    /// <summary>
    /// Runs as the creature's state. Tool index 0 equips cement in both hands, while 1 and 2 use a
    /// hammer with different nails and animations. Any other index leaves all strings empty.
    /// </summary>
    IEnumerator WorkerRanchConstruct(CreatureObject creature, int toolIndex){
        // 난수만큼 대기
        yield return new StateWaitForSeconds(UnityEngine.Random.Range(0f, 1f));
        // 리모어가 도착할 때까지 대기
        while(creature.DistanceToStop > Mathf.Epsilon){
            yield return null;
        }

        // 공구준비
        string tool1 = string.Empty;
        string tool2 = string.Empty;
        string socket1 = string.Empty;
        string socket2 = string.Empty;
        string animName = string.Empty;
        if(toolIndex == 0){
            tool1 = "tool_cement01";
            tool2 = "tool_cement02";
            socket1 = "L Hand";
            socket2 = "R Hand";
            animName = "cement01";
        }
        else if(toolIndex == 1){
            tool1 = "tool_hammer";
            tool2 = "tool_nail01";
            socket1 = "R Hand";
            animName = "hammering01";
        }
        else if(toolIndex == 2){
            tool1 = "tool_hammer";
            tool2 = "tool_nail02";
            socket1 = "R Hand";
            animName = "hammering02";
        }

        creature.EquipSocketItem( socket1, (long)-1, tool1 );
        creature.EquipSocketItem( socket2, (long)-1, tool2 );
        creature.PlayAnimation( animName );
    }

    IEnumerator PlayFireEffect() {
        // The firework is parented nowhere and is destroyed after 6 seconds.
        var fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FireWork_01_4b4");
        fx.transform.position = modelObject.transform.position;
        yield return new WaitForSeconds(6);
        Destroy(fx);
    }

    IEnumerator PlayPlaceEffect() {
        // The place effect lasts 1 second.
        var fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Place");
        fx.transform.position = modelObject.transform.position;
        yield return new WaitForSeconds(1);
        Destroy(fx);
    }

    IEnumerator RemoveConstruct() {
        SceneHelper.SelectVFX.PlayAnim(modelObject);
        // Waits collisionSpace seconds before animating.
        yield return new WaitForSeconds(collisionSpace);

        constructObject.transform.Find("SRT").gameObject.SetActive(false);
        var drt = constructObject.transform.Find("DRT");
        var scale = 0f;
        // Loops until both the DRT child reaches -2 and the model reaches scale 1. Each is
        // clamped, so whichever finishes first stays put.
        while (drt.localPosition.y > -2f || scale < 1f)
        {
            var y = Mathf.Clamp(drt.localPosition.y - Time.deltaTime * heightSpeed, -2f, 0f);
            drt.localPosition = new Vector3(drt.localPosition.x, y, drt.localPosition.z);
            scale = Mathf.Clamp01(modelObject.transform.localScale.x + Time.deltaTime * scaleUpSpeed);
            modelObject.transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }

        // The same reset and release as in OnFreeResource, clearing constructRefId so a later load
        // shows no scaffolding.
        if (constructObject != null) {
            constructObject.transform.Find("SRT").gameObject.SetActive(true);
            constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
            constructObject = null;
            constructRefId = 0;
        }
    }

    IEnumerator RemoveCompleteConstruct() {
        yield return new WaitForSeconds(collisionSpace);
        SceneHelper.SelectVFX.PlayAnim(modelObject);

        // Starts from the current scales. For example, a scaffolding at 1 and a model at 0.5 need
        // about 0.89 and 1 seconds, so the loop runs for about 1 second.
        var scale1 = constructObject.transform.localScale.x;
        var scale2 = modelObject.transform.localScale.x;
        while (scale1 > 0.2f || scale2 < 1f)
        {
            scale1 = Mathf.Clamp(scale1 - Time.deltaTime * scaleDownSpeed, 0.2f, 1f);
            constructObject.transform.localScale = new Vector3(scale1, scale1, scale1);
            scale2 = Mathf.Clamp(scale2 + Time.deltaTime * scaleUpSpeed, 0f, 1f);
            modelObject.transform.localScale = new Vector3(scale2, scale2, scale2);
            yield return null;
        }

        if (constructObject != null) {
            constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
            constructObject = null;
            constructRefId = 0;
        }
    }

    #endregion
}
