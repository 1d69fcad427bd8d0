/*
 * Drives one farm animal: it loads the animal model (asynchronously when the config allows),
 * attaches animation clips and a shadow, and runs a state machine whose states call back into it
 * for outfit, eye and animation changes. Awake pauses the coroutine queue and only
 * SetupModelObject resumes it, so state changes queued before the model exists wait until it is
 * ready. Production timing lives in produceAt; SetLivestockState arms a time trigger that queues a
 * state refresh when that moment passes, and subclasses pick the state in UpdateState. Each frame
 * the animal moves while DistanceToStop stays above a small threshold.
 */
using System;
using UnityEngine;
using Core;

[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class LivestockObject : OverlayObject {
  /// <summary>
  /// Subclasses read default(DateTime) as not fed yet, a past value as produced and a future value
  /// as still raising.
  /// </summary>
  protected DateTime produceAt;

  /// <summary>
  /// Seconds used for cross-fades in ChangeAnimation, and also subtracted from the length it
  /// returns for non-looping clips.
  /// </summary>
  const float crossFadeTime = 0.3f;

  LivestockStateManager stateManager;

  int    bundleNumber;
  int    resourceID;
  string resourceName;
  
  Animation        modelAnim;
  protected GameObject modelObject;
  string           boneName;
  
  float walkSpeed = 0f;
  float runSpeed = 0f;
  
  public int ranchNo;

  GameObject fxShadow;
  Vector2  shadowSize;

  /// <summary>
  /// Handle of a pending async model load; 0 means none is pending, and OnFreeResource checks this
  /// before cancelling.
  /// </summary>
  long asyncOpID = 0;

  public float WalkSpeed {
    get {return walkSpeed;}
  }
  public float RunSpeed {
    get {return runSpeed;}
  }

  protected override void Awake() {
    base.Awake();

    stateManager = new LivestockStateManager(this);

    // Stays paused until SetupModelObject resumes it, so queued state updates do not run before
    // the model exists.
    GetComponent<TraitCoroutineQ>().Pause();
  }

  protected virtual void Start()
  {
    GetComponent<TraitDelayLoading>().Begin(GOHelper.FindChild(gameObject, "default"));
  }

  /// <summary>
  /// Overlay mode is switched off before the model is destroyed, then any load still in flight is
  /// cancelled.
  /// </summary>
  public void OnFreeResource() {
    if (overlayEnabled) {
      SetOverlayRenderMode(false);
    }

    if (modelObject != null)
    {
      ResourceHelper.DestroyAnimal(resourceID, modelObject);
    }

    if (asyncOpID != 0) {
      ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);
    }
  }

  protected virtual void OnDestroy()
  {
  }

  /// <summary>
  /// Coroutines stop when the GameObject is deactivated, so re-enabling queues a forced refresh
  /// that re-enters the state and can restart wandering.
  /// </summary>
  void OnEnable() {
    if (modelObject != null) {
      EnqueueUpdateState(true);
    }
  }

  /// <summary>
  /// Uses the values stored by SetResourceInfo, so that call has to come first.
  /// </summary>
  void OnLoadResource()
  {
    LoadModelObject(bundleNumber, resourceID, resourceName, boneName);
  }

  public void SetResourceInfo(int bundleNumber, int livestockRefID, string resName,
      string boneName, float walkSpeed, float runSpeed, int ranchNo)
  {
    this.bundleNumber = bundleNumber;
    this.resourceID   = livestockRefID;
    this.resourceName = resName;
    this.boneName     = boneName;
    this.walkSpeed       = walkSpeed;
    this.runSpeed        = runSpeed;

    this.ranchNo = ranchNo;
  }

  /// <summary>
  /// Both paths end in SetupModelObject; the async callback clears asyncOpID first so a finished
  /// load is no longer treated as pending.
  /// </summary>
  void LoadModelObject(int bundleNumber, int refID, string resName, string boneName)
  {
    if (GameConfig.IsSupportedAsyncLoading())
    {
      asyncOpID = ResourceHelper.CreateAnimalAsync(bundleNumber,
                                                     refID,
                                                     resName,
                                                     transform,
                                                     GOAction<GameObject>.New(gameObject).OnLive(
         (a) => {
         asyncOpID = 0;
         SetupModelObject(a);
         }));
    }
    else
      SetupModelObject(ResourceHelper.CreateAnimal(bundleNumber, refID, resName, transform));
  }

  void SetupModelObject(GameObject go) {
    modelObject = go;

    if (overlayEnabled) {
      SetOverlayRenderMode(true);
    }
    modelAnim = modelObject.GetComponent<Animation>();
    modelAnim.enabled = true;

    // When the model prefab carries no clips, they are copied by name from a shared animation
    // prefab chosen by boneName, e.g. "Animations/sheep".
    if (modelAnim.GetClipCount() == 0) {
      var anims = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Animal, bundleNumber, "Animations/" + boneName);
      var anim = anims.GetComponent<Animation>();

      foreach (AnimationState a in anim) {
        modelAnim.AddClip(a.clip, a.name);
      }
    }

    // Sets the eye LOD distance per species; a boneName not listed keeps whatever lodDistance
    // AnimalEye already has.
    switch(boneName) {
      case "chicken" : 
        // 닭은 eye Lod을 다른 오브젝트에 설정해 놓았다.
        break;
      case "sheep" :
        modelObject.GetComponent<AnimalEye>().lodDistance = 35f;
        break;
      case "cow" :
        modelObject.GetComponent<AnimalEye>().lodDistance = 25f;
        break;
    }

    // Picks the first state directly rather than through the queue, then resumes the queue so
    // updates queued meanwhile can run.
    UpdateState(false);

    GetComponent<TraitCoroutineQ>().Resume();
  }
  
  protected override void OnEnterOverlayRenderMode()
  {
    if (modelObject != null)
      GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
  }

  protected void SetShadowSize(Vector2 size)
  {
    shadowSize = size;
  }

  /// <summary>
  /// The shadow exists only while the quality setting allows it, and repeated calls keep the
  /// existing one. It is scaled by shadowSize in x and z and turned 90° about x to lie flat, so
  /// SetShadowSize must be called before this.
  /// </summary>
  public void InitShadow()
  {
    var enableCharacterShadow = GameManager.Scene.QualityController.currentSetting.enableCharacterShadow;
    if (enableCharacterShadow) {
      if (fxShadow == null) {
        fxShadow = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Shadow", transform);
        fxShadow.transform.localScale = new Vector3(shadowSize.x, 1, shadowSize.y);
        fxShadow.transform.localEulerAngles = new Vector3(90, 0, 0);
      }
    } else {
      Destroy(fxShadow);
      fxShadow = null;
    }
  }
  
  /// <summary>
  /// Any earlier trigger is stopped so only the newest produceAt fires; a produceAt not in the
  /// future arms nothing and no refresh happens here.
  /// </summary>
  public void SetLivestockState(DateTime produceAt)
  {
    this.produceAt = produceAt;

    var tTimeTrigger = GetComponent<TraitTimeTrigger>();
    tTimeTrigger.StopAll();

    if (produceAt > ManagerBase<NetworkManager>.Instance.Now) {
      tTimeTrigger.Run(produceAt, GOAction.New(this.gameObject).OnLive( () => 
            {
            // 사육 대기시간이 종료 되었으면 상태를 갱신한다.
            EnqueueUpdateState(false);
            }));
    }
  }

  public virtual void SetOutfit(int outfitType)
  {
  }

  public int GetEye() {
    if (modelObject != null) {
      var eye = modelObject.GetComponent<AnimalEye>();
      if (eye != null)
        return eye.eyeIndex;
    }
    return 0;
  }

  public void SetEye(int eyeIndex) {
    if (modelObject == null)
      return;
    var eye = modelObject.GetComponent<AnimalEye>();
    if (eye != null)
      eye.SetEye(eyeIndex);
  }

  /// <summary>
  /// Nothing runs until the model is set up; then the state machine ticks first and physics moves
  /// the animal while it is more than 0.0001 from its stop point.
  /// </summary>
  void Update() {
    if (modelObject == null)
      return;
    stateManager.Update();
    if (0.0001f < DistanceToStop) {
      UpdatePhysics(true);
    }
  }

  /// <summary>
  /// Plays at once when reset is asked or nothing is playing, otherwise cross-fades. A
  /// normalizedTime of 0 leaves the clip time alone. Returns the wait time: full length for looping
  /// clips, length minus 0.3 for others, e.g. a 2.0 s one-shot returns 1.7.
  /// </summary>
  public float ChangeAnimation(string animName, bool reset = false, float normalizedTime = 0)
  {
    if (modelAnim == null)
      return 0;

    if (0 < normalizedTime) {
      modelAnim[animName].normalizedTime = normalizedTime;
    }

    if (reset || !modelAnim.isPlaying) {
      modelAnim.Play(animName, PlayMode.StopAll);
    } else {
      modelAnim.CrossFade(animName, crossFadeTime);
    }

    var state = modelAnim.GetClip(animName);
    return state.wrapMode == WrapMode.Loop ? state.length : state.length - crossFadeTime;
  }

  //----------------------------------------------

  public E_LIVESTOCK_STATE GetCurrentState() {
    var state = stateManager.GetCurrentState();
    return state == null ? E_LIVESTOCK_STATE.NONE : (E_LIVESTOCK_STATE)state.ID;
  }

  /// <summary>
  /// Queued form of ChangeState; it goes through TraitCoroutineQ and so waits while the queue is
  /// paused.
  /// </summary>
  public void EnqueueChangeState(LivestockState state, bool reset = false) {
    GetComponent<TraitCoroutineQ>().Enqueue(() => 
        {
        ChangeState(state, reset);
        });
  }

  protected void ChangeState(LivestockState state, bool reset = false) {
    stateManager.ChangeState(state, reset);
  }

  public void EnqueueUpdateState(bool forced) {
    GetComponent<TraitCoroutineQ>().Enqueue(() => 
        {
        UpdateState(forced);
        });
  }

  /// <summary>
  /// Subclasses choose the state from produceAt here; forced becomes ChangeState's reset flag and
  /// also lets them interrupt a running harvest.
  /// </summary>
  public virtual void UpdateState(bool forced) {}

  /// <summary>
  /// Feeding does not change produceAt; it only queues a refresh of the state.
  /// </summary>
  public void OnFeed() {
    EnqueueUpdateState(false);
  }

  public virtual void OnGather() {
  }
}

/// <summary>
/// Hands the owning livestock to each state as it is set up, so states can drive its outfit, eye
/// and animation.
/// </summary>
public class LivestockStateManager : StateManager {
  LivestockObject livestock;

  public LivestockStateManager(LivestockObject livestock) {
    this.livestock = livestock;
  }

  protected override void OnSetupState(StateBase state, bool reset) {
    (state as LivestockState).Setup(livestock);
  }
}

/// <summary>
/// livestock stays null until LivestockStateManager calls Setup, so states cannot use it in their
/// constructors.
/// </summary>
public class LivestockState : StateBaseEx {
  protected LivestockObject livestock;

  protected LivestockState(E_LIVESTOCK_STATE state) : base((int)state) {}

  public void Setup(LivestockObject livestock) {
    this.livestock = livestock;
  }
}
