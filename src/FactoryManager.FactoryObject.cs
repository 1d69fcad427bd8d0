/*
 * Drives one factory building in the town scene: it loads the building model, plays its production
 * animations and effects, and spawns lemur workers around it. SetResourceInfo and AddConstruction
 * must run before loading, because LoadModelObject and SetupModelObject read the ids and names
 * they store. Once the model arrives, SetupModelObject wires up the animation, particles, grid
 * occupancy, lemurs and any scaffolding. The FactoryController found by ctrlId is the shared
 * state; time triggers call back into it when building or production finishes. OnFreeResource
 * gives every loaded object back and cancels a pending load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class FactoryObject : OverlayObject
{
	/// <summary>
	/// Each member name is also a clip name: ToString() of a member is passed to GetClip, Play and
	/// IsPlaying, so renaming a member breaks the lookup of that clip.
	/// </summary>
	enum animType
	{
		idle01 = 0,
		start,
		produce,
		end,
		lemur02,
	}
	
	// load resource
	private int bundleNumber;
	private int modelID;
	private string modelName;
	private GameObject modelObject;

	//factory controller id
	private long ctrlId = 0;
	private bool gridOccupied = false;
	
	// factory construction
	private int constructRefId = 0;
	private string constructResName = string.Empty;
	private GameObject constructObject = null;
	private Animation processAnim;
	private Transform particle;
	private GameObject detailParticle;
	private GameObject detailParticle_1;
	private bool offAnim = false;
	private bool animActive = false;
	// animation play state
	private bool animate = false;
	// is lemur hidden
	private bool isHideLemur = false;

	// async load operator id
	private long asyncOpID = 0;

	// is scaffolding mode
	private bool isScaffolding = false;

	/// <summary>
	/// Rates in units per second, scaled by Time.deltaTime in the construction coroutines: DRT
	/// sinks 2 units a second, the model grows 0.5 a second, and the scaffolding shrinks 0.9 a
	/// second.
	/// </summary>
	const float heightSpeed = 2f;
	const float scaleUpSpeed = 0.5f;
	const float scaleDownSpeed = 0.9f;

	private VFXLight vfxLight;
	private VFXGlow vfxGlow;
	
	private void Start()
	{
		// Passes the "default" child and whether a model is already loaded.
		GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
	}
	
	public void OnFreeResource()
	{
		// Overlay mode is left while modelObject is still assigned, because the overlay code works
		// on that object.
		if (overlayEnabled)
		{
			SetOverlayRenderMode(false);
		}
		
		if (modelObject != null)
		{
			// The model goes back through the helper that matches how it was created, chosen by
			// isScaffolding.
			if (isScaffolding)
				ResourceHelper.DestroyScaffolding(modelID, modelObject);
			else
				ResourceHelper.DestroyFactory(modelID, modelObject);
			modelObject = null;
			processAnim = null;
			vfxLight = null;
			vfxGlow = null;
		}

		if (constructObject != null)
		{
			// DRT may have been lowered by RemoveConstruct; it is reset to zero before the
			// scaffolding is returned for reuse, once that coroutine is stopped from moving it again.
			StopAllCoroutines();
			constructObject.transform.Find("DRT").localPosition = Vector3.zero;
			ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
			constructObject = null;
		}

		// A load still in flight is cancelled so its callback cannot set up a model after the
		// resources are freed.
		if (asyncOpID != 0)
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);
	}

	private void OnDestroy()
	{
	}
	
	private void OnLoadResource()
	{
		LoadModelObject(bundleNumber, modelID, modelName);
	}
	
	private void LoadModelObject(int bundleNumber, int propRefID, string resName)
	{
		if (GameConfig.IsSupportedAsyncLoading())
		{
			if (isScaffolding)
			{
				// The returned operation id is kept so OnFreeResource can cancel the load; the
				// callback clears it once the model arrives.
				asyncOpID = ResourceHelper.CreateScaffoldingAsync(bundleNumber, propRefID, resName, transform,
					GOAction<GameObject>.New(gameObject).OnLive(delegate (GameObject go) {
						asyncOpID = 0;

						SetupModelObject(go);
					}));
			}
			else
			{
				asyncOpID = ResourceHelper.CreateFactoryAsync(bundleNumber, propRefID, resName, transform,
					GOAction<GameObject>.New(gameObject).OnLive(delegate (GameObject go) {
						asyncOpID = 0;

						SetupModelObject(go);
					}));
			}
		}
		else
		{
			if (isScaffolding)
				SetupModelObject(ResourceHelper.CreateScaffolding(bundleNumber, propRefID, resName, transform));
			else
				SetupModelObject(ResourceHelper.CreateFactory(bundleNumber, propRefID, resName, transform));
		}
	}

	private void SetupModelObject(GameObject go)
	{
		// Assigned first, because OnEnterOverlayRenderMode and the helpers below read modelObject.
		modelObject = go;

		if (overlayEnabled)
		{
			SetOverlayRenderMode(true);
		}

		Transform processTrans = modelObject.transform.Find("DRT/SKEL");
		if (processTrans != null)
		{
			processAnim = processTrans.GetComponent<Animation>();
			particle = processTrans.transform.FindChild("particle");
			detailParticle = GOHelper.FindChild(modelObject, "FX_"+modelName+"_particle", false);
			detailParticle_1 = GOHelper.FindChild(modelObject, "FX_"+modelName+"_particle_1", false);
		}

		// Grid occupancy requested before the model loaded is applied now, since PropGrids lives
		// on the model.
		if (gridOccupied)
			SetGridOccupied();
		
		if (processAnim != null)
		{
			PlayAnim(animType.idle01);
		}

		// Expects the controller for ctrlId to be registered; its result is used below without a
		// null check.
		FactoryController ctrl = ManagerBase<FactoryManager>.Instance.FindController(ctrlId);
		// 设置工程状态
		ctrl.ResetProductState();

		// 生成Lemur
		SpawnLemurs();

		// Coroutines cannot start on an inactive object, so the construction sequence and the
		// effects run only when the object is active in the hierarchy.
		if (gameObject.activeInHierarchy)
		{
			if (constructRefId != 0)
			{
				// The scaffolding starts with the model at half scale; the Remove coroutines then
				// grow the model to 1 while they hide the scaffolding.
				constructObject = ResourceHelper.CreateScaffolding(-1, constructRefId, constructResName, transform);
				modelObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					
				if (ctrl.GetData().BuildState == FactoryBuildState.COMPLETECLICKED || ctrl.GetData().BuildState == FactoryBuildState.COMPLETENOW)
					StartCoroutine(PlayFireEffect());
				
				if (ctrl.GetData().BuildState == FactoryBuildState.COMPLETECLICKED)
				{
					StartCoroutine(RemoveCompleteConstruct());
					// BuildState is reset to NONE after the sequence starts, so a later reload
					// does not replay the fireworks or the removal.
					ctrl.GetData().BuildState = FactoryBuildState.NONE;
				}
				else
				{
					StartCoroutine(RemoveConstruct());
					ctrl.GetData().BuildState = FactoryBuildState.NONE;
				}
			}
			else if (ctrl.GetData().BuildState != FactoryBuildState.FIRSTPLACE)
			{
				SceneHelper.SelectVFX.PlayAnim(modelObject);
			}
			
			// FIRSTPLACE suppresses both the select animation and the place effect.
			if (ctrl.GetData().BuildState != FactoryBuildState.FIRSTPLACE)
				StartCoroutine(PlayPlaceEffect());
		}


		// sync with environment setting
		EnvironmentSetting setting = GameManager.Scene.EnvironmentController.currentSetting;
		ApplyLuminance(setting.pointLightLuminance, setting.glowLuminance);
	}
	
	protected override void OnEnterOverlayRenderMode()
	{
		if (modelObject != null)
		{
			GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
		}
	}

	private void OnEnable()
	{
		// SpawnLemurs defers the spawn while the object is inactive; the deferred spawn happens
		// here once the object is active again.
		if (isHideLemur && gameObject.activeInHierarchy)
		{
			SpawnLemurs();
			isHideLemur = false;
		}

		// Reapplies the last production state, because the coroutines and animator states it
		// started do not survive deactivation.
		PlayProcessAnim(animActive);
	}
	
	#region Factory Construction
	public void SetResourceInfo(int bundleNumber, int propRefID, string resName, long factoryId, bool isRecommend, bool isScaffolding = false)
	{
		this.bundleNumber = bundleNumber;
		modelID = propRefID;
		modelName = resName;
		ctrlId = factoryId;
		isHideLemur = false;
		this.isScaffolding = isScaffolding;
	}
	
	// 새로 건물짓기
	public void AddConstruction (int propRefID, string resName)
	{
		constructRefId = propRefID;
		constructResName = resName;
	}
	
	public void SetFactoryStatus(System.DateTime buildAt, long ctrlId)
	{
		// Every pending trigger is stopped before the build-complete callback is scheduled;
		// SetFactoryProductStatus adds its callback without clearing.
		TraitTimeTrigger trigger = GetComponent<TraitTimeTrigger>();
		trigger.StopAll();
		trigger.Run(buildAt, GOAction.New(gameObject).OnLive(() => UpdateStatus(ctrlId)));
	}

	public void SetFactoryProductStatus(System.DateTime finishAt, long ctrlId)
	{
		TraitTimeTrigger trigger = GetComponent<TraitTimeTrigger>();
		trigger.Run(finishAt, GOAction.New(gameObject).OnLive(() => UpdateProductStatus(ctrlId)));
	}
	
	public void ClearTimeCheck()
	{
		TraitTimeTrigger trigger = GetComponent<TraitTimeTrigger>();
		trigger.StopAll();
	}

	/// <summary>
	/// While this is true, PlayProcessAnim returns at once and leaves animActive unchanged.
	/// </summary>
	public void SetOffAim(bool active)
	{
		offAnim = active;
	}

	public void PlayProcessAnim(bool active)
	{
		if (modelObject == null)
		{
			return;
		}

		if (offAnim)
		{
			return;
		}

		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		if ( processAnim != null )
		{
			// A model that has a lemur02 clip loops that clip directly; a model without one goes
			// through the start→produce or end→idle01 sequences in the coroutines.
			AnimationClip testClip = processAnim.GetClip(animType.lemur02.ToString());
			if ( active )
			{
				if ( testClip == null )
				{
					StartCoroutine(PlayProduceAnim());
				}
				else
				{
					PlayAnim(animType.lemur02);
				}
			}
			else
			{
				if ( testClip == null )
				{
					StartCoroutine(StopProduceAnim());
				}
				else
				{
					StopAnim();
					PlayAnim(animType.idle01);
				}
			}
		}

		if ( particle != null )
		{
			particle.gameObject.SetActive(active);
		}

		if (processAnim != null && detailParticle != null)
			StartCoroutine(PlayDetailParticle(active));

		Transform modelTransform = modelObject.transform.Find("DRT/SKEL");

		if ( modelTransform != null )
		{
			bool xDirection = true;
			bool yDirection = true;
			TraitPropUVAnim trait = modelObject.transform.GetComponent<TraitPropUVAnim>();
			if ( trait != null )
			{
				xDirection = trait.uvDirection == TraitPropUVAnim.Direction.X || trait.uvDirection == TraitPropUVAnim.Direction.XY;
				yDirection = trait.uvDirection == TraitPropUVAnim.Direction.Y || trait.uvDirection == TraitPropUVAnim.Direction.XY;
			}

			MeshRenderer[] renderers = modelTransform.GetComponentsInChildren<MeshRenderer>();
			for ( int i = 0; i < renderers.Length; ++i )
			{
				// Only materials using the scrolling-UV shader are changed: each axis speed is 1
				// when active and that axis is allowed by TraitPropUVAnim, else 0. With no trait,
				// both axes scroll.
				if ( renderers[i].material.shader.name == "Custom/Prop - UVAnim" )
				{
					renderers[i].material.SetFloat("_SpeedX", (active == true && xDirection == true)?(1):(0));
					renderers[i].material.SetFloat("_SpeedY", (active == true && yDirection == true)?(1):(0));
				}
			}

			Animator[] animators = modelTransform.GetComponentsInChildren<Animator>();
			for ( int i = 0; i < animators.Length; ++i )
			{
				animators[i].enabled = active;
			}
		}
		// Stored last, so OnEnable can reapply the state and StopProduceAnim can see the previous
		// one.
		animActive = active;
	}

	IEnumerator PlayProduceAnim()
	{
		// A produce clip that is already running is not restarted.
		if ( IsPlaying(animType.produce) )
		{
			yield break;
		}
		// animate marks a start or end transition in progress; a new sequence waits for it so the
		// two clips do not cut each other off.
		while ( animate )
		{
			yield return  null;
		}
		StopAnim();
		// PlayAnim returns 0 when the clip is missing, so the wait then ends on the next frame.
		float anim_length = PlayAnim(animType.start);
		animate = true;
		yield return new WaitForSeconds(anim_length);
		StopAnim();

		animate = false;
		anim_length = PlayAnim(animType.produce);
		yield break;
	}

	IEnumerator StopProduceAnim()
	{
		if ( animActive == false )
		{
			yield break;
		}
		while ( animate )
		{
			yield return  null;
		}
		StopAnim();
		float anim_length = PlayAnim(animType.end);
		animate = true;
		yield return new WaitForSeconds(anim_length);
		StopAnim();
		
		animate = false;
		anim_length = PlayAnim(animType.idle01);
		yield break;
	}

	IEnumerator PlayDetailParticle(bool active)
	{
		if (!active)
		{
			detailParticle.SetActive(active);
			if (detailParticle_1 != null)
				detailParticle_1.SetActive(active);

			yield break;
		}
		
		AnimationClip clip = processAnim.GetClip(animType.produce.ToString());
		if (clip == null)
			yield break;
		
		float clipLength = clip.length;
		
		// Waits until PlayProduceAnim has finished its start clip and produce begins, then shows
		// the particles for one produce clip length at a time until produce stops.
		while (!IsPlaying(animType.produce))
		{
			yield return null;
		}
		
		while (IsPlaying(animType.produce))
		{
			detailParticle.SetActive(true);
			if (detailParticle_1 != null)
				detailParticle_1.SetActive(true);

			yield return new WaitForSeconds(clipLength);
			detailParticle.SetActive(false);
			if (detailParticle_1 != null)
				detailParticle_1.SetActive(false);
		}
	}

	bool IsPlaying(animType anim_type)
	{
		if (processAnim != null)
		{
			AnimationClip clip = processAnim.GetClip(anim_type.ToString());
			if (clip == null)
				return false;
			return processAnim.IsPlaying(anim_type.ToString());
		}
		
		return false;
	}

	float PlayAnim(animType anim_type)
	{
		if ( processAnim != null )
		{
			TraitFactoryParts traitParts = modelObject.GetComponent<TraitFactoryParts>();
			if (traitParts != null)
			{
				// Parts stay visible for every clip except idle01, and StopAnim shows them again.
				traitParts.SetActive(anim_type != animType.idle01);
			}
			AnimationClip clip = processAnim.GetClip(anim_type.ToString());
			if ( clip == null )
			{
				// A missing clip plays nothing and reports length 0.
				return 0f;
			}
			processAnim.Play(anim_type.ToString());
			return clip.length;
		}
		return 0f;
	}

	void StopAnim()
	{
		if ( processAnim != null )
		{
			processAnim.Stop();
			TraitFactoryParts traitParts = modelObject.GetComponent<TraitFactoryParts>();
			if (traitParts != null)
			{
				traitParts.SetActive(true);
			}
		}
	}
	
	public void SetGridOccupied()
	{
		// The flag is kept even before the model exists, so SetupModelObject can apply occupancy
		// once the model loads.
		gridOccupied = true;
		if (modelObject != null)
		{
			PropGrids grids = modelObject.GetComponent<PropGrids>();
			if (grids != null)
			{
				ManagerBase<GridSystem>.Instance.SetOccupied(isOutdoor, grids);
			}
		}
	}
	
	public void UnsetGridOccupied()
	{
		gridOccupied = false;
		if (modelObject != null)
		{
			PropGrids grids = modelObject.GetComponent<PropGrids>();
			if (grids != null)
			{
				ManagerBase<GridSystem>.Instance.UnsetOccupied(isOutdoor, grids);
			}
		}
	}
	#endregion Factory Construction
	

	#region Effect
	IEnumerator PlayFireEffect()
	{
		GameObject fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FireWork_01_4b4", null);
		fx.transform.position = modelObject.transform.position;
		
		yield return new WaitForSeconds(6f);
		
		GameObject.Destroy(fx);
	}
	
	IEnumerator PlayPlaceEffect()
	{
		GameObject fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Place", null);
		fx.transform.position = modelObject.transform.position;
		
		yield return new WaitForSeconds(1f);
		
		GameObject.Destroy(fx);
	}
	#endregion Effect




	IEnumerator RemoveConstruct()
	{
		SceneHelper.SelectVFX.PlayAnim(modelObject);
		// After collisionSpace seconds, SRT is hidden and DRT sinks while the model grows. Example
		// with deltaTime 0.5: DRT y goes 0 → -1 → -2 and the scale goes 0.5 → 0.75 → 1, so the
		// loop ends after two frames. scale starts at 0 so the loop always runs at least once.
		yield return new WaitForSeconds(collisionSpace);

		constructObject.transform.Find("SRT").gameObject.SetActive(false);
		Transform drt = constructObject.transform.Find("DRT");
		float scale = 0f;

		while (drt.localPosition.y > -2f || scale < 1f)
		{
			float height = Mathf.Clamp(drt.localPosition.y - Time.deltaTime * heightSpeed, -2f, 0f);
			scale = Mathf.Clamp01(modelObject.transform.localScale.x + Time.deltaTime * scaleUpSpeed);

			drt.localPosition = new Vector3(drt.localPosition.x, height, drt.localPosition.z);
			modelObject.transform.localScale = new Vector3(scale, scale, scale);

			yield return null;
		}

		// SRT and DRT are put back to their starting state before the scaffolding is returned, and
		// constructRefId is cleared so a reload does not rebuild the scaffolding.
		if (constructObject != null)
		{
			constructObject.transform.Find("SRT").gameObject.SetActive(true);
			constructObject.transform.Find("DRT").localPosition = Vector3.zero;
			ResourceHelper.DestroyScaffolding(constructRefId, constructObject);
			constructObject = null;
			constructRefId = 0;
		}
	}

	IEnumerator RemoveCompleteConstruct()
	{
		yield return new WaitForSeconds(collisionSpace);

		SceneHelper.SelectVFX.PlayAnim(modelObject);

		float scale1 = constructObject.transform.localScale.x;
		float scale2 = modelObject.transform.localScale.x;

		// Runs until the scaffolding has shrunk to 0.2 and the model has grown to 1; from 1 and
		// 0.5, that takes about 0.89 s and 1 s.
		while (scale1 > 0.2f || scale2 < 1f)
		{
			scale1 = Mathf.Clamp(scale1 - Time.deltaTime * scaleDownSpeed, 0.2f, 1f);
			constructObject.transform.localScale = new Vector3(scale1, scale1, scale1);

			scale2 = Mathf.Clamp(scale2 + Time.deltaTime * scaleUpSpeed, 0f, 1f);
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
	
	// Lemur
	public void SpawnLemurs()
	{
		if ( gameObject.activeInHierarchy )
		{
			StartCoroutine(SpawnLemurObjs());
		}
		else
		{
			isHideLemur = true;
		}
	}

	IEnumerator SpawnLemurObjs()
	{
		FactoryController ctrl = ManagerBase<FactoryManager>.Instance.FindController(ctrlId);
		List<CreatureController> objs = ctrl.GetLemurs();
		// Nothing is spawned when the controller has no lemurs.
		if (objs == null || objs.Count == 0)
			yield break;

		List<int> positions = new List<int>();
		for (int i = 0, max = objs.Count; i < max; ++i )
		{
			int angleIndex = FindRandomPos(positions);
			positions.Add(angleIndex);
			SpawnLemur(objs[i], i, angleIndex);
		}
	}
	
	/// <summary>
	/// Draws 0–3 (Random.Range with int bounds excludes 4) until it gets an index not in exist, so
	/// each lemur takes its own quarter-turn around the factory.
	/// </summary>
	private int FindRandomPos(List<int> exist)
	{
		while (true)
		{
			int index = Random.Range(0, 4);
			if (!exist.Contains(index))
				return index;
		}
	}

	private void SpawnLemur(CreatureController ctrl, int toolIndex, int angleIndex)
	{
		// A lemur that already has a creature object is left as it is.
		if (ctrl.CreatureObject != null)
			return;
		
		Quaternion angle = Quaternion.AngleAxis(angleIndex * 90, Vector3.up);
		
		// Tool index 2 stands at the factory centre: both distances are 0 and pos1 equals the
		// position. The others are spawned 2.5 units out and walk in to 1.5 (index 0 or 2) or 1.7
		// (index 1 or 3) units along their quarter-turn direction.
		float moveToDist = toolIndex == 2 ? 0f : 2.5f;
		float distance = 0f;
		if (toolIndex != 2)
		{
			if (angleIndex == 0 || angleIndex == 2)
				distance = 1.5f;
			else if (angleIndex == 1 || angleIndex == 3)
				distance = 1.7f;
		}
		
		Vector3 pos1 = this.transform.position + angle * Vector3.forward * distance;
		Vector3 pos2 = this.transform.position + (pos1 - this.transform.position).normalized * moveToDist;

		ctrl.Spawn(-1, "lemur01", "lemur", true, MathFunctions.GetLogicPosByPhysicPos(true, pos2));
		ctrl.SetAnimWalk("jump_walk01", 2f);
		ctrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, pos1), null);
		ctrl.ChangeState(WorkerFactoryConstruct(ctrl.CreatureObject, toolIndex), 0);
	}
	
	private IEnumerator WorkerFactoryConstruct(CreatureObject creature, int toolIndex)
	{
		// The random start delay staggers the lemurs; the creature then waits until its walk has
		// stopped before it takes up its tools.
		yield return new StateWaitForSeconds(Random.Range(0f, 1f));
		
		while (creature.DistanceToStop > Mathf.Epsilon)
		{
			yield return null;
		}
		
		string tool1 = string.Empty;
		string tool2 = string.Empty;
		string socket1 = string.Empty;
		string socket2 = string.Empty;
		string animName = string.Empty;
		
		// Picks the tools and the work animation by toolIndex. Indexes 1 and 2 set only one
		// socket, so socket2 stays empty, and other indexes leave every string empty.
		if (toolIndex == 0)
		{
			tool1 = "tool_cement01";
			tool2 = "tool_cement02";
			socket1 = "L Hand";
			socket2 = "R Hand";
			animName = "cement01";
		}
		else if (toolIndex == 1)
		{
			tool1 = "tool_hammer";
			tool2 = "tool_nail01";
			socket1 = "R Hand";
			animName = "hammering01";
		}
		else if (toolIndex == 2)
		{
			tool1 = "tool_hammer";
			tool2 = "tool_nail02";
			socket1 = "R Hand";
			animName = "hammering02";
		}
		
		creature.EquipSocketItem(socket1, -1, tool1);
		creature.EquipSocketItem(socket2, -1, tool2);
		creature.PlayAnimation(animName);
	}
	
	// time trigger
	private void UpdateStatus (long ctrlId)
	{
		FactoryController ctrl = ManagerBase<FactoryManager>.Instance.FindController(ctrlId);
		if (ctrl != null)
		{
			// Called when the buildAt trigger fires. It marks the build as COMPLETEAUTO before
			// ChangeFactoryObject, so the next SetupModelObject sees that state.
			ctrl.Despawn();
			ctrl.GetData().BuildState = FactoryBuildState.COMPLETEAUTO;
			ctrl.ChangeFactoryObject();
		}
	}

	// time trigger
	private void UpdateProductStatus (long ctrlId)
	{
		FactoryController ctrl = ManagerBase<FactoryManager>.Instance.FindController(ctrlId);
		if (ctrl != null)
		{
			ctrl.AddCompleteProduct();
		}
	}

	// action
	public void ApplyLuminance(float pointLightValue, float glowValue)
	{
		if (modelObject != null)
		{
			// The light and glow components are looked up and enabled only once per model.
			// OnFreeResource clears them, so a newly loaded model is searched again.
			if (vfxLight == null)
			{
				vfxLight = modelObject.GetComponent<VFXLight>();
				if (vfxLight != null)
					vfxLight.enabled = true;
			}

			if (vfxGlow == null)
			{
				vfxGlow = modelObject.GetComponent<VFXGlow>();
				if (vfxGlow != null)
					vfxGlow.enabled = true;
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
}
