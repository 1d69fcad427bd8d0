/*
 * Drives the scene object for one facility. SetResourceInfo, and optionally AddConstruction,
 * record what to load, Start starts delayed loading on the "default" child, and OnLoadResource
 * creates the model either asynchronously or directly. SetupModelObject finishes setup once the
 * model exists. When a construction scaffold is set, the model starts at half scale and a
 * coroutine grows it while lowering or shrinking the scaffold, then releases the scaffold. Lemur
 * workers from the facility controller walk to numbered sockets and play tool animations. Update
 * shows a bird marker while the build awaits completion, and OnFreeResource releases the model,
 * the scaffold and any pending load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (TraitTimeTrigger))]
[RequireComponent (typeof (TraitDelayLoading))]
[RequireComponent (typeof (TraitTouchable))]
[RequireComponent (typeof (CueBirdNest))]
public class FacilityObject : OverlayObject
{
	/// <summary>
	/// Load parameters recorded by SetResourceInfo and read by OnLoadResource; modelObject stays
	/// null until SetupModelObject receives the created model.
	/// </summary>
	int bundleNumber;
	int modelID;
	string modelName;
	GameObject modelObject;

	/// <summary>
	/// Remembers a SetGridOccupied request so SetupModelObject can apply it once the model and its
	/// PropGrids exist.
	/// </summary>
	bool gridOccupied;
	/// <summary>
	/// Nonzero while an asynchronous model load is pending; the load callback resets it to 0, and
	/// OnFreeResource cancels the load if it is still set.
	/// </summary>
	long asyncOpID;

	/// <summary>
	/// Facility ID used to look up the FacilityController and the FacilityData.
	/// </summary>
	long ctrlId;
	
	/// <summary>
	/// Set when SpawnLemurs runs while the object is inactive, so that OnEnable can spawn the
	/// lemurs later.
	/// </summary>
	bool isHideLemur;
    /// <summary>
    /// Chooses between the scaffolding and field-deco helpers, both when the model is created and
    /// when it is destroyed.
    /// </summary>
    bool isScaffolding;

    /// <summary>
    /// Scaffold shown over the model during the construction animations. A constructRefId of 0
    /// means there is none, and both removal coroutines reset it to 0 when they finish.
    /// </summary>
    int constructRefId;
    string constructResName;
    GameObject constructObject;

    CueBirdNest birdNest;

    /// <summary>
    /// Rates per second. heightSpeed is also the depth the DRT child sinks to in RemoveConstruct,
    /// so at 2 units per second the drop takes about one second.
    /// </summary>
    const float heightSpeed = 2f;
    const float scaleUpSpeed = 0.5f;
    const float scaleDownSpeed = 0.9f;
    /// <summary>
    /// Cached on the first ApplyLuminance call that finds a model, and enabled when found.
    /// </summary>
    VFXLight vfxLight = null;
    VFXGlow vfxGlow = null;

    void Start()
    {
        birdNest = GetComponent<CueBirdNest>();
        GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
    }

	void Update()
	{
        // Outside an active town's outdoor scene nothing is done, so the bird marker keeps its
        // last state.
        if (!GameManager.IsTownActive()) {
            return;
        }

        if (GameManager.CurrentScene != SceneType.Outdoor) {
            return;
        }

        // In a town that is not the player's own, the marker is always hidden.
        if (!DataManager.Instance.IsInMyTown()) {
           UpdateActionMark(false);
           return;
        }

        // The marker shows only while the facility data exists and reports it is waiting for build
        // completion; UpdateActionMark returns early when nothing changes, so calling it each
        // frame does little work.
        FacilityData data = DataManager.Instance.GetFacility((int)ctrlId);
        bool show = (data != null && data.IsWaitForBuildComplete());
        UpdateActionMark(show);
    }


	/// <summary>
	/// Leaves overlay mode, destroys the model through the helper that matches how it was created,
	/// releases any remaining scaffold, and cancels a pending async load.
	/// </summary>
	public void OnFreeResource()
	{
		if (overlayEnabled) {
			SetOverlayRenderMode(false);
		}

		if (modelObject != null) {
            // The destroy call has to match the create call made in OnLoadResource, so
            // isScaffolding picks it.
            if (isScaffolding) {
                ResourceHelper.DestroyScaffolding(modelID, modelObject);
            } else {
                ResourceHelper.DestroyFieldDeco(modelID, modelObject);
            }
		}

        if (constructObject != null)
        {
            // The DRT child is put back to its rest position before the scaffolding is released,
            // because RemoveConstruct may have left it lowered; that coroutine stops first, so it
            // neither moves nor releases the scaffold again.
            StopAllCoroutines();
            constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
            constructObject = null;
        }

        if (asyncOpID != 0L) {
			ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
		}
	}

	void OnDestroy()
	{
	}


    /// <summary>
    /// Only records load parameters; nothing is created until OnLoadResource runs. It also clears
    /// isHideLemur, so a lemur spawn deferred earlier is dropped.
    /// </summary>
    public void SetResourceInfo (int bundleNumber, int propRefID, string resName, long facilityId, bool isScaffolding = false)
    {
		this.bundleNumber = bundleNumber;
        this.modelID = propRefID;
		this.modelName = resName;
        
        this.ctrlId = facilityId;
		this.isHideLemur = false;
        this.isScaffolding = isScaffolding;
    }

    /// <summary>
    /// A nonzero propRefID makes SetupModelObject create this scaffold over the newly loaded model
    /// and run one of the removal animations.
    /// </summary>
    public void AddConstruction(int propRefID, string resName)
    {
        this.constructRefId = propRefID;
        this.constructResName = resName;
    }

    /// <summary>
    /// In async mode each callback clears asyncOpID before calling SetupModelObject. Scaffold
    /// models are always created with bundle -1, and only field decos use bundleNumber.
    /// </summary>
    void OnLoadResource ()
    {
		if (GameConfig.IsSupportedAsyncLoading()) {
			if (isScaffolding) {
				asyncOpID = ResourceHelper.CreateScaffoldingAsync(-1, modelID, modelName, transform,
					GOAction<GameObject>.New(gameObject).OnLive(
						(GameObject go) => {
							asyncOpID = 0L;
							SetupModelObject(go);
						}));
			} else {
				asyncOpID = ResourceHelper.CreateFieldDecoAsync(bundleNumber, modelID, modelName, transform,
					GOAction<GameObject>.New(gameObject).OnLive(
						(GameObject go) => {
							asyncOpID = 0L;
							SetupModelObject(go);
						}));
			}
		} else {
            if (isScaffolding) {
                SetupModelObject(ResourceHelper.CreateScaffolding(-1, modelID, modelName, transform));
            } else {
                SetupModelObject(ResourceHelper.CreateFieldDeco(bundleNumber, modelID, modelName, transform));
            }
		}
    }

    /// <summary>
    /// Runs once the model exists. It reapplies state requested earlier (overlay mode, grid
    /// occupancy), spawns lemurs, then plays the placement visuals. Those visuals run only while
    /// the object is active in the hierarchy, since they start coroutines. Luminance is applied in
    /// either case.
    /// </summary>
    private void SetupModelObject (GameObject go)
	{
		modelObject = go;

        if (overlayEnabled) {
            SetOverlayRenderMode(true);
        }

        if (gridOccupied) {
			SetGridOccupied();
		}
		
		SpawnLemurs();

        FacilityController controller = FacilityManager.Instance.FindController(ctrlId);

        if (gameObject.activeInHierarchy) {
            // With a scaffold, COMPLETECLICKED plays fireworks and shrinks the scaffold, while any
            // other state lowers it. In both cases BuildState is set to NONE at once, so the
            // COMPLETECLICKED branch runs only once.
            if (constructRefId != 0) {
                constructObject = ResourceHelper.CreateScaffolding(-1, constructRefId, constructResName, transform);
                // currentAngle is applied again after the scaffold child is added.
                SetAngle(currentAngle);

                // The model starts at half size; both removal coroutines grow it back to 1.
                modelObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                if (controller.GetData().BuildState == FacilityBuildState.COMPLETECLICKED) {
                    StartCoroutine(PlayFireEffect());
                    StartCoroutine(RemoveCompleteConstruct());

                    controller.GetData().BuildState = FacilityBuildState.NONE;
                } else {
                    StartCoroutine(RemoveConstruct());
                    controller.GetData().BuildState = FacilityBuildState.NONE;
                }
            }
            else if (controller.GetData().BuildState != FacilityBuildState.FIRSTPLACE) {
                SceneHelper.SelectVFX.PlayAnim(modelObject);
            }

            if (controller.GetData().BuildState != FacilityBuildState.FIRSTPLACE) {
                StartCoroutine(PlayPlaceEffect());
            }
        }

        // Light and glow follow the current environment setting on every load.
        var envSetting = GameManager.Scene.EnvironmentController.currentSetting;
        ApplyLuminance(envSetting.pointLightLuminance, envSetting.glowLuminance);
    }

    /// <summary>
    /// Only the model is switched to overlay rendering, and its previous layers are stored in
    /// originalLayers.
    /// </summary>
    protected override void OnEnterOverlayRenderMode()
    {
        if (modelObject != null) {
            GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
        }
    }

    /// <summary>
    /// Finishes a lemur spawn that SpawnLemurs deferred while the object was inactive.
    /// </summary>
    void OnEnable()
    {
        if (isHideLemur) {
            if (gameObject.activeInHierarchy) {
                SpawnLemurs();
                isHideLemur = false;
            }
        }
    }

    /// <summary>
    /// Replaces any running timers with one that fires at buildAt and calls UpdateStatus with the
    /// ctrlId passed here, not the field.
    /// </summary>
    public void SetFacilityStatus(DateTime buildAt, long ctrlId)
	{
		TraitTimeTrigger trigger = GetComponent<TraitTimeTrigger>();

		trigger.StopAll();
		trigger.Run(buildAt, GOAction.New(gameObject).OnLive(() => {
			UpdateStatus(ctrlId);
		}));
	}


	public void ClearTimeCheck()
	{
		TraitTimeTrigger trigger = GetComponent<TraitTimeTrigger>();
		trigger.StopAll();
	}


	/// <summary>
	/// Records the request even before the model is loaded, because SetupModelObject replays it.
	/// Only a model that carries PropGrids marks tiles.
	/// </summary>
	public void SetGridOccupied ()
	{
		gridOccupied = true;
		if (modelObject != null) {
			PropGrids tilesInfo = modelObject.GetComponent<PropGrids>();
			if (tilesInfo != null) {
				GridSystem.Instance.SetOccupied(isOutdoor, tilesInfo);
			}
		}
	}


	/// <summary>
	/// The flag is cleared first, so that a later model load does not occupy the grid again.
	/// </summary>
	public void UnsetGridOccupied ()
	{
		gridOccupied = false;
		if (modelObject != null) {
			PropGrids tilesInfo = modelObject.GetComponent<PropGrids>();
			if (tilesInfo != null) {
				GridSystem.Instance.UnsetOccupied(isOutdoor, tilesInfo);
			}
		}
	}

    /// <summary>
    /// Returns null until the model is loaded, or when the model lacks the component.
    /// </summary>
    public TraitPropActionPoint GetTraitPropActionPoint()
    {
        if (modelObject != null)
        {
            return modelObject.GetComponent<TraitPropActionPoint>();
        }

        return null;
    }

    /// <summary>
    /// Spawns the fireworks effect at the model position and destroys it after 6 seconds.
    /// </summary>
    IEnumerator PlayFireEffect()
    {
        GameObject fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FireWork_01_4b4", null);
        fx.transform.position = modelObject.transform.position;
        yield return new WaitForSeconds(6f);
        Destroy(fx);
    }

    /// <summary>
    /// Same pattern for the place effect, which lasts 1 second.
    /// </summary>
    IEnumerator PlayPlaceEffect()
    {
        GameObject fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Place", null);
        fx.transform.position = modelObject.transform.position;
        yield return new WaitForSeconds(1f);
        Destroy(fx);
    }

    /// <summary>
    /// Plays the select animation, waits collisionSpace and hides SRT. Each frame it then lowers
    /// DRT by heightSpeed times deltaTime, clamped to [-2, 0], and grows the model by scaleUpSpeed
    /// times deltaTime up to 1. From scale 0.5 at 0.5 per second the model takes about 1 s, and DRT
    /// reaches -2 at 2 per second in about 1 s as well.
    /// </summary>
    IEnumerator RemoveConstruct()
    {
        SceneHelper.SelectVFX.PlayAnim(modelObject);
        yield return new WaitForSeconds(collisionSpace);

        constructObject.transform.Find("SRT").gameObject.SetActive(false);

        Transform drt = constructObject.transform.Find("DRT");
        float scale= 0f;
        // The loop keeps running until the scaffold is fully lowered and the model is full size.
        while (drt.localPosition.y > -heightSpeed || scale < 1f) 
            {
            float y = Mathf.Clamp(drt.localPosition.y - Time.deltaTime * heightSpeed, -heightSpeed, 0f);
            drt.localPosition = new Vector3(drt.localPosition.x, y, drt.localPosition.z);

            scale = Mathf.Clamp01(modelObject.transform.localScale.x + Time.deltaTime * scaleUpSpeed);
            modelObject.transform.localScale = new Vector3(scale, scale, scale);

            yield return null;
        }

        // Restores SRT and DRT before the scaffold is handed back, then clears constructRefId so a
        // later SetupModelObject creates no new scaffold.
        if (constructObject != null)
        {
            constructObject.transform.Find("SRT").gameObject.SetActive(true);
            constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
            constructObject = null;
            constructRefId = 0;
        }
    }

    /// <summary>
    /// Shrinks the scaffold toward 0.2 at 0.9 per second while growing the model toward 1 at 0.5
    /// per second. For example, from a scaffold scale of 1 and a model scale of 0.5, the scaffold
    /// takes about 0.89 s and the model 1 s, so the model's growth sets the duration.
    /// </summary>
    IEnumerator RemoveCompleteConstruct()
    {
        yield return new WaitForSeconds(collisionSpace);
        SceneHelper.SelectVFX.PlayAnim(modelObject);
        float scale1 = constructObject.transform.localScale.x;
        float scale2 = modelObject.transform.localScale.x;
        while (scale1 > 0.2f || scale2 < 1)
        {
            scale1 = Mathf.Clamp(scale1 - Time.deltaTime * scaleDownSpeed, 0.2f, 1f);
            constructObject.transform.localScale = new Vector3(scale1, scale1, scale1);

            scale2 = Mathf.Clamp(scale2 + Time.deltaTime * scaleUpSpeed, 0, 1f);
            modelObject.transform.localScale = new Vector3(scale2, scale2, scale2);

            yield return null;
        }

        if (constructObject != null)
        {
            constructObject.transform.Find("DRT").localPosition = Vector3.zero;
            ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
            constructObject = null;
            constructRefId = 0;
        }
    }

    /// <summary>
    /// Spawning runs as a coroutine, so while the object is inactive the request is deferred to
    /// OnEnable.
    /// </summary>
    public void SpawnLemurs()
    {
        if (gameObject.activeInHierarchy) {
            StartCoroutine(SpawnLemurObjs());
        } else {
            isHideLemur = true;
        }
    }

	/// <summary>
	/// Lemur i is matched to a child whose name ends in "Socket" plus (i+1). The coroutine never
	/// yields, so all spawns happen as soon as it is started.
	/// </summary>
	IEnumerator SpawnLemurObjs()
	{
        FacilityController controller = FacilityManager.Instance.FindController(ctrlId);
        List<CreatureController> lemurList = controller.GetLemurs();
		if (lemurList == null || lemurList.Count == 0) {
			yield break;
		}

		for (int i = 0; i < lemurList.Count; i++) {
			FindSocketAndSpawn(lemurList[i], i);
		}
	}

    /// <summary>
    /// Skips lemurs that already have a creature object, and indices with no matching socket; index
    /// 2, for example, looks for a name ending in "Socket3". The lemur appears 2.5 units from the
    /// facility's center toward the socket's parent and walks to that parent, and then the
    /// construct routine becomes its state.
    /// </summary>
    void FindSocketAndSpawn(CreatureController ctrl, int lemurIndex)
    {
        if (ctrl.CreatureObject != null) {
            return;
        }

        GameObject socket = GOHelper.FindChildEndsWith(gameObject, "Socket" + (lemurIndex + 1).ToString());
        if (socket == null)
        {
            return;
        }

        float spawnRange = 2.5f;
        Vector3 targetPos = transform.position + (socket.transform.parent.position - transform.position).normalized * spawnRange;

        ctrl.Spawn(-1, "lemur01", "lemur", true, MathFunctions.GetLogicPosByPhysicPos(true, targetPos));
        ctrl.SetAnimWalk("jump_walk01", 2f);
        ctrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, socket.transform.parent.position), null);

        ctrl.ChangeState(WorkerFacilityConstruct(ctrl.CreatureObject, lemurIndex, socket), 0);
        
    }


    /// <summary>
    /// Runs as the lemur's state. It waits a random 0–1 s, waits until movement stops, then equips
    /// tools and plays a work animation chosen by index: 0 hammer and nail, 1 shovel, 2 two cement
    /// tools. Other indices pass empty names.
    /// </summary>
    IEnumerator WorkerFacilityConstruct(CreatureObject creature, int lemurIndex, GameObject targetSocket)
    {
        yield return new StateWaitForSeconds(UnityEngine.Random.Range(0f, 1f));

        while (creature.DistanceToStop > Mathf.Epsilon) {
            yield return null;
        }
        string tool1 = string.Empty, tool2 = string.Empty, socket1 = string.Empty, socket2 = string.Empty, animName = string.Empty;

        if (lemurIndex == 0) {
            tool1 = "tool_hammer"; tool2 = "tool_nail02";
            socket1 = "R Hand"; animName = "hammering02";
        }
        else if (lemurIndex == 1) {
            tool1 = "tool_shovel";
            socket1 = "R Hand"; animName = "shovel01";
        }
        else if (lemurIndex == 2) {
            tool1 = "tool_cement01"; tool2 = "tool_cement02";
            socket1 = "L Hand"; socket2 = "R Hand";
            animName = "cement01";
        }
        creature.EquipSocketItem(socket1, -1, tool1);
        creature.EquipSocketItem(socket2, -1, tool2);
        creature.PlayAnimation(animName);
        // Gravity is turned off so that the height set here holds: the ground height at the socket
        // plus the socket parent's local height.
        creature.useGravity = false;

        float height = MathFunctions.GetRaycastHeightByLogicPos(isOutdoor, targetSocket.transform.position, LayerDef.maskForGroundHeight);
        creature.SetHeight(height + targetSocket.transform.parent.localPosition.y);
        creature.ForceUpdatePhysics();

        // Activates the socket and makes its particle system loop.
        targetSocket.gameObject.SetActive(true);

        var ps = targetSocket.GetComponent<ParticleSystem>();
        var main = ps.main;
        main.loop = true;
    }


	/// <summary>
	/// Timer callback from SetFacilityStatus. It despawns the facility, marks it COMPLETEAUTO and
	/// has the controller rebuild its object; nothing happens if the controller is gone.
	/// </summary>
	void UpdateStatus(long ctrlId)
	{

        FacilityController controller = FacilityManager.Instance.FindController(ctrlId);

        if (controller != null) {      
            controller.Despawn();
			controller.GetData().BuildState = FacilityBuildState.COMPLETEAUTO;
            controller.ChangeFacilityObject();
        }

    }



    /// <summary>
    /// Components are looked up only while the cache is null, so a model without them is searched
    /// again on every call.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (modelObject != null) {
            if (vfxLight == null) {
                vfxLight = modelObject.GetComponent<VFXLight>();
                if (vfxLight != null) {
                    vfxLight.enabled = true;
                }
            }

            if (vfxGlow == null) {
                vfxGlow = modelObject.GetComponent<VFXGlow>();
                if (vfxGlow != null) {
                    vfxGlow.enabled = true;
                }
            }

            if (vfxLight != null) {
                vfxLight.UpdateRatio(pointLightValue);
            }

            if (vfxGlow != null) {
                vfxGlow.UpdateRatio(glowValue);
            }
        }
    }
    /// <summary>
    /// Acts only when the marker state changes. Showing needs a NestSocket child, and without one
    /// no bird appears.
    /// </summary>
    void UpdateActionMark(bool show)
    {
        if (birdNest.HasBird() == show) {
            return;
        }

        if (show) {
            GameObject socket = GOHelper.FindChild(gameObject, "NestSocket", false);
            if (socket == null) {
                return;
            }

            if (!birdNest.HasBird()) {
                birdNest.AppearBird(socket.transform);
            }
        } else {
            if (birdNest.HasBird()) {
                birdNest.DisappearBird();
            }
        }
    }
}
