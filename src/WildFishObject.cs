/*
 * Scene component of one wild fish. It takes its settings from the controller, loads its model
 * later through delayed loading, and then runs a small state machine. While not disappearing, it
 * places itself on the flock's shared spline every frame: only the leader advances the iterator,
 * and all fish read from it with their own offsets. Disappearing fish instead move toward a dive
 * target through the base movement and the physics update. Physics updates turn logical position,
 * height and angle into the world transform.
 */
using UnityEngine;

[RequireComponent (typeof(TraitTimeTrigger))]
[RequireComponent (typeof(TraitDelayLoading))]

public class WildFishObject : FieldObject
{
    public WildFishStateManager stateManager;

    private int modelID;
    private string modelName;
    private Animation modelAnim;
    private GameObject modelObject;

    private string boneName;
    public float walkSpeed;
    public float runSpeed;

    /// <summary>
    /// This iterator is shared with the rest of the flock, so advancing it moves every fish.
    /// </summary>
    public BaseSpline.SplineIterator pathIterator;
    public Vector3 positionOffset;

    public GameObject animRootBone;
    /// <summary>
    /// The root bone's starting rotation is saved at load and written back before the model is
    /// handed back for reuse.
    /// </summary>
    public Vector3 rootBoneLocalEulerAngles;

    // Animation
    public string currentAnimName;
    public Vector3 currentLookat;
    public Vector3 targetLookat;

    public long flockID;
    public bool leader;

    /// <summary>
    /// Also subtracted from a non-looping clip's length in the duration that ChangeAnimation
    /// returns.
    /// </summary>
    const float crossFadeTime = 0.3f;

    protected override void Awake ()
    {
        base.Awake ();

        this.useGravity = false;
        this.rotationSpeed = 3.0f;

        // The state manager is created here so ChangeState works as soon as the model loads.
        this.stateManager = new WildFishStateManager (this);
    }

    void Start ()
    {
        var traitDelayLoading = GetComponent<TraitDelayLoading> ();
        // Delayed loading is started on the "default" child; the model itself is built in
        // OnLoadResource.
        traitDelayLoading.Begin (GOHelper.FindChild (gameObject, "default", false));
    }

    public void OnFreeResource ()
    {
        // Nothing is returned when the model was never loaded.
        if (modelObject != null) {
            if (animRootBone != null) {
              animRootBone.transform.localEulerAngles = rootBoneLocalEulerAngles;
            }
            ResourceHelper.DestroyFish (modelID, modelObject);
        }
    }

    void OnDestroy ()
    {

    }

    void OnLoadResource ()
    {
        // Uses the values stored by SetResourceInfo, which the controller calls right after
        // creating the object.
        LoadModelObject (modelID, modelName, boneName);
    }

    public void SetResourceInfo (int fishRefID, string resName, string boneName, float walkSpeed, float runSpeed, long flockID, bool leader, BaseSpline.SplineIterator pathIterator, Vector3 positionOffset)
    {
        this.modelID = fishRefID;
        this.modelName = resName;

        this.isOutdoor = true;
        this.useGravity = false;
        this.boneName = boneName;
        this.walkSpeed = walkSpeed;
        this.runSpeed = runSpeed;

        this.flockID = flockID;
        this.leader = leader;

        this.pathIterator = pathIterator;
        this.positionOffset = positionOffset;
    }

    void LoadModelObject (int fishRefID, string resName, string boneName)
    {
        modelObject = ResourceHelper.CreateFish (0, fishRefID, resName, transform);
        modelAnim = modelObject.GetComponent<Animation> ();
        modelAnim.playAutomatically = false;
        modelAnim.cullingType = AnimationCullingType.BasedOnRenderers;
        modelAnim.enabled = true;

        // Models without their own clips get every clip from the "AnimSet_" prefab chosen by bone
        // name, under the same state names.
        if (modelAnim.GetClipCount () == 0) {
            var res = ResourceHelper.LoadPrefab (E_BUNDLE_TYPE.Animal, 0, "Animations/AnimSet_" + boneName);
            var res_anim = res.GetComponent<Animation> ();
            foreach (AnimationState animState in res_anim) {
                modelAnim.AddClip (animState.clip, animState.name);
            }
        }

        animRootBone = GOHelper.FindChild (gameObject, "bone_fish0", false);
        rootBoneLocalEulerAngles = animRootBone.transform.localEulerAngles;

        GOHelper.DisableAlpha (modelObject);

        SetColor (GameConfig.FishColorInAquarium);
        // Entering Appear here starts behaviour only once the model exists; Appear then switches
        // the color to the in-water one.
        ChangeState (new WildFishStateAppear ());
    }

