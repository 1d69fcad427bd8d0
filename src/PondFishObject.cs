/*
 * Drives one fish in a pond with the same load-then-state pattern as the open-water fish.
 * SetResourceInfo stores the model data and spawn point. The delayed load builds the model with
 * alpha disabled, copies in missing clips, spawns effects and enters PondFishStateAppear at the
 * spawn point. Only then does it resume the coroutine queue paused in Awake, so queued state
 * changes wait for it. Each frame Update runs PondFishStateManager and then physics. A stored
 * animation speed is applied to every clip it starts, and OnFreeResource also removes the sound
 * anchor.
 */
using Core;
using UnityEngine;

[RequireComponent(typeof(TraitCoroutineQ))]
[RequireComponent(typeof(TraitDelayLoading))]
public class PondFishObject : FieldObject
{
	public PondFishStateManager stateManager; // refactoring

	int modelID;
	string modelName;
	Animation modelAnim;
	GameObject modelObject;
	public float walkSpeed;
	public float runSpeed;

	public Transform corkObject;
	Vector3 spawnPoint;

	public GameObject animRootBone;
	public Vector3 rootBoneLocalEulerAngles;
	public string currentAnimName;

	public GameObject fx_move;
	public GameObject fx_stream;
	public GameObject soundTarget;
	float animSpeed = 1.0f;

	protected override void Awake()
	{
		base.Awake();

		useGravity = false;
		rotationSpeed = 3.0f;
		stateManager = new PondFishStateManager(this);

		// Kept paused until LoadModelObject has entered the appear state.
		GetComponent<TraitCoroutineQ>().Pause();
	}

	private new void Start()
	{
		GetComponent<TraitDelayLoading>().Begin(GOHelper.FindChild(this.gameObject, "default"));
	}

	public void OnFreeResource()
	{
		if (soundTarget != null)
		{
			GameObject.Destroy(soundTarget);
			soundTarget = null;
		}
		if (modelObject != null)
		{
			if (animRootBone != null)
			{
				// Restores the root-bone rotation captured at load before the model is handed
				// back.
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
		LoadModelObject(modelID, modelName, boneName);
	}

	string boneName;
	public void SetResourceInfo(int fishRefID, string resName, string boneName, float walkSpeed, float runSpeed, Transform corkObject, Vector3 spawnPoint)
	{
		modelID = fishRefID;
		modelName = resName;
		isOutdoor = true;

		this.boneName = boneName;
		this.walkSpeed = walkSpeed;
		this.runSpeed = runSpeed;
		this.corkObject = corkObject;

		this.spawnPoint = spawnPoint;
	}

	void LoadModelObject(int fishRefID, string resName, string boneName)
	{
		modelObject = ResourceHelper.CreateFish(0, fishRefID, resName, transform);
		// The model starts with alpha disabled; EnableAlpha turns it back on.
		GOHelper.DisableAlpha(modelObject);

		modelAnim = modelObject.GetComponent<Animation>();
		modelAnim.playAutomatically = false;
		modelAnim.cullingType = AnimationCullingType.BasedOnRenderers; ;
		modelAnim.enabled = true;

		if (modelAnim.GetClipCount() == 0)
		{
			var prefab = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Animal, 0, "Animations/AnimSet_" + boneName);
			var anim = prefab.GetComponent<Animation>();
			foreach (AnimationState clip in anim)
				modelAnim.AddClip(clip.clip, clip.name);
		}

		animRootBone = GOHelper.FindChild(gameObject, "bone_fish0");
		rootBoneLocalEulerAngles = animRootBone.transform.localEulerAngles;

		LoadFX();

		// Uses the spawn point stored by SetResourceInfo, so that call must come before loading.
		ChangeState(new PondFishStateAppear(spawnPoint));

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

	public void SetAnimationSpeed(float speed)
	{
		// Only stored here. It is applied the next time ChangeAnimation or PlayAnim starts or
		// blends a clip.
		animSpeed = speed;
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

		// The state is read before stateManager.Update. If the state changes this frame, the
		// physics choice below still follows the old state.
		var state = GetCurrentPondFishState();
		stateManager.Update();

		// While in RESIST or NOT_RESIST, physics runs every frame even at the target. Other states
		// stop once within 0.0001.
		if (state == E_POND_FISH_STATE.RESIST || state == E_POND_FISH_STATE.NOT_RESIST)
		{
			UpdatePhysics();
		}
		else if (DistanceToStop > 0.0001f)
		{
			UpdatePhysics();
		}
	}

	public override void Move(float speed)
	{
		// Same stepping as the open-water fish: speed 3 at 0.02 s per frame moves position and
		// height each by up to 0.06.
		var deltaDistance = Time.deltaTime * speed;
		if (deltaDistance > 0)
		{
			currentPosition = Vector2.MoveTowards(currentPosition, targetPosition, deltaDistance);
			currentHeight = Mathf.MoveTowards(currentHeight, targetHeight, deltaDistance);

			transformChanged = true;
		}
	}

	public void SetRotateSpeed(float rot_speed)
	{
		rotationSpeed = rot_speed;
	}

	public void EnqueueChangeState(PondFishState fishState)
	{
		GetComponent<TraitCoroutineQ>().Enqueue(() => {
			ChangeState(fishState);
		});
	}

	public void ChangeState(PondFishState fishState)
	{
		stateManager.ChangeState(fishState);
	}

	public E_POND_FISH_STATE GetCurrentPondFishState()
	{
		var state = stateManager.GetCurrentState();
		// With no current state this returns the enum value 0.
		return (E_POND_FISH_STATE)(state != null ? state.ID : 0);
	}

	public float GetCurrentPondFishStateTime()
	{
		var state = stateManager.GetCurrentState();
		return state != null ? state.stateTime : 0.0f;
	}

	public void EnableAlpha()
	{
		// Both alpha calls do nothing until the model has loaded.
		if (modelObject != null)
		{
			GOHelper.EnableAlpha(modelObject);
		}
	}

	public void SetAlpha(float alpha)
	{
		if (modelObject != null)
		{
			GOHelper.SetAlpha(modelObject, alpha);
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
			if (reset || !modelAnim.isPlaying)
			{
				// The speed is set on the clip's state before it plays or blends, so every clip
				// started here runs at animSpeed.
				modelAnim[animName].speed = animSpeed;
				modelAnim.Play(animName, PlayMode.StopAll);
			}
			else
			{
				modelAnim[animName].speed = animSpeed;
				modelAnim.CrossFade(animName, 0.3f);
			}
			var clip = modelAnim.GetClip(animName);
			// Returns the full length for a looping clip, otherwise the length less the 0.3 s
			// blend.
			return clip.wrapMode == WrapMode.Loop ? clip.length : clip.length - 0.3f;
		}

		return 0.0f;
	}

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
		modelAnim[currentAnimName].speed = animSpeed;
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
