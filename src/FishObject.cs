/*
 * Drives one fish in open water: it waits for its model to load, plays animations and effects, and
 * moves by stepping its logical position toward a target each frame. SetResourceInfo must be
 * called first. The delayed load builds the model, copies animation clips in if the model has
 * none, spawns effects and enters the appear state. Only then does it resume the coroutine queue
 * paused in Awake, so state changes queued through EnqueueChangeState run after the appear state
 * is set. Each frame Update lets FishStateManager run the current state, then updates physics
 * while the target is not yet reached.
 */
using Core;
using UnityEngine;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class FishObject : FieldObject
{
	public FishStateManager stateManager; // refactoring

	int modelID;
	string modelName;
	Animation modelAnim;
	GameObject modelObject;
	public float walkSpeed;
	public float runSpeed;

	public Transform corkObject;
	public Vector3 pivotPosition;
	public GameObject animRootBone;
	public Vector3 rootBoneLocalEulerAngles;
	public string currentAnimName;
	public Vector3 currentLookat;
	public Vector3 targetLookat;

	public GameObject fx_move;
	public GameObject fx_stream;

	protected override void Awake()
	{
		base.Awake();

		useGravity = false;
		rotationSpeed = 3.0f;
		stateManager = new FishStateManager(this);

		// Held paused until LoadModelObject has entered the appear state, so queued state changes
		// do not run against a missing model.
		GetComponent<TraitCoroutineQ>().Pause();
	}

	private new void Start()
	{
		GetComponent<TraitDelayLoading>().Begin(GOHelper.FindChild(this.gameObject, "default"));
	}

	public void OnFreeResource()
	{
		if (modelObject != null)
		{
			if (animRootBone != null)
			{
				// Puts back the root-bone rotation captured at load before the model is handed to
				// ResourceHelper.DestroyFish.
				animRootBone.transform.localEulerAngles = rootBoneLocalEulerAngles;
			}
			ResourceHelper.DestroyFish(modelID, modelObject);
		}
	}

	private new void OnDestroy()
	{
	}

	private void OnLoadResource()
	{
		// Reads the fields stored by SetResourceInfo; if that has not run, they still hold their
		// defaults.
		LoadModelObject(modelID, modelName, boneName);
	}

	string boneName;
	public void SetResourceInfo(int fishRefID, string resName, string boneName, float walkSpeed, float runSpeed, Transform corkObject)
	{
		modelID = fishRefID;
		modelName = resName;
		isOutdoor = true;

		this.boneName = boneName;
		this.walkSpeed = walkSpeed;
		this.runSpeed = runSpeed;
		this.corkObject = corkObject;
	}

	void LoadModelObject(int fishRefID, string resName, string boneName)
	{
		modelObject = ResourceHelper.CreateFish(0, fishRefID, resName, transform);

		modelAnim = modelObject.GetComponent<Animation>();
		modelAnim.playAutomatically = false;
		modelAnim.cullingType = AnimationCullingType.BasedOnRenderers; ;
		modelAnim.enabled = true;

		// A model without clips gets every clip from the AnimSet prefab for its bone name. Each
		// clip is added under its state name, so ChangeAnimation can play it by name.
		if (modelAnim.GetClipCount() == 0)
		{
			var prefab = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Animal, 0, "Animations/AnimSet_" + boneName);
			var anim = prefab.GetComponent<Animation>();
			foreach (AnimationState clip in anim)
				modelAnim.AddClip(clip.clip, clip.name);
		}

		animRootBone = GOHelper.FindChild(gameObject, "bone_fish0");
		rootBoneLocalEulerAngles = animRootBone.transform.localEulerAngles;

		GOHelper.EnableAlpha(modelObject);
		GOHelper.SetAlpha(modelObject, 1);

		LoadFX();

		ChangeState(new FishStateAppear());

		GetComponent<TraitCoroutineQ>().Resume();
	}

	private void LoadFX()
	{
		fx_move = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_fish_move", transform);
		fx_move.transform.localPosition = new Vector3(0.0f, 0.0f, -0.5f);
		fx_move.SetActive(false);
		fx_stream = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_fish_stream1", transform);
		fx_stream.transform.localPosition = new Vector3(0.0f, 0.0f, -0.4f);
		fx_stream.SetActive(false);
	}

	private void OnEnable()
	{
		PlayAnim();
	}

	private void Update()
	{
		if (modelObject == null)
		{
			return;
		}

		var state = GetCurrentFishState();
		// In these two states both the state's Update and UpdatePhysics are skipped here.
		if (state == E_FISH_STATE.SHAKE || state == E_FISH_STATE.CATCHED)
		{
			return;
		}

		if (state == E_FISH_STATE.RUN)
		{
			var up = Vector3.up;
			// Vector3.Slerp clamps its factor to 1. At any frame time of 0.01 s or more (60 fps
			// gives 0.0167 × 100 ≈ 1.67), currentLookat jumps straight to targetLookat.
			currentLookat = Vector3.Slerp(currentLookat, targetLookat, Time.deltaTime * 100);
			transform.LookAt(currentLookat, up);
		}

		stateManager.Update();

		// Physics stops once the fish is within 0.0001 of its target.
		if (DistanceToStop > 0.0001f)
		{
			UpdatePhysics();
		}
	}

	public override void Move(float speed)
	{
		// Position and height each step at most deltaDistance toward their own targets,
		// independently. For example, speed 2 at 0.02 s per frame moves each by up to 0.04. Zero
		// or negative speed leaves both unchanged.
		var deltaDistance = Time.deltaTime * speed;
		if (deltaDistance > 0)
		{
			currentPosition = Vector2.MoveTowards(currentPosition, targetPosition, deltaDistance);
			currentHeight = Mathf.MoveTowards(currentHeight, targetHeight, deltaDistance);

			transformChanged = true;
		}
	}

	public void SetLookat(Vector3 lookat)
	{
		currentLookat = targetLookat = lookat;
	}

	public void SetRotateSpeed(float rot_speed)
	{
		rotationSpeed = rot_speed;
	}

	public void EnqueueChangeState(FishState fishState)
	{
		// Deferred through TraitCoroutineQ, so the change waits while the queue is paused.
		GetComponent<TraitCoroutineQ>().Enqueue(() => {
			ChangeState(fishState);
		});
	}

	public void ChangeState(FishState fishState)
	{
		stateManager.ChangeState(fishState);
	}

	public E_FISH_STATE GetCurrentFishState()
	{
		var state = stateManager.GetCurrentState();
		// With no current state this returns the enum value 0.
		return (E_FISH_STATE)(state != null ? state.ID : 0);
	}

	public float GetCurrentFishStateTime()
	{
		var state = stateManager.GetCurrentState();
		return state != null ? state.stateTime : 0.0f;
	}

	public void SetAlpha(float alpha)
	{
		var renderer = GetComponentInChildren<Renderer>();
		if (renderer)
		{
			var color = renderer.material.color;
			renderer.material.color = new Color(color.r, color.g, color.b, alpha);
		}
	}

	public void SetColor(Color color)
	{
		var renderer = GetComponentInChildren<Renderer>();
		if (renderer)
		{
			renderer.material.color = color;
		}
	}

	public float ChangeAnimation(string animName, bool reset = false)
	{
		currentAnimName = animName;

		if (modelAnim != null)
		{
			// A reset, or an Animation with nothing playing, starts the clip at once and stops the
			// others. Otherwise the clip blends in over 0.3 s.
			if (reset || !modelAnim.isPlaying)
			{
				modelAnim.Play(animName, PlayMode.StopAll);
			}
			else
			{
				modelAnim.CrossFade(animName, 0.3f);
			}
			var clip = modelAnim.GetClip(animName);
			// Returns the full length for a looping clip, otherwise the length less the 0.3 s
			// blend. For example, a 1.2 s one-shot clip gives 0.9.
			return clip.wrapMode == WrapMode.Loop ? clip.length : clip.length - 0.3f;
		}

		return 0.0f;
	}

	/// <summary>
	/// Called from OnEnable to restart the last requested clip. It does nothing before load, while
	/// a clip is playing, or when no clip has been requested.
	/// </summary>
	public virtual void PlayAnim()
	{
		if (modelObject == null)
		{
			return;
		}
		if (modelAnim.isPlaying)
		{
			return;
		}
		if (string.IsNullOrEmpty(currentAnimName))
		{
			return;
		}
		modelAnim.Play(currentAnimName);
	}

	public virtual void StopAnim()
	{
		if (modelObject == null)
		{
			return;
		}
		if (!modelAnim.isPlaying)
		{
			return;
		}
		modelAnim.Stop();
	}
}