    void OnEnable ()
    {
        // Restarts the last requested animation when a flock is shown again after Deactivate.
        PlayAnim ();
    }

    void Update ()
    {
        // No state or spline movement runs until the model has loaded.
        if (modelObject == null) {
            return;
        }

        stateManager.Update ();

        var state = GetCurrentFishState ();
        // During a dive, physics is updated only while the fish is farther than 0.0001 from its
        // dive target; the state's Move call does the moving.
        if (state == E_WILD_FISH_STATE.DISAPPEAR) {
            if (DistanceToStop > 0.0001f) {
                UpdatePhysics (true);
            }
        } else if (pathIterator != null) {
            // Reaching the end of the path sends each fish diving forward with the lifetime flag.
            if (pathIterator.IsOnceOut ()) {
                // finish Iter
                ChangeState (new WildFishStateDisappear (true));
                return;
            }

            if (leader) {
                // walkSpeed is 1.0 as set by the controller, so the leader advances the path by
                // Time.deltaTime × 1.0 each frame.
                pathIterator.Iterate (Time.deltaTime * walkSpeed);
            }

            var position = pathIterator.GetPosition () + positionOffset;

            SetPosition (MathFunctions.GetLogicPosByPhysicPos (isOutdoor, position));
            // Spline-following fish are held at a fixed height of -1.5 and face along the path
            // tangent.
            SetHeight (-1.5f);
            SetAngle (MathFunctions.GetAngle (pathIterator.GetTangent ()));

            ForceUpdatePhysics ();
        }
    }

    public override void Move (float speed)
    {
        // One step length drives both the planar position and the height. For example, speed 3 at
        // 0.02 s per frame moves up to 0.06 in each. A step of zero or less changes nothing.
        float step = Time.deltaTime * speed;
        if (step > 0.0f) {
            currentPosition = Vector2.MoveTowards (currentPosition, targetPosition, step);
            currentHeight = Mathf.MoveTowards (currentHeight, targetHeight, step);
            this.transformChanged = true;
        }
    }

    public void SetLookat (Vector3 lookat)
    {
        currentLookat = targetLookat = lookat;
    }

    public void SetRotateSpeed (float rot_speed)
    {
        rotationSpeed = rot_speed;
    }

    public void ChangeState (WildFishState fishState)
    {
        stateManager.ChangeState (fishState, false);
    }

    public E_WILD_FISH_STATE GetCurrentFishState ()
    {
        var state = stateManager.GetCurrentState ();
        // NONE is returned while no state is set, such as before the model loads.
        return (state != null) ? (E_WILD_FISH_STATE)state.ID : E_WILD_FISH_STATE.NONE;
    }

    public void SetAlpha (float alpha)
    {
        // Only the first renderer found among the children is changed. Reading material gives the
        // renderer its own material copy, so other fish are not affected.
        Renderer child_renderer = GetComponentInChildren<Renderer> ();
        if (child_renderer) {
            var curColor = child_renderer.material.color;
            child_renderer.material.color = new Color (curColor.r, curColor.g, curColor.b, alpha);
        }
    }

    public void SetColor (Color color)
    {
        var renderer = GetComponentInChildren<Renderer> ();
        if (renderer) {
            renderer.material.color = color;
        }
    }

