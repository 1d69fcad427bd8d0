/*
 * Spawns a field animal and runs its behaviour as a small state machine. AnimalObject loads the
 * model, asynchronously when supported, and copies animation clips from a bone prefab if the model
 * has none. It then adds a shadow, enters Idle, starts Wander and fades the model in. Deferred
 * calls go through TraitCoroutineQ, which Awake pauses and SetupModelObject resumes, so queued
 * state changes wait for the model. AnimalStateManager gives each state the animal. Idle, Guard,
 * Walk and Run hand off to one another based on DistanceToStop. Disappear and KickSuccess run from
 * the player character, fade out and ask AnimalManager to destroy the controller.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/////////////////////////////////////////////// class AnimalObject

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class AnimalObject : FieldObject
{
	#region member
	/// <summary>
	/// Created in Awake with this object as owner; Update forwards to it only after the model
	/// exists.
	/// </summary>
	private AnimalStateManager stateManager;
	private int				   bundleNumber;
	private int				   modelID;
	private string			   modelName;
	private Animation		   modelAnim;
	private GameObject		   modelObject;
	private string			   boneName;
	private InstanceID		   habitatID;
	private float			   walkSpeed;
	private float			   runSpeed;

	/// <summary>
	/// Used both as the cross-fade length and as the amount trimmed from non-looping clip durations
	/// in ChangeAnimation.
	/// </summary>
	private const float crossFadeTime = 0.3F;

	private GameObject	  fxShadow;
	private Vector2		  shadowSize;

	/// <summary>
	/// Shared flag that ends Wander; Wander resets it to false each time it starts.
	/// </summary>
	private bool		  stopCoroutine;

	/// <summary>
	/// Nonzero while an async model load is pending; the load callback sets it back to 0, and
	/// OnFreeResource cancels it if it is still set.
	/// </summary>
	private long			asyncOpID;
	/// <summary>
	/// Parented under the FX group rather than this object, which is why OnEnable and OnDisable
	/// mirror its active state by hand.
	/// </summary>
	private GameObject		levLock;
	#endregion

	#region interface
	public float WalkSpeed
	{
		get { return walkSpeed; }
	}

	public float RunSpeed
	{
		get { return runSpeed; }
	}

	protected override void Awake()
	{
		base.Awake();
		stateManager = new AnimalStateManager(this);
		// Pausing here makes anything enqueued before the model is ready wait until
		// SetupModelObject resumes the queue.
		GetComponent<TraitCoroutineQ>().Pause();
	}

	private void Start()
	{
		GetComponent<TraitDelayLoading>().Begin(GOHelper.FindChild(gameObject, "default"));
	}

	/// <summary>
	/// Destroys the model, cancels a pending async load and removes the lock icon, in that order.
	/// </summary>
	public void OnFreeResource()
	{
		if (modelObject != null)
			ResourceHelper.DestroyAnimal(modelID, modelObject);

		if (asyncOpID != 0) 
		{
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);
		}

		DestroyLevelLock();
	}

	private void OnDestroy()
	{
		
	}

	private void OnEnable()
	{
		// Before the model exists this is skipped, because SetupModelObject runs the first state
		// update itself.
		if (modelObject != null) {
			EnqueueUpdateState(true);
		}

		if (levLock != null)
		{
			levLock.gameObject.SetActive(true);
		}
	}
	
	private void OnDisable()
	{
		if (levLock != null)
		{
			levLock.gameObject.SetActive(false);
		}
	}

	public void OnLevelUp()
	{
		UpdateLevelLock();
	}

	private void OnLoadResource()
	{
		LoadModelObject(modelID, modelName, boneName);
	}

	/// <summary>
	/// Only stores values; loading reads these fields later, so this must be called before the
	/// model is loaded.
	/// </summary>
	public void SetResourceInfo(int bundleNumber, int animalRefID, string resName, string boneName, float walkSpeed, float runSpeed, InstanceID habitatID)
	{
		this.bundleNumber = bundleNumber;
		this.modelID = animalRefID;
		this.modelName = resName;
		this.boneName = boneName;
		this.walkSpeed = walkSpeed;
		this.runSpeed = runSpeed;
		this.habitatID = habitatID;
	}

	private void LoadModelObject(int refID, string resName, string boneName)
	{
		if(GameConfig.IsSupportedAsyncLoading()) {
			// The op id is kept so OnFreeResource can cancel the load; the callback clears it
			// before setting up the model.
			asyncOpID = ResourceHelper.CreateAnimalAsync( bundleNumber, refID, resName, transform, 
				GOAction<GameObject>.New( gameObject ).OnLive(
					( a ) => {
						asyncOpID = 0;
						SetupModelObject(a);
						return;
					})
				);
		}
		else {
			GameObject go = ResourceHelper.CreateAnimal( bundleNumber, refID, resName, transform );
			SetupModelObject(go);
		}
	}

	/// <summary>
	/// Order: lock icon, animation clips, shadow, Idle plus Wander through UpdateState, then the
	/// Appear fade. Appear is enqueued only if the queue is empty, so queued work is not preceded
	/// by a fade. Resume comes last.
	/// </summary>
	private void SetupModelObject(GameObject go)
	{
		modelObject = go;
		UpdateLevelLock();
		modelAnim = modelObject.GetComponent<Animation>();
		modelAnim.enabled = true;
		// A model with no clips gets them copied by name from the "Animations/" bone prefab, which
		// is destroyed right after.
		if (modelAnim.GetClipCount() == 0)
		{
			GameObject bone = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Animal, "Animations/" + boneName);
			Animation anim = bone.GetComponent<Animation>();
			foreach (AnimationState state in anim)
			{
				modelAnim.AddClip(state.clip, state.name);
			}
			anim.playAutomatically = false;
			Destroy(bone);
		}
		// The size must be set before InitShadow, which reads it only when it creates the shadow.
		SetShadowSize(new Vector2(1F, 1F));
		InitShadow();

		UpdateState(false);
		
		TraitCoroutineQ q = GetComponent<TraitCoroutineQ>();

		if(!q.HasRoutines()) {
			q.Enqueue(Appear());
		}
		
		q.Resume();
	}

	protected void SetShadowSize(Vector2 size)
	{
		this.shadowSize = size;
	}

	/// <summary>
	/// The quality setting is checked on every call: when enabled, the shadow is made once and
	/// kept; when disabled, it is destroyed.
	/// </summary>
	public void InitShadow()
	{
		if (GameManager.Scene.QualityController.currentSetting.enableCharacterShadow)
		{
			if (fxShadow == null)
			{
				fxShadow = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Shadow", transform);
				fxShadow.transform.localScale = new Vector3(shadowSize.x, 1F, shadowSize.y);
			}
		}
		else
		{
			Destroy(fxShadow);
			fxShadow = null;
		}
	}

	public void SetAlpha(float alpha)
	{
		if (modelObject == null) return;

		// Passing true includes inactive renderers. Accessing .material gives each renderer its
		// own material instance.
		Renderer[] renderers = modelObject.GetComponentsInChildren<Renderer>(true);

		if( renderers == null ) return;

		for( int i = 0 ; i < renderers.Length ; ++ i )
		{
			renderers[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
		}
	}

	/// <summary>
	/// Only active skinned renderers are switched, and any tagged with TraitIgnoreSelectVFX keep
	/// their shader. DisableAlpha undoes this with the same filter.
	/// </summary>
	public void EnableAlpha()
	{
		if (modelObject == null) return;
		
		SkinnedMeshRenderer[] renderers = modelObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		if( renderers == null ) return;
		
		for( int i = 0 ; i < renderers.Length ; ++i )
		{
			SkinnedMeshRenderer renderer = renderers[i];

			if(renderer.GetComponent<TraitIgnoreSelectVFX>() == null) {
				renderer.material.shader = Shader.Find("Custom/Prop - Transparent");
				renderer.material.SetFloat("_Alpha", 1F);
			}
		}
	}
	
	public void DisableAlpha()
	{
		if (modelObject == null) return;
		
		SkinnedMeshRenderer[] renderers = modelObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		if( renderers == null ) return;
		
		for( int i = 0 ; i < renderers.Length ; ++ i )
		{
			SkinnedMeshRenderer renderer = renderers[i];

			if(renderer.GetComponent<TraitIgnoreSelectVFX>() == null) {
				renderer.material.shader = Shader.Find("Custom/Prop");
			}
		}
	}

	private void Update()
	{
		if (modelObject == null) return;

		stateManager.Update();

		// The 0.0001 threshold matches the one the states use to decide whether the animal is
		// still moving.
		if (DistanceToStop > 0.0001F)
		{
			UpdatePhysics(true);
		}
	}

	/// <summary>
	/// Plays from scratch when reset is true or nothing is playing, and cross-fades otherwise.
	/// Returns a wait time: the full length for a looping clip, and the length minus 0.3 otherwise,
	/// so a 1.2-second one-shot returns 0.9.
	/// </summary>
	public float ChangeAnimation(string animName, bool reset)
	{
		if (modelAnim != null)
		{
			if (reset || !modelAnim.isPlaying)
			{
				modelAnim.Play(animName, PlayMode.StopAll);
			}
			else
			{
				modelAnim.CrossFade(animName, crossFadeTime);
			}

			AnimationClip clip = modelAnim.GetClip(animName);
			return clip.wrapMode == WrapMode.Loop ? clip.length : clip.length - crossFadeTime;
		}

		return 0F;
	}

	/// <summary>
	/// Accumulates frame time until it reaches 1 second, setting alpha each frame, then goes back
	/// to the opaque shader.
	/// </summary>
	private IEnumerator Appear()
	{
		EnableAlpha();
		float alphaTime = 0F;
		SetAlpha(alphaTime);
		while (alphaTime < 1F)
		{
			alphaTime += Time.deltaTime;
			SetAlpha(MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0F, 1F, alphaTime));
			yield return null;
		}
		DisableAlpha();
	}

	public E_ANIMAL_STATE GetCurrentState()
	{
		StateBase state = stateManager.GetCurrentState();
		// A manager with no current state reports IDLE.
		return (E_ANIMAL_STATE)(state != null ? state.ID : (int)E_ANIMAL_STATE.IDLE);
	}

	public void EnqueueChangeState(AnimalState state, bool reset = false)
	{
		// The state change runs when the queue reaches it, which is only after the model is set
		// up.
		GetComponent<TraitCoroutineQ>().Enqueue( delegate { this.ChangeState(state, reset); } );
	}
	
	public void ChangeState(AnimalState state, bool reset)
	{
		stateManager.ChangeState(state, reset);
	}

	public void EnqueueUpdateState(bool forced)
	{
		GetComponent<TraitCoroutineQ>().Enqueue( delegate { this.UpdateState(forced); } );
	}

	/// <summary>
	/// Enters Idle and starts a new Wander coroutine. A Wander already running is not stopped, and
	/// all running copies share the stopCoroutine flag.
	/// </summary>
	public void UpdateState(bool forced)
	{
		if (modelObject != null)
		{
			ChangeState(new AnimalStateIdle(), forced);
			StartCoroutine(Wander());
		}
	}
	
	public void EnqueueIdleState()
	{
		if (modelObject != null)
		{
			// Setting the target to the current position brings DistanceToStop to zero before
			// Guard starts, and the flag then ends Wander.
			GetComponent<TraitCoroutineQ>().Enqueue( delegate 
			{ 
				UpdateTargetPosition(currentPosition);
				ChangeState( new AnimalStateGuard(), false);
				stopCoroutine = true;
			} );
		}
	}
	
	public void StopWander()
	{
		stopCoroutine = true;
	}
	
	/// <summary>
	/// Checks the state once per second. From Idle, Random.Range(0, 2) gives 0 or 1 with even odds:
	/// 0 means Guard, and 1 means walk to an empty grid cell of the habitat site, but only if that
	/// site is found. Guard, Walk and Run are left to finish on their own. Any other state ends the
	/// loop.
	/// </summary>
	private IEnumerator Wander()
	{
		stopCoroutine = false;

		while (!stopCoroutine)
		{
			E_ANIMAL_STATE stateID = GetCurrentState();
			if( stateID == E_ANIMAL_STATE.IDLE )
			{
				if (stopCoroutine) continue;

				if(UnityEngine.Random.Range(0, 2) == 0) {
					ChangeState( new AnimalStateGuard(), false );
				} else {
					SiteController site = ManagerBase<SiteManager>.Instance.FindController(this.habitatID);

					if(site != null) {
						Vector2 target = site.GetEmptyGridPos();
						UpdateTargetPosition(target);
						ChangeState( new AnimalStateWalk(), false );
					}
				}
			}
			else if( stateID != E_ANIMAL_STATE.GUARD &&
					 stateID != E_ANIMAL_STATE.WALK  &&
					 stateID != E_ANIMAL_STATE.RUN
				   )
			{
				StopWander();
				break;
			}

			yield return new WaitForSeconds(1F);
		}
	}
	#endregion

	#region private
	private void DestroyLevelLock()
	{
		if(levLock != null)
		{
			Destroy(levLock);
			levLock = null;
		}
	}

	/// <summary>
	/// Acts only in the player's own town. It compares the avatar level with fenceOpenLevel, puts
	/// the icon 1 unit above the animal and matches its active state to this object.
	/// </summary>
	private void UpdateLevelLock()
	{
		if(ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			int fenceOpenLevel = 0;

			if(ManagerBase<DataManager>.Instance.GetMyAvatar().Level < fenceOpenLevel)
			{
				if(levLock == null) {
					levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01", GameManager.Scene.FXGroup.transform);
				}

				levLock.transform.position = this.transform.position + new Vector3(0.0f, 1.0f, 0.0f);
				levLock.gameObject.SetActive(this.gameObject.activeSelf);
			}
			else
			{
				DestroyLevelLock();
			}
		}
		else
		{
			DestroyLevelLock();
		}
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateManager

public class AnimalStateManager : StateManager
{
	protected AnimalObject animal;
	
	public AnimalStateManager(AnimalObject animal)
	{
		this.animal = animal;
	}

	/// <summary>
	/// States are created without an animal, so this setup must run before any Enter or Update uses
	/// the animal field.
	/// </summary>
	protected override void OnSetupState(StateBase state, bool reset)
	{
		(state as AnimalState).Setup(animal);
	}
}

/////////////////////////////////////////////// class AnimalState

public class AnimalState : StateBaseEx
{
	#region members
	protected AnimalObject animal;
	#endregion

	#region methods
	/// <summary>
	/// The enum is passed as an int id, and GetCurrentState casts it back.
	/// </summary>
	protected AnimalState(E_ANIMAL_STATE state)
	:	base((int)state)
	{	
	}

	public void Setup(AnimalObject animal)
	{
		this.animal = animal;
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateIdle

public class AnimalStateIdle : AnimalState
{
	#region methods
	public AnimalStateIdle() : base(E_ANIMAL_STATE.IDLE)
	{
	}
	
	public override void Enter()
	{
		animal.ChangeAnimation("idle01", false);
	}
	
	public override void Update()
	{
		if (animal.DistanceToStop > 0.0001F)
		{
			// A pending move target sends the animal from Idle to Walk.
			manager.ChangeState(new AnimalStateWalk(), false);
			return;
		}
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateGuard

public class AnimalStateGuard : AnimalState
{
	float length;

	#region methods
	public AnimalStateGuard() : base(E_ANIMAL_STATE.GUARD)
	{
	}
	
	public override void Enter()
	{
		animal.ChangeAnimation("idle02", false);
		// With int arguments Random.Range excludes the maximum, so the guard lasts 3, 4 or 5
		// seconds.
		length = Random.Range(3, 6);
	}
	
	public override void Update()
	{
		if (length < stateTime)
		{
			manager.ChangeState(new AnimalStateIdle(), false);
			return;
		}
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateWalk

public class AnimalStateWalk : AnimalState
{
	#region methods
	public AnimalStateWalk() : base(E_ANIMAL_STATE.WALK)
	{
	}
	
	public override void Enter()
	{
		animal.ChangeAnimation("walk01", false);
	}
	
	/// <summary>
	/// A distance of 0.0001 or less goes to Idle, and more than 4 goes to Run. Run drops back to
	/// Walk only below 4, so at exactly 4 each state keeps itself. For example, at 6 the animal
	/// runs, at 3.9 it walks, and when it arrives it idles.
	/// </summary>
	public override void Update()
	{
		if (animal.DistanceToStop <= 0.0001F)
		{
			manager.ChangeState(new AnimalStateIdle(), false);
			return;
		}

		if (animal.DistanceToStop > 4.0f)
		{
			manager.ChangeState(new AnimalStateRun(), false);
			return;
		}

		animal.Move(animal.WalkSpeed);
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateRun

public class AnimalStateRun : AnimalState
{
	#region methods
	public AnimalStateRun() : base(E_ANIMAL_STATE.RUN)
	{
	}

	public override void Enter()
	{
		animal.ChangeAnimation("runaway02", false);
	}

	public override void Update()
	{
		if (animal.DistanceToStop <= 0.0001F)
		{
			manager.ChangeState(new AnimalStateIdle(), false);
			return;
		}

		if (animal.DistanceToStop < 4.0f)
		{
			manager.ChangeState(new AnimalStateWalk(), false);
			return;
		}

		animal.Move(animal.RunSpeed);
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateDisappear

public class AnimalStateDisappear : AnimalState
{
	#region methods
	public AnimalStateDisappear() : base(E_ANIMAL_STATE.DISAPPEAR)
	{
	}
	
	public override void Enter()
	{
		animal.EnableAlpha();
		animal.ChangeAnimation("runaway02", false);
		PlayerCharacter character = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		// The target is 5 units from the animal, in the direction away from the player. If both
		// stand at the same spot, the normalized direction is zero and the target is the current
		// position.
		animal.UpdateTargetPosition(animal.currentPosition + ((animal.currentPosition - character.currentPosition).normalized * 5F));
	}
	
	/// <summary>
	/// After 1 second of state time the controller is destroyed, but this call still goes on to set
	/// alpha and move. Alpha fades over that second through the clamp.
	/// </summary>
	public override void Update()
	{
		if (1F < stateTime)
		{
			ManagerBase<AnimalManager>.Instance.DestroyController(animal.GetComponent<Identity>().instanceID);
		}
		animal.SetAlpha(1F - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0F, 1F, Mathf.Clamp01(stateTime)));
		animal.Move(animal.RunSpeed * 2F);
	}
	#endregion
}

/////////////////////////////////////////////// class AnimalStateKickSuccess

public class AnimalStateKickSuccess : AnimalState
{
	#region methods
	public AnimalStateKickSuccess() : base(E_ANIMAL_STATE.KICKSUCCESS)
	{
	}

	public override void Enter()
	{
		if (animal == null) return;
		animal.EnableAlpha();
		PlayerCharacter character = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		animal.UpdateTargetPosition(animal.currentPosition + ((animal.currentPosition - character.currentPosition).normalized * 5F));
	}

	/// <summary>
	/// Plays "damage01" and waits for its returned duration, then waits one more frame. Next it
	/// runs at twice run speed for the runaway clip's duration, fades out over about a second and
	/// destroys the controller. The animal field is checked for null on every frame.
	/// </summary>
	public override IEnumerator Run()
	{
		if (animal == null) yield break;
		yield return new StateWaitForSeconds(animal.ChangeAnimation("damage01", false));
		yield return null;
		float runAnimTime = animal.ChangeAnimation("runaway01", false);

		float startTime = 0F;
		do
		{
			if (animal == null) yield break;
			// startTime accumulates frame time until it reaches the runaway01 clip length.
			startTime = startTime + Time.deltaTime;
			animal.Move(animal.RunSpeed * 2F);
			yield return null;
		}
		while (startTime < runAnimTime);
		
		// With a speed of 1 the fade takes about 1 second; a speed of 2 would halve it.
		float speed = 1F;
		float alphaTime = 0F;
		do
		{
			if (animal == null) yield break;
			alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
			animal.SetAlpha(1F - MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0F, 1F, alphaTime));
			yield return null;
		}
		while (alphaTime < 1F);
		if (animal != null)
		{
			ManagerBase<AnimalManager>.Instance.DestroyController(animal.GetComponent<Identity>().instanceID);
		}
	}
	#endregion
}
