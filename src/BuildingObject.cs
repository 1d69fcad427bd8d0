/*
 * Drives the scene object of one placed building. It stores the resource chosen by
 * SetResourceInfo, loads the model when TraitDelayLoading asks for it (synchronously, or through
 * ResourceManager when allowed), and releases it in OnFreeResource. Every load ends in
 * SetupModelObject, which reapplies overlay and grid flags recorded earlier, spawns worker lemurs
 * and starts placement effects. Finished construction is shown by a second scaffold,
 * constructObject, which coroutines lower or shrink while the model grows to full scale before the
 * scaffold is released. Build timers call back into the controller found through the Identity
 * instance ID, and that controller rebuilds the object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class BuildingObject : OverlayObject
{
    private int bundleNumber;
    private string modelName;
    private GameObject modelObject;
    /// <summary>
    /// Set by SetResourceInfo; async loading also needs GameConfig support.
    /// </summary>
    private bool modelAsyncLoad = false;
    /// <summary>
    /// Remembered so SetupModelObject can mark the grid for a model that loads after
    /// SetGridOccupied was called.
    /// </summary>
    private bool gridOccupied;
    /// <summary>
    /// Scaffold resource shown over the model in RunFX; emptied once that scaffold is released.
    /// </summary>
    private string constructResName;
    private GameObject constructObject;
    /// <summary>
    /// One-shot flag read in OnEnable to start warehouse under-construction handling.
    /// </summary>
    public bool delayUnderconstruct;
    /// <summary>
    /// True when SpawnLemurs ran while the object was inactive; OnEnable spawns the lemurs later.
    /// </summary>
    private bool isHideLemur;
    /// <summary>
    /// Handle of a pending async load, zero when none; the load callback zeroes it and
    /// OnFreeResource cancels it.
    /// </summary>
    private long asyncOpID = 0;
    /// <summary>
    /// Picks scaffolding instead of building bundles, both when modelObject is created and when it
    /// is released.
    /// </summary>
    private bool isScaffolding = false;

    /// <summary>
    /// heightSpeed is both the DRT sink rate per second and its lowest y, so sinking takes one
    /// second; scaleUpSpeed is also the model's starting scale in RunFX.
    /// </summary>
    const float heightSpeed = 2.5f;
    const float scaleUpSpeed = 0.5f;
    const float scaleDownSpeed = 0.9f;

    /// <summary>
    /// Cached from the model root by ApplyLuminance and cleared together with the model.
    /// </summary>
    private VFXLight vfxLight;
    private VFXGlow vfxGlow;

    void Start()
    {
        // Hands the "default" child, and whether a model already exists, to TraitDelayLoading,
        // which decides when loading happens.
        this.GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), this.modelObject != null);
    }

    public void OnFreeResource()
    {
        // Overlay mode is switched off while modelObject still exists, so its layers can be
        // restored.
        if (overlayEnabled)
        {
            this.SetOverlayRenderMode(false);
        }

        if (this.modelObject != null)
        {
            // Release has to match the way LoadModelObject created the model.
            if (this.isScaffolding)
            {
                ResourceHelper.DestroyScaffolding(0, this.modelObject);
            }
            else
            {
                ResourceHelper.DestroyBuilding(this.modelName, this.modelObject);
            }
            this.modelObject = null;
            // Clearing the caches makes ApplyLuminance fetch the components again from the next
            // model.
            this.vfxLight = null;
            this.vfxGlow = null;
        }
        if (this.constructObject != null)
        {
            // RemoveConstruct moves DRT down. Resetting it here means a scaffold released
            // mid-animation is not reused with that offset; the removal coroutine stops first, so
            // it neither moves nor releases the scaffold again.
            StopAllCoroutines();
            this.constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(0, this.constructObject);
            this.constructObject = null;
        }

        // Otherwise a load still pending would call SetupModelObject after the resource was freed.
        if (this.asyncOpID != 0)
        {
            ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref this.asyncOpID);
        }
    }

    void OnDestroy()
    {
    }

    void OnLoadResource()
    {
        // Uses the bundle and name stored by SetResourceInfo.
        this.LoadModelObject(this.bundleNumber, this.modelName);
    }

    void LoadModelObject(int bundleNumber, string resName)
    {
        // Loads async only when the platform supports it and SetResourceInfo allowed it;
        // scaffolding loads pass bundle -1 and ignore bundleNumber.
        if (GameConfig.IsSupportedAsyncLoading() && this.modelAsyncLoad)
        {
            if (this.isScaffolding)
            {
                this.asyncOpID = ResourceHelper.CreateScaffoldingAsync(-1, 0, resName, this.transform,
                    GOAction<GameObject>.New(this.gameObject).OnLive((GameObject go) =>
                  {
                      // Zeroed before setup, so OnFreeResource does not cancel an operation that
                      // has already completed.
                      this.asyncOpID = 0;
                      this.SetupModelObject(go);
                  }));
            }
            else
            {
                this.asyncOpID = ResourceHelper.CreateBuildingAsync(bundleNumber, resName, this.transform,
                    GOAction<GameObject>.New(this.gameObject).OnLive((GameObject go) =>
                  {
                      this.asyncOpID = 0;
                      this.SetupModelObject(go);
                  }));
            }
        }
        else
        {
            if (this.isScaffolding)
            {
                this.SetupModelObject(ResourceHelper.CreateScaffolding(-1, 0, resName, this.transform));
            }
            else
            {
                this.SetupModelObject(ResourceHelper.CreateBuilding(bundleNumber, resName, this.transform));
            }
        }
    }

    void SetupModelObject(GameObject go)
    {
        // Both the synchronous and the async path end here, so state recorded before the model
        // existed is applied now.
        this.modelObject = go;
        if (overlayEnabled)
        {
            this.SetOverlayRenderMode(true);
        }
        // SetGridOccupied may have run before the model loaded, when only the flag could be kept.
        if (this.gridOccupied)
        {
            this.SetGridOccupied();
        }

        var dock = this.modelObject.GetComponentInChildren<Dock>();
        if (dock != null)
        {
            dock.UpdateLevelLock();
        }

        this.SpawnLemurs();

        // Effects need an active object for their coroutines and the building's data; without
        // either, the model appears with no effects.
        if(this.gameObject.activeInHierarchy && this.identity != null)
        {
            var bd = ManagerBase<DataManager>.Instance.GetBuilding(this.identity.instanceID);
            if(bd != null)
            {
                this.RunFX(bd);
            }
        }

        // Brings the new model's light and glow in line with the current environment setting.
        var luminance = GameManager.Scene.EnvironmentController.currentSetting;
        ApplyLuminance(luminance.pointLightLuminance, luminance.glowLuminance);
    }

    /// <summary>
    /// Which effects run follows the BuildState set by the controller. For example,
    /// HouseController's COMPLETEAUTO loads the "_Done" scaffold as model with the area scaffold as
    /// constructObject, so RemoveConstruct sinks that scaffold. COMPLETECLICKED loads the real
    /// model with the "_Done" scaffold, which gets fireworks and is shrunk by
    /// RemoveCompleteConstruct.
    /// </summary>
    private void RunFX(BuildingData buildingData)
    {
        if (!string.IsNullOrEmpty(this.constructResName))
        {
            this.constructObject = ResourceHelper.CreateScaffolding(-1, 0, this.constructResName, this.transform);
            // The model starts at half size, and the removal coroutine grows it to 1.
            this.modelObject.transform.localScale = new Vector3(scaleUpSpeed, scaleUpSpeed, scaleUpSpeed);

            if (buildingData.BuildState == BuildingBuildState.COMPLETECLICKED || buildingData.BuildState == BuildingBuildState.COMPLETENOW)
            {
                StartCoroutine(PlayFireEffect());
            } 

            // Both branches reset the state to NONE, so a later reload of this building does not
            // replay the finish effects.
            if (buildingData.BuildState == BuildingBuildState.COMPLETECLICKED)
            {
                StartCoroutine(RemoveCompleteConstruct());
                buildingData.BuildState = BuildingBuildState.NONE;
            }
            else
            {
                StartCoroutine(RemoveConstruct());
                buildingData.BuildState = BuildingBuildState.NONE;
            }
        }
        else if (buildingData.BuildState != BuildingBuildState.FIRSTPLACE)
        {
            SceneHelper.SelectVFX.PlayAnim(this.modelObject);
        }

        // FIRSTPLACE gets neither the select animation nor the place effect.
        if (buildingData.BuildState != BuildingBuildState.FIRSTPLACE)
        {
            StartCoroutine(PlayPlaceEffect());
        }
        
        // Runs for every state; it returns at once when the model has no DRT/UnderConstruction
        // child.
        StartCoroutine(PlayCraneEffect());
    }

    private void LoadSocketObject(int bundleNumber, string modelName)
    {
        // The socket prefab name is the model name plus "_Socket", and it is parented under this
        // object rather than under modelObject.
        var sockObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.BuildingExterior, bundleNumber, modelName + "_Socket", this.transform);
        if (sockObj != null)
        {
            sockObj.name = "_Socket";
        }
    }

    protected override void OnEnterOverlayRenderMode()
    {
        if (this.modelObject != null)
        {
            // originalLayers keeps the model's layers so overlay mode can be undone.
            GOHelper.EnableOverlayRendering(this.modelObject, ref this.originalLayers);
        }
    }

    public void EnsureModelLoaded()
    {
        // Does nothing once a model exists; otherwise TraitDelayLoading is made to load now
        // instead of waiting.
        if (this.modelObject != null)
            return;

        // load immediately!!
        this.GetComponent<TraitDelayLoading>().LoadImmediately();
    }

    public void SetResourceInfo(int bundleNumber, string resName, bool loadSocket, bool isScaffolding = false, 
                                bool asyncLoad = true)
    {
        this.bundleNumber = bundleNumber;
        this.modelName = resName;
        this.modelAsyncLoad = asyncLoad;

        // The socket is spawned at once, whenever the model itself loads.
        if (loadSocket)
        {
            this.LoadSocketObject(bundleNumber, this.modelName);
        }
        this.isScaffolding = isScaffolding;
    }

    public void AddConstruction(string resName)
    {
        this.constructResName = resName;
    }

    /// <summary>
    /// StopAll runs first, so only this build timer is pending; when buildAt is reached,
    /// UpdateCtrlStatus makes the controller rebuild this object in the COMPLETEAUTO state.
    /// </summary>
    public void SetBuildingStatus(System.DateTime buildAt, InstanceID instanceId)
    {
        var tction = this.GetComponent<TraitTimeTrigger>();
        tction.StopAll();
        tction.Run(buildAt, GOAction.New(this.gameObject).OnLive(() =>
        {
            this.UpdateCtrlStatus(instanceId);
        }));
    }

    public void SetShopStatus(System.DateTime finishAt, InstanceID instanceId)
    {
        // A finish time already past schedules nothing; this timer is added beside any others
        // without stopping them.
        if (finishAt < ManagerBase<NetworkManager>.Instance.Now) {
            return;
        }

        var tction = this.GetComponent<TraitTimeTrigger>();
        tction.Run(finishAt, GOAction.New(this.gameObject).OnLive(() =>
        {
            var ctrl = ManagerBase<BuildingManager>.Instance.FindController(instanceId) as ShopController;
            if (ctrl != null)
            {
                ctrl.UpdateExpireTime();
            }
        }));
    }

    public void ClearTimeCheck()
    {
        var tction = this.GetComponent<TraitTimeTrigger>();
        tction.StopAll();
    }

    public bool IsLoaded()
    {
        return this.modelObject != null;
    }

    #region grids

    /// <summary>
    /// The flag is kept even without a model, and the marking uses the PropGrids on the model root.
    /// </summary>
    public void SetGridOccupied()
    {
        this.gridOccupied = true;
        if (this.modelObject != null)
        {
            var arMark = this.modelObject.GetComponent<PropGrids>();
            if (arMark != null)
            {
                ManagerBase<GridSystem>.Instance.SetOccupied(this.isOutdoor, arMark);
            }
        }
    }

    public void UnsetGridOccupied()
    {
        this.gridOccupied = false;
        if (this.modelObject != null)
        {
            var arMark = this.modelObject.GetComponent<PropGrids>();
            if (arMark != null)
            {
                ManagerBase<GridSystem>.Instance.UnsetOccupied(this.isOutdoor, arMark);
            }
        }
    }

    #endregion


    #region construct effect

    System.Collections.IEnumerator PlayCraneEffect()
    {
        // The crane lives inside the model, so models without this child get no crane.
        var craneParent = this.modelObject.transform.Find("DRT/UnderConstruction");
        if (craneParent == null)
        {
            yield break;
        }

        craneParent.gameObject.SetActive(true);
        var ctrl = ManagerBase<BuildingManager>.Instance.FindController(this.GetComponent<Identity>().instanceID);
        // Only footprints of height 8 restart their crane animations.
        if(ctrl.GetPosData().AreaSize.Height == 8)
        {
            var anims = craneParent.GetComponentsInChildren<Animation>();
            if (anims == null)
            {
                yield break;
            }

            foreach (var anim in anims)
                anim.Stop();

            // Animations are stopped, then played one frame later, each starting at a random
            // normalizedTime between 1 and 2 of "lemur01" so they do not move in step.
            yield return null;

            foreach (var anim in anims)
            {
                anim.Play();
                anim["lemur01"].normalizedTime = UnityEngine.Random.Range(1f, 2f);
            }
        }
    }

    System.Collections.IEnumerator PlayFireEffect()
    {
        // The 6b6 effect is the default, and a footprint of height 8 uses the 8b8 one; it is
        // spawned without a parent at the model position and destroyed after 6 seconds.
        string effectName = "FX_FireWork_01_6b6";

        var ctrl = ManagerBase<BuildingManager>.Instance.FindController(this.GetComponent<Identity>().instanceID);
        if (ctrl.GetPosData().AreaSize.Height == 8)
            effectName = "FX_FireWork_01_8b8";

        var fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, effectName, null);
        fx.transform.position = this.modelObject.transform.position;
        
        yield return new WaitForSeconds(6f);

        Destroy(fx);
    }

    System.Collections.IEnumerator PlayPlaceEffect()
    {
        // Picked by footprint height like the firework, but destroyed after 1 second.
        string effectName = "FX_Place_6b6";
        var ctrl = ManagerBase<BuildingManager>.Instance.FindController(this.GetComponent<Identity>().instanceID);
        if (ctrl.GetPosData().AreaSize.Height == 8)
            effectName = "FX_Place_8b8";

        var fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, effectName, null);
        fx.transform.position = this.modelObject.transform.position;

        yield return new WaitForSeconds(1f);

        Destroy(fx);
    }             

    /// <summary>
    /// Plays the select animation, waits collisionSpace seconds and hides SRT, then each frame
    /// sinks DRT and grows the model. DRT moves from y 0 to -2.5 at 2.5 per second and the model
    /// from 0.5 to 1 at 0.5 per second, so both finish after about one second. The loop ends only
    /// when both are done.
    /// </summary>
    System.Collections.IEnumerator RemoveConstruct()
    {
        SceneHelper.SelectVFX.PlayAnim(this.modelObject);
        yield return new WaitForSeconds(collisionSpace);

        this.constructObject.transform.Find("SRT").gameObject.SetActive(false);

        var drt = this.constructObject.transform.Find("DRT");
        float scale = 0f;

        while (drt.localPosition.y > -heightSpeed || scale < 1f)
        {
            var y = Mathf.Clamp(drt.localPosition.y - Time.deltaTime * heightSpeed, -heightSpeed, 0f);
            drt.localPosition = new Vector3(drt.localPosition.x, y, drt.localPosition.z);

            scale = Mathf.Clamp01(this.modelObject.transform.localScale.x + Time.deltaTime * scaleUpSpeed);
            this.modelObject.transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }

        // OnFreeResource may already have released the scaffold; otherwise SRT and DRT are
        // restored so the scaffold is released in its starting pose.
        if (this.constructObject != null)
        {
            this.constructObject.transform.Find("SRT").gameObject.SetActive(true);
            this.constructObject.transform.Find("DRT").localPosition = Vector3.zero;

            ResourceHelper.DestroyScaffolding(0, this.constructObject);
            this.constructObject = null;
            this.constructResName = string.Empty;
        }
    }

    /// <summary>
    /// Waits first, then shrinks the scaffold toward 0.2 at 0.9 per second while growing the model
    /// at 0.5 per second. From a scaffold scale of 1 and a model scale of 0.5, the scaffold stops
    /// after about 0.89 seconds and the model after 1 second, which ends the loop.
    /// </summary>
    System.Collections.IEnumerator RemoveCompleteConstruct()
    {
        yield return new WaitForSeconds(collisionSpace);
        SceneHelper.SelectVFX.PlayAnim(this.modelObject);

        var scale1st = this.constructObject.transform.localScale.x;
        var scale2nd = this.modelObject.transform.localScale.x;

        while (scale1st > 0.2f || scale2nd < 1f)
        {
            scale1st = Mathf.Clamp(scale1st - Time.deltaTime * scaleDownSpeed, 0.2f, 1f);
            this.constructObject.transform.localScale = new Vector3(scale1st, scale1st, scale1st);

            scale2nd = Mathf.Clamp(scale2nd + Time.deltaTime * scaleUpSpeed, 0f, 1f);
            this.modelObject.transform.localScale = new Vector3(scale2nd, scale2nd, scale2nd);
            yield return null;
        }

        if (this.constructObject != null)
        {
            ResourceHelper.DestroyScaffolding(0, this.constructObject);
            this.constructObject = null;
            this.constructResName = string.Empty;
        }
    }

    /// <summary>
    /// Timer callback from SetBuildingStatus; setting COMPLETEAUTO before ChangeBuildingObject
    /// makes the controller's OnLoad build the finished-construction variant.
    /// </summary>
    void UpdateCtrlStatus(InstanceID instanceId)
    {
        var ctrl = ManagerBase<BuildingManager>.Instance.FindController(instanceId);
        if (ctrl != null)
        {
            ctrl.SetEffectType(BuildingBuildState.COMPLETEAUTO);
            ctrl.ChangeBuildingObject();
        }
    }

    #endregion

    #region visual effect
    /// <summary>
    /// Components are looked up lazily and enabled when first found, and a model without them is
    /// searched again on each call. With no model there is nothing to update; SetupModelObject
    /// applies the current values after loading.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (this.modelObject != null)
        {
            if (vfxLight == null)
            {
                vfxLight = this.modelObject.GetComponent<VFXLight>();
                if (vfxLight != null)
                    vfxLight.enabled = true;
            }
            if (vfxGlow == null)
            {
                vfxGlow = this.modelObject.GetComponent<VFXGlow>();
                if (vfxGlow != null)
                    vfxGlow.enabled = true;
            }

            if (vfxLight != null)
            {
                this.vfxLight.UpdateRatio(pointLightValue);
            }

            if (vfxGlow != null)
            {
                this.vfxGlow.UpdateRatio(glowValue);
            }
        }
    }
    #endregion

    #region lemur spawning

    /// <summary>
    /// Lemur spawning needs an active object; while the object is inactive, the spawn is deferred
    /// to OnEnable.
    /// </summary>
    public void SpawnLemurs()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.SpawnLemurObjs();
        }
        else
        {
            this.isHideLemur = true;
        }
    }

    void SpawnLemurObjs()
    {
        // The Identity and the controller link this object to its lemurs; without them no lemurs
        // spawn.
        if (this.identity == null)
        {
            return;
        }

        var iid = this.identity.instanceID;
        var ctrlB = ManagerBase<BuildingManager>.Instance.FindController(iid);
        if (ctrlB == null)
        {
            return;
        }

        var lemurCtrls = ctrlB.GetLemurs();
        int minSize = ctrlB.GetPosData().AreaSize.Width / 2;
        if (lemurCtrls == null || lemurCtrls.Count == 0)
        {
            return;
        }
        List<int> existPos = new List<int>();
        List<int> existTool = new List<int>();

        // Slot buildings reserve position 0, so no lemur uses that side.
        if (ctrlB.ID.idType == IdentifierType.SlotBuilding)
        {
            existPos.Add(0);
        }

        // Each lemur gets a distinct position and a distinct tool index, both drawn from 0 to 3.
        for (int i = 0; i < lemurCtrls.Count; ++i)
        {
            int angleIndex = FindRandomPos(existPos);        // working lot (north, west, east, south)
            existPos.Add(angleIndex);

            int toolIndex = FindRandomPos(existTool);        // working type (0:cement01, 1:nail01, 2:nail02, 3:bricklay01, 4:woodwork01)
            existTool.Add(toolIndex);

            SpawnLemur(lemurCtrls[i], minSize, toolIndex, angleIndex);
        }
    }

    /// <summary>
    /// Draws from 0 to 3 until a value not in exist turns up, so exist must leave at least one of
    /// those values free.
    /// </summary>
    int FindRandomPos(List<int> exist)
    {
        int pos;
        while (true)
        {
            pos = Random.Range(0, 4);
            if (exist.Contains(pos))
            {
                continue;
            }
            break;
        }
        return pos;
    }

    /// <summary>
    /// Same rejection draw, over 0 to 5.
    /// </summary>
    int FindRandomTool(List<int> exist)
    {
        int pos;
        while (true)
        {
            pos = Random.Range(0, 6);
            if (exist.Contains(pos))
            {
                continue;
            }
            break;
        }
        return pos;
    }

    void SpawnLemur(CreatureController ctrl, int minSize, int toolIndex, int angleIndex)
    {
        // A lemur whose creature already exists is left as it is.
        if (ctrl.CreatureObject != null)
        {
            return;
        }
        // With angleIndex 1, forward (0,0,1) turns to (1,0,0), so the lemur appears 3.5 units
        // along +x from the building and walks to 2.3 units. Tool 2 sets both distances to 0, so
        // that lemur spawns and works at the building position.
        var rot = Quaternion.AngleAxis(angleIndex * 90f, Vector3.up);
        var workLine = toolIndex == 2 ? 0f : 2.3f;
        var originLine = toolIndex == 2 ? 0f : 3.5f;
        var tgtPose = this.transform.position + rot * Vector3.forward * workLine;
        var orgPose = this.transform.position + (tgtPose - this.transform.position).normalized * originLine;

        // Physical positions are converted to logic positions before spawning and moving.
        ctrl.Spawn(-1, "lemur01", "lemur", true, MathFunctions.GetLogicPosByPhysicPos(true, orgPose));
        ctrl.SetAnimWalk("jump_walk01", 2f);
        ctrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, tgtPose), null);
        // The work routine runs as the creature's state and waits for the move to end before
        // equipping tools.
        ctrl.ChangeState(this.WorkerBuildingConstruct(ctrl.CreatureObject, toolIndex), 0);
    }

    #region worker lemur action

    System.Collections.IEnumerator WorkerBuildingConstruct(CreatureObject creature, int toolIndex)
    {
        // A random delay of 0 to 1 seconds, then the routine polls until the creature has stopped.
        yield return new StateWaitForSeconds(Random.Range(0f, 1f));  // wait moving

        while (creature.DistanceToStop > Mathf.Epsilon)
        {
            yield return null;
        }

        string tool1 = string.Empty;
        string tool2 = string.Empty;
        string socket1 = string.Empty;
        string socket2 = string.Empty;
        string animName = string.Empty;

        switch (toolIndex)
        {
            case 0: // 시멘트 바르기
                tool1 = "tool_cement01";
                tool2 = "tool_cement02";
                socket1 = "L Hand";
                socket2 = "R Hand";
                animName = "cement01";
                break;

            case 1: // 벽돌치기 움직임
                tool1 = "tool_hammer";
                tool2 = "tool_nail01";
                socket1 = "R Hand";
                animName = "hammering01";
                break;

            case 2: // 벽치기
                tool1 = "tool_hammer";
                tool2 = "tool_nail02";
                socket1 = "R Hand";
                animName = "hammering02";
                break;

            case 3: // 벽돌 놓기
                tool1 = "tool_brick";
                socket1 = "Spine1";
                animName = "move01";
                break;

            case 4: // 나무 놓기
                tool1 = "tool_wood";
                socket1 = "R Hand";
                animName = "move02";
                break;
        }

        // Only non-empty tool names are equipped, so cases 3 and 4 equip a single item.
        if (!string.IsNullOrEmpty(tool1))
            creature.EquipSocketItem(socket1, -1, tool1);
        if (!string.IsNullOrEmpty(tool2))
            creature.EquipSocketItem(socket2, -1, tool2);

        creature.PlayAnimation(animName);
    }

    #endregion

    void OnEnable()
    {
        // Carries out a spawn that SpawnLemurs deferred while the object was inactive.
        if (this.isHideLemur && this.gameObject.activeInHierarchy)
        {
            this.SpawnLemurs();
            this.isHideLemur = false;
        }

        // Cleared before use so the warehouse step runs once, and only for a WareHouseController.
        if (this.delayUnderconstruct)
        {
            this.delayUnderconstruct = false;
            var ctrl = ManagerBase<BuildingManager>.Instance.FindController(this.GetComponent<Identity>().instanceID);
            if (ctrl is WareHouseController)
            {
                ((WareHouseController)ctrl).UnderConstructionWareHouse();
            }
        }
    }

    #endregion
}