    /// <summary>
    /// Returns how long the animation plays: a looping clip's length, or a non-looping clip's
    /// length minus the 0.3 s cross-fade, so 1.0 s gives 0.7. Without a model it returns 0, but the
    /// name is still stored for PlayAnim.
    /// </summary>
    public float ChangeAnimation (string animName, bool reset, float normalizedTime = 0.0f)
    {
        currentAnimName = animName;

        if (modelAnim != null) {
            if (normalizedTime > 0.0f) {
                modelAnim [animName].normalizedTime = normalizedTime;
            }

            // A hard Play is used when asked for or when nothing is playing; otherwise the new
            // clip blends in over 0.3 s.
            if (reset || !modelAnim.isPlaying) {
                modelAnim.Play (animName, PlayMode.StopAll);
            } else {
                modelAnim.CrossFade (animName, crossFadeTime);
            }

            // get wrap mode of clip to check this clip loopable or not
            var clip = modelAnim.GetClip (animName);
            return (clip.wrapMode == WrapMode.Loop) ? clip.length : clip.length - crossFadeTime;
        }

        return 0.0f;
    }

    public virtual void PlayAnim ()
    {
        if (modelObject == null) {
            return;
        }

        // Does nothing if an animation is already running or none has been requested.
        if (modelAnim.isPlaying) {
            return;
        }
        if (string.IsNullOrEmpty (currentAnimName)) {
            return;
        }
        modelAnim.Play (currentAnimName);
    }

    public virtual void StopAnim ()
    {
        if (modelObject == null) {
            return;
        }

        if (!modelAnim.isPlaying) {
            return;
        }
        modelAnim.Stop ();
    }

    protected override void UpdatePhysicPos (bool smooth)
    {
        transformChanged = false;

        // The logical 2D position and height are turned into a world position before they are
        // compared with the transform.
        var targetPos = MathFunctions.GetWorldPhysicPosByLogicPos (isOutdoor, currentPosition, currentHeight);
        var currentPos = cachedTransform.position;

        Vector3 newPos;

        if (targetPos != currentPos) {
            if (smooth) {
                // The step grows with distance, which gives an ease-in: distance 0.5 at 0.02 s per
                // frame moves 0.2 that frame.
                var distSqr = (targetPos - currentPos).magnitude;
                newPos = Vector3.MoveTowards (currentPos, targetPos, Time.deltaTime * distSqr * 20.0f);
            } else {
                newPos = targetPos;
            }
            cachedTransform.position = newPos;
            directionChanged = true;
        } else {
            newPos = targetPos;       // targetPos == currentPos
        }

        // The facing is rebuilt from currentAngle around world up, and rebuilding stops once
        // currentAngle equals targetAngle.
        if (directionChanged) {
            var baseDir = MathFunctions.GetFrontDirByPhysicPos (isOutdoor, newPos, newPos + Vector3.forward);
            var rotation = Quaternion.AngleAxis (currentAngle, Vector3.up);
            baseDir = rotation * baseDir;

            cachedTransform.localRotation = Quaternion.LookRotation (baseDir, Vector3.up);

            if (Mathf.Abs (Mathf.DeltaAngle (currentAngle, targetAngle)) <= Mathf.Epsilon) {
                directionChanged = false;
            }
        }

        // The distances are recalculated after every physics update; DistanceToStop, which the
        // states check, depends on these.
        distanceToStop = Vector2.Distance (currentPosition, targetPosition);
        distanceToTarget = Vector2.Distance (currentPosition, targetPositionOrigin);
    }

    public void MoveTo (Vector3 position)
    {
        UpdateTargetAngle (position);
        UpdateTargetPosition (position);

        // The angle and target are set before Run is entered because Run chooses walk or run from
        // DistanceToStop in its Enter.
        ChangeState (new WildFishStateRun ());
    }
} //class WildFishObject

/// <summary>
/// State manager that gives each wild fish state its fish when the state is set up.
/// </summary>
public class WildFishStateManager : StateManager
{
    WildFishObject fish;

    public WildFishStateManager (WildFishObject fishObject)
        : base ()
    {
        this.fish = fishObject;
    }

    protected override void OnSetupState (StateBase state, bool reset)
    {
        ((state as WildFishState)).Setup (this.fish);
    }
}

/// <summary>
/// Base for wild fish states. The fish is supplied through Setup from the manager's OnSetupState,
/// and the state's ID is the E_WILD_FISH_STATE value cast to int.
/// </summary>
public class WildFishState : StateBaseEx
{
    protected WildFishObject wildFish;

    public WildFishState (E_WILD_FISH_STATE state) : base ((int)state)
    {
    }

    public void Setup (WildFishObject wildFish)
    {
        this.wildFish = wildFish;
    }
}
