/*
 * Runs a pond-fishing rod for a character: it casts the cork, moves it in a coroutine and hooks a
 * pond fish. DropCork places the cork and starts PlayCorkAnimation, which first bobs the cork for
 * three seconds. After that, until Hook sets hookFish or the character enters catch or cancel, it
 * switches the character between pull and release from the wheel flags and moves the cork by
 * character state, fish state and tension. PressWheel, ReleaseWheel, SetTension and
 * AttachFishObject feed that loop from outside, and the loop ends by reattaching the cork.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class PondFishingrod : MonoBehaviour
{
    // state
    private Transform fishingrodRoot  = null;
    private Transform corkObject      = null;

    public CharacterBase actor = null; // NPC who has fishingrod

    // line
    private Vector3 corkTakingPos = Vector3.zero;
    private Vector3 corkTargetPos = Vector3.zero;
    private LineRenderer lineRenderer = null;
    private Transform rodTip = null;

    private GameObject fishingSpotFX = null;

    /// <summary>
    /// Only PressWheel sets this and nothing here clears it, so after the first press the loop
    /// keeps driving the pull and release states.
    /// </summary>
    private bool wheelControlled = false; // wheel is controller
    private bool wheelPressed = false; // wheel press status

    private Bounds pondBounds; // pond activty range
    private PondFishController pondFishController = null;
    private bool hookFish = false;
    /// <summary>
    /// Set through SetTension. Higher values turn the line toward red, reaching full red at 100,
    /// and change the pull and release speeds.
    /// </summary>
    private float tension = 1.0f;

    //-----------------------------------------------------------
    // Monobehaviours
    //-----------------------------------------------------------
    void Awake()
    {
        corkObject = GOHelper.FindChild(gameObject, "cork_helper", false).transform;
        rodTip = GOHelper.FindChild(gameObject, "fishrodhelp", false).transform;
        fishingrodRoot = corkObject.parent;

        lineRenderer = GOHelper.FindChild(gameObject, "line", false).GetComponent<LineRenderer>();
        // The line is enabled here; AttachCorkToRod is what hides it.
        lineRenderer.enabled = true;
    }

    void OnDestroy()
    {
        if (pondFishController != null)
        {
            // The controller is destroyed by its ID unless the fish is in DISAPPEAR; a missing
            // fish object reads as NONE and is still destroyed.
            if (GetFishState() != E_POND_FISH_STATE.DISAPPEAR)
            {
                ManagerBase<FishManager>.Instance.DestroyController(pondFishController.ID);
            }
        }
    }

    public void AttachCork()
    {
        AttachCorkToRod();
    }

    /// <summary>
    /// Keeps the optional spot effect so the loop can slide it along with the cork, then places the
    /// cork, stops the rod's Animation, plays the water sound and starts the cork coroutine.
    /// </summary>
    public void DropCork(Vector3 position, GameObject fishingSpotFX = null)
    {
        this.fishingSpotFX = fishingSpotFX;
        Vector3 cork_target_pos = position;
        
        DetachCorkFromRod(cork_target_pos);

        Animation anim = GetComponent<Animation>();
        if (anim)
        {
            anim.Stop();
        }

        ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Water-Select", 0.8f, false, position);

        StartCoroutine(PlayCorkAnimation());
    }

    private void AttachCorkToRod()
    {
        // Restores the parent found in Awake, so the cork follows the rod again.
        corkObject.parent = fishingrodRoot; 
        lineRenderer.enabled = false;
    }

    private void DetachCorkFromRod(Vector3 corkTargetPos)
    {
        // With no cork, the move is skipped but the target position is still stored for the
        // coroutine.
        if (corkObject != null)
        {
            corkObject.parent = actor.transform;        
            corkObject.transform.position = corkTargetPos;
            corkObject.transform.up = Vector3.up;
        }
        
        this.corkTargetPos  = corkTargetPos;
    }    

    IEnumerator PlayCorkAnimation()
    {
        // Line colour runs from grey at tension 0 to red at tension 100.
        Color NormalTensionColor = new Color(0.7f, 0.7f, 0.7f);
        Color WeakTensionColor = new Color(1.0f, 0.0f, 0.0f);

        PlayFxEffect(corkTargetPos);
        float corkAngle = 0.0f;
        Vector3 targetPos = corkTargetPos;

        hookFish = false;
        float animStartAt = Time.time;

        lineRenderer.material.SetColor("_Color", NormalTensionColor);

        // First phase: for three seconds the cork bobs ±0.05 at sine frequency 3 over the landing
        // point, ignoring input and the fish.
        while (Time.time - animStartAt < 3.0f)
        {
            targetPos = corkTargetPos + Vector3.up * Mathf.Sin(Time.time * 3) * 0.05f;

            UpdateCorkPosition(targetPos, corkAngle, 10.0f);

            lineRenderer.SetPosition(0,rodTip.transform.position);
            lineRenderer.SetPosition(1,corkObject.transform.position);
            yield return null;
        }

        // Cork height at the end of the bob phase; several branches pin the cork's y to it so
        // those motions stay level.
        Vector3 lastCorkPosition = corkObject.transform.position;

        while (!hookFish)
        {
            float speed = 10.0f;

            E_CHARACTER_STATE characterState = actor.GetCurrentCharacterState();
            // Catch or cancel ends the loop without a hook and falls through to the reattach
            // below.
            if (characterState == E_CHARACTER_STATE.POND_FISHING_CATCH || characterState == E_CHARACTER_STATE.POND_FISHING_CANCEL)
            {
                break;
            }

            if (wheelControlled)
            {
                // Wheel up or a resisting fish forces release; wheel down on a fish that is not
                // resisting forces pull. The state checks keep ChangeState from running on every
                // frame.
                if (!wheelPressed || (pondFishController != null && pondFishController.GetFishObject().GetCurrentPondFishState() == E_POND_FISH_STATE.RESIST))
                {
                    if (actor.GetCurrentCharacterState() != E_CHARACTER_STATE.POND_FISHING_RELEASE)
                    {
                        actor.ChangeState(new CharacterStatePondFishingRelease());
                    }
                }
                else
                {
                    if (actor.GetCurrentCharacterState() != E_CHARACTER_STATE.POND_FISHING_PULL)
                    {
                        actor.ChangeState(new CharacterStatePondFishingPull());
                    }
                }
            }

            // characterState was read before the ChangeState above, so a switch made this frame
            // takes effect on the next iteration.
            if (characterState == E_CHARACTER_STATE.POND_FISHING_PULL || characterState == E_CHARACTER_STATE.POND_FISHING_RELEASE)
            {
                if (wheelPressed)
                {
                    if (GetFishState() != E_POND_FISH_STATE.RESIST)
                    {
                        targetPos = actor.transform.position;
                        // Reeling in: the cork heads for the character at 0.1 + 0.1 / tension
                        // units per second, e.g. tension 1 gives 0.2 and tension 50 gives 0.102,
                        // with a fast jitter.
                        speed = 0.1f + 0.1f / tension;
                        targetPos += Vector3.up * (Mathf.Sin(Time.time * 20) * 0.05f);
                    }
                    else
                    {
                        // A resisting fish holds the cork where it is at the bob height, so it
                        // only jitters.
                        targetPos = corkObject.transform.position;
                        targetPos.y = lastCorkPosition.y;
                        targetPos += Vector3.up * (Mathf.Sin(Time.time * 20) * 0.05f);
                    }
                }
                else
                {
                    targetPos = corkTargetPos;
                    // Releasing with no fish controller takes the slow-drift branch below, like a
                    // resisting fish.
                    bool releaseWithNoFish = (pondFishController == null && characterState == E_CHARACTER_STATE.POND_FISHING_RELEASE);
                    if (!releaseWithNoFish && GetFishState() != E_POND_FISH_STATE.RESIST)
                    {
                        // Slack line: speed is 0.1 + tension / 10000, e.g. 0.11 at tension 100,
                        // and the cork dips 0.05 to 0.15 below the landing point.
                        speed = 0.1f + (tension *0.01f)/100f;
                        targetPos += Vector3.up * (Mathf.Sin(Time.time * 15) * 0.05f - 0.1f);
                    }
                    else
                    {
                        // Drifts 0.3 × deltaTime toward the landing point at the bob height;
                        // normalized gives zero once the cork is already there.
                        targetPos = corkObject.transform.position + (targetPos - corkObject.transform.position).normalized * Time.deltaTime * 0.3f;
                        targetPos.y = lastCorkPosition.y;
                        targetPos += Vector3.up * (Mathf.Sin(Time.time * 20) * 0.05f);
                    }
                }
            }
            else
            {
                // Without pull or release, a shaking fish drags the cork 0.15 to 0.25 below the
                // bob height; otherwise it floats 0.08 to 0.12 below the landing point.
                if (GetFishState() == E_POND_FISH_STATE.SHAKE)
                {
                    targetPos = corkTargetPos;
                    targetPos.y = lastCorkPosition.y;
                    targetPos += Vector3.up * (Mathf.Sin(Time.time * 20) * 0.05f - 0.2f);
                }
                else
                {
                    targetPos = corkTargetPos;
                    targetPos += Vector3.up * (Mathf.Sin(Time.time * 5) * 0.02f - 0.1f);
                }
            }

            UpdateCorkPosition(targetPos, corkAngle, speed);

            if (fishingSpotFX != null)
            {
                // The spot effect follows the cork across the water but stays at the bob height.
                fishingSpotFX.transform.position = new Vector3(corkObject.transform.position.x, lastCorkPosition.y, corkObject.transform.position.z);
            }

            lineRenderer.material.SetColor("_Color", Color.Lerp(NormalTensionColor, WeakTensionColor, tension * 0.01f));
            lineRenderer.SetPosition(0, rodTip.transform.position);
            lineRenderer.SetPosition(1, corkObject.transform.position);
            yield return null;
        }

        // After the loop, the line is drawn one last time, a splash plays at the cork and the cork
        // is reattached, which hides the line.
        corkTakingPos = corkObject.transform.position;
        targetPos = corkTakingPos + Quaternion.AngleAxis(corkAngle, Vector3.up) * corkObject.transform.forward * 0.15f - Vector3.up * 0.13f;
        corkAngle += Time.deltaTime * 600f;
        lineRenderer.SetPosition(0, rodTip.transform.position);
        lineRenderer.SetPosition(1, corkObject.transform.position);
        PlayFxEffect(corkObject.transform.position);
        AttachCork();
    }

    /// <summary>
    /// Sets the cork upright, moves it at most speed × deltaTime toward pos, then yaws it by angle
    /// + 90 degrees about its up axis.
    /// </summary>
    private void UpdateCorkPosition(Vector3 pos, float angle, float speed)
    {
        corkObject.transform.up = Vector3.up; 

        Vector3 nextPositionCheckRay = Vector3.MoveTowards(corkObject.transform.position, pos, Time.deltaTime * speed);
        if (pondBounds.Contains(new Vector3(nextPositionCheckRay.x, pondBounds.center.y, nextPositionCheckRay.z)))
        {
            corkObject.transform.position = nextPositionCheckRay;
        }

        corkObject.transform.position = nextPositionCheckRay;
        corkObject.transform.Rotate(Vector3.up, angle + 90.0f);
    }

    public void PlayFxEffect(Vector3 physic_pos)
    {
        GameObject fx_obj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_fish_splash1", null);

        fx_obj.transform.position = physic_pos;
        // The splash is set upright whatever the prefab's rotation.
        fx_obj.transform.up = Vector3.up;
    }

    public void SetTension(float tension)
    {
        this.tension = tension;
    }

    /// <summary>
    /// Wheel input is allowed only with a controller whose fish is shaking, resisting or not
    /// resisting.
    /// </summary>
    public bool CanPressWheel()
    {
        if (pondFishController == null)
        {
            return false;
        }

        return (pondFishController.GetState() == E_POND_FISH_STATE.SHAKE ||
            pondFishController.GetState() == E_POND_FISH_STATE.RESIST ||
            pondFishController.GetState() == E_POND_FISH_STATE.NOT_RESIST);
    }

    public void PressWheel()
    {
        wheelControlled = true;
        wheelPressed = true;
    }

    public void ReleaseWheel()
    {
        wheelPressed = false;
    }

    /// <summary>
    /// The fish record is looked up by reference ID, and the fish is created at the given point
    /// with the cork passed in.
    /// </summary>
    public void AttachFishObject(int fishRefID, Vector3 pondFishSpawnPoint)
    {
        pondFishController = ManagerBase<FishManager>.Instance.CreatePondFishController(BlueprintStorage.Instance.Tables.Fish[fishRefID], corkObject, pondFishSpawnPoint);
    }

    public PondFishObject GetFishObject()
    {
        if (pondFishController == null)
        {
            return null;
        }

        return pondFishController.GetFishObject();
    }

    /// <summary>
    /// NONE stands for no controller or no fish object, so callers can compare states without null
    /// checks.
    /// </summary>
    public E_POND_FISH_STATE GetFishState()
    {
        if (pondFishController == null || pondFishController.GetFishObject() == null)
        {
            return E_POND_FISH_STATE.NONE;
        }

        return pondFishController.GetFishObject().GetCurrentPondFishState();
    }

    public bool IsFishAround()
    {
        if (pondFishController == null)
        {
            return false;
        }

        return pondFishController.GetState() == E_POND_FISH_STATE.RUN_AROUND;
    }

    /// <summary>
    /// With no controller yet, creates one at the cork from the first record the fish table
    /// enumerates. It then sets hookFish to end the coroutine loop, pins the fish to the cork at
    /// zero local pose and puts it in the caught state.
    /// </summary>
    public void Hook()
    {
        if (pondFishController == null)
        {
            foreach (KeyValuePair<int, Fish> fish in BlueprintStorage.Instance.Tables.Fish.Records)
            {
                pondFishController = ManagerBase<FishManager>.Instance.CreatePondFishController(fish.Value, corkObject, corkObject.position);
                break;
            }
        }

        hookFish = true;
        PondFishObject fishObj = pondFishController.GetFishObject();
        fishObj.transform.parent = corkObject;
        fishObj.transform.localPosition = Vector3.zero;
        fishObj.transform.localEulerAngles = Vector3.zero;
        pondFishController.ChangeState(new PondFishStateCatched());
    }
}
