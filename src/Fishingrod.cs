/*
 * Drives a character's fishing-rod cork each frame from the owner's character state. DropCork
 * detaches the cork to a water point, creates a fish flock controller with its target fish, and
 * reads the nibble delay for the local avatar's fishing grade. During the hold, shake, fight,
 * looping and looping-take states, Update bobs, sinks or circles the cork, moves the character on
 * from the target fish's state, and draws the line from rod tip to cork. In any other state Update
 * reattaches the cork, and entering cancel or storage hands the fish back or destroys its
 * controller. Comparing with lastState makes those one-time actions run only on the frame a state
 * is entered.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class Fishingrod : MonoBehaviour
{
    // state
    private bool isAttached  = false; // goes false when cork is released

    public CharacterBase actor  = null; // owner of this fishingrod

    private FishObject targetFish = null; // target fish reference
    /// <summary>
    /// Zero here makes the looping-take state cancel instead of strike.
    /// </summary>
    private int targetFishRefID  = 0;

    private Transform fishingrodRoot  = null;
    private Transform corkObject      = null;

    private FishHabitat habitat  = FishHabitat.River;

    private FishFlockController flockController  = null;

    // line
    private LineRenderer lineRenderer   = null;
    private Transform rodTip      = null;
    /// <summary>
    /// Cork position captured on the first looping-take frame; the take circle is centred on it.
    /// </summary>
    private Vector3 corkTakingPos = Vector3.zero;
    /// <summary>
    /// Water point where the cork landed; the hold, shake, fight and looping offsets are added to
    /// it.
    /// </summary>
    private Vector3 corkTargetPos = Vector3.zero;
    /// <summary>
    /// Goal the cork moves toward at up to 10 units per second on each active fishing frame.
    /// </summary>
    private Vector3 targetPos     = Vector3.zero;

    /// <summary>
    /// Advances only while a fishing state is active, and drives the sine bob.
    /// </summary>
    private float animTimer  = 0.0f;
    /// <summary>
    /// Degrees of spin that only ever grow in this class, carried across states and casts.
    /// </summary>
    private float corkAngle  = 0.0f;

    /// <summary>
    /// State seen at the end of the previous Update, used to detect the frame a state is entered.
    /// </summary>
    E_CHARACTER_STATE lastState;

    /// <summary>
    /// Seconds a running-around fish is given before a player's rod forces a bite; reloaded on
    /// every cast.
    /// </summary>
    private float nibbleTime;

    //-----------------------------------------------------------
    // Monobehaviours
    //-----------------------------------------------------------
    private void Start()
    {
        // The rod starts with the cork on it, so the first AttachToFishingrod call does nothing.
        isAttached  = true;

        // The cork's original parent is remembered here so that AttachToFishingrod can restore it.
        corkObject  = GOHelper.FindChild(gameObject,"cork_helper",false).transform;
        rodTip      = GOHelper.FindChild(gameObject,"fishrodhelp",false).transform;
        fishingrodRoot = corkObject.parent;

        lineRenderer    = GOHelper.FindChild(gameObject,"line",false).GetComponent<LineRenderer>();
        // The line stays hidden until DropCork detaches the cork.
        lineRenderer.enabled   = false;
    }

    /// <summary>
    /// Copies the named fishing clips from the root Animation onto every Animation in the
    /// hierarchy, the root included, so each part answers to the same clip names; clips the root
    /// lacks are skipped, and a root without Animation makes this do nothing.
    /// </summary>
    public void InitAnimation(GameObject fishrodObject)
    {
        Animation rootanim = fishrodObject.GetComponent<Animation>();
        if(rootanim == null) return;

        SetAnimationSpeed(rootanim,1.0f);
        // With playAutomatically off, no default clip starts by itself; BasedOnRenderers culling
        // stops evaluation while the renderers are not visible.
        rootanim.playAutomatically = false;
        rootanim.cullingType = AnimationCullingType.BasedOnRenderers; 

        AnimationClip clip_fishidle01        = rootanim.GetClip("fishidle01");
        AnimationClip clip_fishwalk01        = rootanim.GetClip("fishwalk01");
        AnimationClip clip_fishrun01         = rootanim.GetClip("fishrun01");
        AnimationClip clip_fishcasting01     = rootanim.GetClip("fishcasting01");
        AnimationClip clip_fishhold01        = rootanim.GetClip("fishhold01");
        AnimationClip clip_fishshake01       = rootanim.GetClip("fishshake01");
        AnimationClip clip_fishfight01       = rootanim.GetClip("fishfight01");
        AnimationClip clip_fishlooping01     = rootanim.GetClip("fishlooping01");
        AnimationClip clip_fishstrike01      = rootanim.GetClip("fishstrike01");
        AnimationClip clip_fishrelease01     = rootanim.GetClip("fishrelease01");
        AnimationClip clip_fishreleasestrike01     = rootanim.GetClip("fishreleasestrike01");
        AnimationClip clip_fishnice01     = rootanim.GetClip("fishnice01");

        Animation[] anims = fishrodObject.GetComponentsInChildren<Animation>();
        foreach(Animation anim in anims)
        {
            if(clip_fishidle01 != null)          anim.AddClip(clip_fishidle01        , "fishidle01");
            if(clip_fishwalk01 != null)          anim.AddClip(clip_fishwalk01        , "fishwalk01");
            if(clip_fishrun01 != null)           anim.AddClip(clip_fishrun01         , "fishrun01");
            if(clip_fishcasting01 != null)       anim.AddClip(clip_fishcasting01     , "fishcasting01");
            if(clip_fishhold01 != null)          anim.AddClip(clip_fishhold01        , "fishhold01");
            if(clip_fishshake01 != null)         anim.AddClip(clip_fishshake01       , "fishshake01");
            if(clip_fishfight01 != null)         anim.AddClip(clip_fishfight01       , "fishfight01");
            if(clip_fishlooping01 != null)       anim.AddClip(clip_fishlooping01     , "fishlooping01");
            if(clip_fishstrike01 != null)        anim.AddClip(clip_fishstrike01      , "fishstrike01");
            if(clip_fishrelease01 != null)       anim.AddClip(clip_fishrelease01     , "fishrelease01");
            if(clip_fishreleasestrike01 != null) anim.AddClip(clip_fishreleasestrike01     , "fishreleasestrike01");
            if(clip_fishnice01 != null)          anim.AddClip(clip_fishnice01     , "fishnice01");

            SetAnimationSpeed(anim,1.0f);
        }
    }

    /// <summary>
    /// Enumerating an Animation yields its AnimationStates, so every clip on it gets the same
    /// speed; null is ignored.
    /// </summary>
    private void SetAnimationSpeed(Animation animation, float speed)
    {
        if(animation == null) return;

        foreach(AnimationState state in animation)
        {
            state.speed = speed;
        }
    }

    private void Update()
    {
        // actor must be assigned before the first frame, since every branch reads its state.
        E_CHARACTER_STATE state = actor.GetCurrentCharacterState();

        bool editflag = false;
        // Fishing is active
        switch (state)
        {   
            case E_CHARACTER_STATE.FISHING_HOLD:
            case E_CHARACTER_STATE.FISHING_SHAKE:
            case E_CHARACTER_STATE.FISHING_FIGHT:
            case E_CHARACTER_STATE.FISHING_LOOPING:
            case E_CHARACTER_STATE.FISHING_LOOPING_TAKE:
                {
                    editflag = true;
                }
                break;
        }

        // Only these five states move the cork and draw the line; every other state takes the
        // reattach branch.
        if(editflag)
        {
            corkObject.transform.up  = Vector3.up; 
            // Bob of ±0.05 units with a sine period of 2π/3, about 2.1 seconds, computed from the
            // timer before it advances.
            Vector3 wave = Vector3.up * Mathf.Sin(animTimer * 3) * 0.05f;   
            animTimer   += Time.deltaTime;

            if (state == E_CHARACTER_STATE.FISHING_HOLD)
            {
                if (targetFish != null)
                {
                    // A shaking fish switches the character to shake and calls DismissFlock with
                    // the target fish; a disappearing fish cancels and calls it with null.
                    if (targetFish.GetCurrentFishState() == E_FISH_STATE.SHAKE)
                    {
                        actor.ChangeState(new CharacterStateFishingShake());
                        flockController.DismissFlock(targetFish);
                    }
                    else if (targetFish.GetCurrentFishState() == E_FISH_STATE.DISAPPEAR)
                    {
                        actor.ChangeState(new CharacterStateFishingCancel());
                        flockController.DismissFlock(null);
                    }
                    else if((actor is PlayerCharacter) && targetFish.GetCurrentFishState() == E_FISH_STATE.RUN_AROUND)
                    {
                        // Only a player's rod forces the bite, and only once the fish has been
                        // running around longer than nibbleTime.
                        if (targetFish.GetCurrentFishStateTime() > nibbleTime)
                        {
                            targetFish.ChangeState(new FishStateBite(targetFishRefID == 0)); //if ref id of target fish 0, arrow visible
                        }
                    }
                }

                // Move
                targetPos = corkTargetPos + wave;
            }
            else if (state == E_CHARACTER_STATE.FISHING_SHAKE)
            {
                // Faster shake at sine frequency 15 around a 0.1 dip, so the cork sits 0.05 to
                // 0.15 units below its landing point.
                targetPos = corkTargetPos + Vector3.up * (Mathf.Sin(animTimer * 15) * 0.05f - 0.1f);
            }
            else if (state == E_CHARACTER_STATE.FISHING_FIGHT)
            {
                // Move
                targetPos = corkTargetPos + Vector3.up * -0.2f;

                // FishFight reparents the fish to the cork only on the first fight frame.
                if (lastState != E_CHARACTER_STATE.FISHING_FIGHT)
                {
                    FishFight(targetFish);
                }
            }
            else if (state == E_CHARACTER_STATE.FISHING_LOOPING)
            {
                // The cork circles its landing point: its forward, turned corkAngle degrees about
                // its up axis, pushes the goal 0.5 units out and 0.3 down, and the angle grows 350
                // degrees per second.
                Quaternion snipe   = Quaternion.AngleAxis(corkAngle, corkObject.transform.up);
                // Move
                targetPos = corkTargetPos + wave + snipe * corkObject.transform.forward * 0.5f - Vector3.up * 0.3f;
                corkAngle += Time.deltaTime * 350f;
            }
            else if (state == E_CHARACTER_STATE.FISHING_LOOPING_TAKE)
            {
                // Entering from looping fixes the circle centre at the cork's current spot;
                // entering from any other state keeps the previous corkTakingPos.
                if (lastState == E_CHARACTER_STATE.FISHING_LOOPING)
                {
                    corkTakingPos = corkObject.transform.position;
                }

                Quaternion snipe  = Quaternion.AngleAxis(corkAngle, Vector3.up);
                // Move
                targetPos = corkTakingPos + snipe * corkObject.transform.forward * 0.15f - Vector3.up * 0.13f;
                corkAngle += Time.deltaTime * 600f;
                // A splash spawns on each frame this branch runs.
                PlayFxEffect(corkObject.transform.position);

                // A nonzero reference ID turns the take into a strike on the target fish; zero
                // cancels and calls DismissFlock with null.
                if (targetFishRefID != 0)
                {
                    actor.ChangeState(new CharacterStateFishingStrike(targetFish));
                }
                else
                {
                    actor.ChangeState(new CharacterStateFishingCancel());
                    flockController.DismissFlock(null);
                }
            }
            // Roation
            corkObject.transform.position = Vector3.MoveTowards(corkObject.transform.position, targetPos, Time.deltaTime * 10f);
            // This runs after the cork moves at most 10 × deltaTime units toward targetPos; the
            // yaw of corkAngle + 90 degrees is added on top of the upright reset at the top of the
            // branch.
            corkObject.transform.Rotate(0f, corkAngle + 90.0f, 0f, Space.Self);

            // Line
            lineRenderer.SetPosition(0,rodTip.transform.position);
            // Endpoints are refreshed on every active frame; the line stays enabled from DropCork
            // until reattachment.
            lineRenderer.SetPosition(1,corkObject.transform.position);
        }
        else
        {
            // Returns at once when already attached, so calling it on every inactive frame is
            // cheap.
            AttachToFishingrod();

            if (actor.GetCurrentCharacterState() == E_CHARACTER_STATE.FISHING_CANCEL)
            {
                // Cleanup runs only on the frame cancel is entered, and what it does depends on
                // the state before it.
                if (lastState != E_CHARACTER_STATE.FISHING_CANCEL)
                {
                    switch (lastState)
                    {
                        // After a strike, nice or storage, the fish's controller is only destroyed
                        // by its instance ID.
                        case E_CHARACTER_STATE.FISHING_STRIKE:
                        case E_CHARACTER_STATE.FISHING_NICE:
                        case E_CHARACTER_STATE.FISHING_STORAGE:
                            if (targetFish != null)
                            {
                                ManagerBase<FishManager>.Instance.DestroyController(targetFish.GetComponent<Identity>().instanceID);
                            }
                            break;

                        default:
                            // From any other state the fish goes back to the scene's fish group
                            // and is told to disappear, the flock is dismissed with it, and a
                            // splash plays at the cork.
                            FishDisappear(targetFish);
                            if (flockController != null) flockController.DismissFlock(targetFish);
                            PlayFxEffect(corkObject.transform.position);
                            break;
                    }
                }
            }
            else if (actor.GetCurrentCharacterState() == E_CHARACTER_STATE.FISHING_STORAGE)
            {
                // Storage returns the fish to the fish group and destroys its controller once, on
                // entry.
                if (lastState != E_CHARACTER_STATE.FISHING_STORAGE)
                {
                    FishStorage(targetFish);
                }
            }
        }

        // Recorded after all handling, so the next frame's entry checks compare against this
        // frame.
        lastState = actor.GetCurrentCharacterState();
    }

    /// <summary>
    /// Pins the fish to the cork at zero local position and rotation, so it follows the cork's
    /// movement.
    /// </summary>
    private void FishFight(FishObject fish)
    {
        fish.transform.parent = corkObject;
        fish.transform.localPosition = Vector3.zero;
        fish.transform.localEulerAngles = Vector3.zero;
    }

    private void FishDisappear(FishObject fish)
    {
        if(fish == null) return;

        fish.transform.parent = GameManager.Scene.FishGroup.transform;
        fish.ChangeState(new FishStateDisappear(false));
    }

    private void FishStorage(FishObject fish)
    {
        fish.transform.parent = GameManager.Scene.FishGroup.transform;
        ManagerBase<FishManager>.Instance.DestroyController(fish.GetComponent<Identity>().instanceID);
    }

    private void AttachToFishingrod()
    {
        if (isAttached)
            return;

        // Restores the parent found in Start and hides the line.
        corkObject.parent   = fishingrodRoot; 
        lineRenderer.enabled = false;
        isAttached = true;
    }

    /// <summary>
    /// Ignored while already detached, so a second DropCork mid-cast keeps the first cast's
    /// position and fish.
    /// </summary>
    private void DetachFromFishingrod(Vector3 corkTargetPos, int targetFishRefID, FishHabitat habitat)
    {
        if (!isAttached)
            return;

        // Under the actor, the cork no longer follows the rod's transforms but still moves with
        // the character.
        corkObject.parent = actor.transform; 
        corkObject.transform.position = corkTargetPos;
        corkObject.transform.up = Vector3.up;
        this.targetFishRefID   = targetFishRefID;
        this.corkTargetPos  = corkTargetPos;
        lineRenderer.enabled = true;
        
        isAttached          = false;

        PlayFxEffect(corkTargetPos);

        // The flock is built around the cork from the cast's reference ID and habitat, and its
        // target fish is what Update watches.
        flockController = ManagerBase<FishManager>.Instance.CreateFishFlockController(corkObject, targetFishRefID, habitat);
        targetFish = flockController.GetTargetFish();

        // Indexes the fishing grade table by the local avatar's grade, whichever character owns
        // this rod.
        nibbleTime = BlueprintStorage.Instance.Tables.FishingGrade[ManagerBase<DataManager>.Instance.GetMyAvatar().GetFishingGrade()].FishNibbleTime;
    }

    /// <summary>
    /// Entry point for a cast: detaches the cork, stops the rod's own Animation and plays the water
    /// sound at the landing point.
    /// </summary>
    public void DropCork(Vector3 corkTargetPos, int targetFishRefID, FishHabitat habitat)
    {
        DetachFromFishingrod(corkTargetPos, targetFishRefID, habitat);

        Animation anim = GetComponent<Animation>();
        if (anim)
        {
            anim.Stop();
        }

        ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Water-Select", 0.8f, false, corkTargetPos);
    }

    public void PlayFxEffect(Vector3 physic_pos)
    {
        GameObject fx_obj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_fish_splash1", null);

        fx_obj.transform.position = physic_pos;
    }

    public Vector3 GetCorkPosition()
    {
        return corkObject.position;
    }

    /// <summary>
    /// Checks the passed state, not the actor's. It returns true for all eleven fishing states, a
    /// wider set than the five Update animates.
    /// </summary>
    public bool IsFishing(E_CHARACTER_STATE state)
    {
        switch(state)
        {
            case E_CHARACTER_STATE.FISHING_CANCEL:
            case E_CHARACTER_STATE.FISHING_CASTING:
            case E_CHARACTER_STATE.FISHING_PSEUDO_CASTING:
            case E_CHARACTER_STATE.FISHING_HOLD:
            case E_CHARACTER_STATE.FISHING_SHAKE:
            case E_CHARACTER_STATE.FISHING_FIGHT:
            case E_CHARACTER_STATE.FISHING_LOOPING:
            case E_CHARACTER_STATE.FISHING_LOOPING_TAKE:
            case E_CHARACTER_STATE.FISHING_STRIKE:
            case E_CHARACTER_STATE.FISHING_NICE:
            case E_CHARACTER_STATE.FISHING_STORAGE:
                return true;
        }

        return false;
    }

    /// <summary>
    /// True only while the target fish is running around, the same state in which a player's rod
    /// counts toward nibbleTime.
    /// </summary>
    public bool CanFishTimeStart()
    {
        return (targetFish != null && targetFish.GetCurrentFishState() == E_FISH_STATE.RUN_AROUND);
    }
}
