/*
 * Plays a delivery dragon's round trip from server departure and arrival times: a ready and
 * takeoff sequence with a lemur rider that fades away, a hidden phase while travelling, a landing
 * sequence with the lemur, then idle. PlayDelivering picks the phase from the network clock and
 * schedules the landing through TraitTimeTrigger, while the sequences run as coroutines queued on
 * TraitCoroutineQ. The state field keeps a phase from being started twice, and OnDisable stops
 * both, removes the lemur and resets the state to None.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeliveryDragon : MonoBehaviour
{
    private Animation anim;

    /// <summary>
    /// None means nothing is being shown, including after the takeoff fade; Hidden means travelling
    /// with a landing scheduled.
    /// </summary>
    public enum DragonState
    {
        None,
        Idle,
        Ready,
        Start,
        End,
        Hidden,
    }
    private DragonState state = DragonState.None;

    private const string ClipReady = "ready01";
    private const string ClipStart = "start";
    private const string ClipEnd = "end";
    private const string ClipIdle = "idle01";

    /// <summary>
    /// Lemur clips played alongside the dragon's start and end clips.
    /// </summary>
    private const string ClipLemurStart = "DeliveryEle_DragonA01_start";
    private const string ClipLemurEnd = "DeliveryEle_DragonA01_end";

    private void Start()
    {
        GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.DeliveryDragon;
    }

    private void OnDisable()
    {
        DespawnLemur();
        GOHelper.GetComponent<TraitCoroutineQ>(this.gameObject).StopAll();
        GOHelper.GetComponent<TraitTimeTrigger>(this.gameObject).StopAll();
        state = DragonState.None;
    }

    private void SetActive(bool active)
    {
        if (active)
        {
            this.gameObject.SetActive(true);

            if (anim == null)
            {
                // Found once, including inactive children, since the takeoff and hidden phases
                // deactivate the animation object; it is re-enabled and its effects reset on every
                // activation.
                anim = GetComponentInChildren<Animation>(true);
            }
            anim.gameObject.SetActive(true);
            anim.GetComponent<TraitDeliveryDragon>().ResetVfx();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        SetActive(false);
        state = DragonState.None;
    }

    public void PlayIdle()
    {
        // Repeat calls are ignored; a cross-fade is used only when another clip is still playing.
        if (state == DragonState.Idle) return;
        SetActive(true);

        anim.GetComponent<TraitDeliveryDragon>().ActiveVfx(true, false, false);

        if (anim.isPlaying)
        {
            anim.CrossFade(ClipIdle, 0.3f);
        }
        else
        {
            anim.Play(ClipIdle);
        }
        state = DragonState.Idle;
    }

    public void PlayArrive()
    {
        // The state turns End as soon as the landing is queued, so a second trigger before it runs
        // is ignored.
        if (state == DragonState.End) return;
        SetActive(true);

        GOHelper.GetComponent<TraitCoroutineQ>(this.gameObject)
            .Enqueue(OnArriveAndPlayIdle());

        state = DragonState.End;
    }

    private IEnumerator OnArriveAndPlayIdle()
    {
        lemurCtrl = SpawnLemur();
        lemurCtrl.ChangeState(LemurEnd(lemurCtrl), 0);

        anim.GetComponent<TraitDeliveryDragon>().ActiveVfx(false, false, true);

        float length = anim[ClipEnd].length;
        anim.Play(ClipEnd);
        // Example: a 4 second end clip starts the lemur fade after 2.5 seconds; alpha drops by 1
        // per second, so the lemur is gone about a second later and the dragon then idles.
        yield return new WaitForSeconds(length - 1.5f);

        float alpha = 1;
        GOHelper.EnableAlpha(lemurCtrl.CreatureObject.gameObject, 0);

        while (alpha > 0f)
        {
            GOHelper.SetAlpha(lemurCtrl.CreatureObject.gameObject, alpha);
            yield return null;
            alpha = Mathf.Clamp01(alpha - Time.deltaTime);
        }
        GOHelper.SetAlpha(lemurCtrl.CreatureObject.gameObject, alpha);
        yield return null;

        GOHelper.DisableAlpha(lemurCtrl.CreatureObject.gameObject);

        DespawnLemur();
        PlayIdle();
    }

    public void PlayDelivering(DateTime departAt, DateTime arriveAt, bool coolTimeSkipped)
    {
        SetActive(true);

        var readyTotalSec = anim[ClipReady].length;
        var startTotalSec = anim[ClipStart].length;
        var endTotalSec = anim[ClipEnd].length;

        var toArriveSec = arriveAt - ManagerBase<NetworkManager>.Instance.Now;

        // Only the schedule from the latest call survives.
        GOHelper.GetComponent<TraitTimeTrigger>(this.gameObject).StopAll();

        // With the cool time skipped, a dragon showing nothing plays the landing, and one already
        // showing something goes straight to idle.
        if (coolTimeSkipped)
        {
            if (this.state == DragonState.None)
            {
                Debug.Log("CoolTime Skipped & Arrive");
                Stop();
                this.PlayArrive();
            }
            else
            {
                Debug.Log("CoolTime Skipped & Idle");
                Stop();
                this.PlayIdle();
            }
            return;
        }

        // Less than ready plus half of start since departure counts as departing; with a 2 second
        // ready and a 6 second start that window is 5 seconds. The landing is then scheduled one
        // end-clip length before arriveAt, unless PlayReady refuses because the dragon is in End
        // or Hidden.
        if (((ManagerBase<NetworkManager>.Instance.Now - departAt).TotalSeconds) < (readyTotalSec + startTotalSec / 2))
        {
            Debug.Log("Depart");
            if (PlayReady() || state == DragonState.Ready || state == DragonState.Start)
            {
                GOHelper.GetComponent<TraitTimeTrigger>(this.gameObject)
                    .Run(arriveAt - TimeSpan.FromSeconds(endTotalSec),
                        GOAction.New(this.gameObject).OnLive(() => this.PlayArrive()));
            }
        }
        else if (0 < toArriveSec.TotalSeconds && toArriveSec.TotalSeconds < endTotalSec)
        {
            // Arrival is closer than one end-clip length, so the landing starts at once.
            Debug.Log("Arrive");
            this.PlayArrive();
        }
        else if (toArriveSec.TotalSeconds <= 0)
        {
            Debug.Log("Idle");
            this.PlayIdle();
        }
        else
        {
            Debug.Log("Hide");
            // Further away, the dragon stays hidden until the scheduled landing.
            state = DragonState.Hidden;
            anim.gameObject.SetActive(false);
            GOHelper.GetComponent<TraitTimeTrigger>(this.gameObject)
                .Run(arriveAt - TimeSpan.FromSeconds(endTotalSec),
                    GOAction.New(this.gameObject).OnLive(() => this.PlayArrive()));
        }
    }

    private void Stop()
    {
        GOHelper.GetComponent<TraitCoroutineQ>(this.gameObject).StopAll();
        GOHelper.DisableAlpha(this.gameObject);
        DespawnLemur();
    }

    private bool PlayReady()
    {
        // Takeoff can only start from None or Idle.
        if ((this.state == DragonState.None || this.state == DragonState.Idle) == false)
        {
            return false;
        }

        SetActive(true);
        GOHelper.GetComponent<TraitCoroutineQ>(this.gameObject).Enqueue(OnPlayReadyAndStart());
        state = DragonState.Ready;
        return true;
    }

    private IEnumerator OnPlayReadyAndStart()
    {
        anim.CrossFade(ClipReady, 0.3f);
        // Waiting 0.3 seconds less than the ready clip lets the start clip's 0.3 second cross-fade
        // begin as ready ends.
        yield return new WaitForSeconds(anim[ClipReady].length - 0.3f);

        lemurCtrl = SpawnLemur();
        lemurCtrl.ChangeState(LemurStart(lemurCtrl), 0);

        anim.GetComponent<TraitDeliveryDragon>().ActiveVfx(false, true, false);

        state = DragonState.Start;
        anim.CrossFade(ClipStart, 0.3f);
        // Example: a 6 second start clip begins fading dragon and lemur after 3 seconds; alpha
        // falls by 0.5 per second, so the fade lasts about 2 seconds before the lemur is removed
        // and the animation object hidden.
        yield return new WaitForSeconds(anim[ClipStart].length - 3f);

        float alpha = 1;
        GOHelper.EnableAlpha(this.gameObject, -1000);
        GOHelper.EnableAlpha(lemurCtrl.CreatureObject.gameObject, -1000);

        while (alpha > 0f)
        {
            GOHelper.SetAlpha(this.gameObject, alpha);
            GOHelper.SetAlpha(lemurCtrl.CreatureObject.gameObject, alpha);
            yield return null;
            alpha = Mathf.Clamp01(alpha - Time.deltaTime / 2f);
        }

        GOHelper.SetAlpha(this.gameObject, alpha);
        GOHelper.SetAlpha(lemurCtrl.CreatureObject.gameObject, alpha);
        yield return null;

        GOHelper.DisableAlpha(this.gameObject);
        GOHelper.DisableAlpha(lemurCtrl.CreatureObject.gameObject);
        state = DragonState.None;

        DespawnLemur();
        anim.gameObject.SetActive(false);
    }

    /// <summary>
    /// The lemur rider of the running sequence; DespawnLemur destroys it and clears the field.
    /// </summary>
    private CreatureController lemurCtrl;

    private CreatureController SpawnLemur()
    {
        Vector3 dragonPos = this.transform.position;

        var ctrl = ManagerBase<CreatureManager>.Instance.CreateController();
        // Placed at the logic position matching the dragon's physical position, then moved by
        // LemurStart or LemurEnd.
        ctrl.Spawn(-1, "lemurA01", "AnimSet_lemur_dragon", true,
            MathFunctions.GetLogicPosByPhysicPos(true, dragonPos));

        string[] sockets = { "tool_snorkeling01", "tool_snorkeling02", "tool_snorkeling03", "tool_snorkeling04", "tool_snorkeling05", };
        string[] bones = { "Head", "Neck", "Spine1", "L Foot", "R Foot", };

        var creature = ctrl.CreatureObject;
        // Sockets and bones pair by index, so both arrays must keep the same length.
        for (int i = 0; i < sockets.Length; ++i)
        {
            creature.EquipSocketItem(bones[i], -1, sockets[i]);
        }
        return ctrl;
    }

    private void DespawnLemur()
    {
        if (lemurCtrl != null)
        {
            ManagerBase<CreatureManager>.Instance.DestroyController(lemurCtrl.ID);
            lemurCtrl = null;
        }
    }

    private IEnumerator LemurStart(CreatureController ctrl)
    {
        var creature = ctrl.CreatureObject;

        // One-shot state: gravity off, moved to the dragon's start_Point child and playing its
        // clip; the coroutine then ends at once.
        var startPoint = GOHelper.FindChildEndsWith(anim.gameObject, "start_Point");
        creature.ForceUpdatePhysics();
        creature.useGravity = false;
        creature.transform.position = startPoint.transform.position;
        creature.PlayAnimation(ClipLemurStart);
        yield break;
    }

    private IEnumerator LemurEnd(CreatureController ctrl)
    {
        var creature = ctrl.CreatureObject;

        // Same as LemurStart, but at the end_Point child with the landing clip.
        var endPoint = GOHelper.FindChildEndsWith(anim.gameObject, "end_Point");
        creature.ForceUpdatePhysics();
        creature.useGravity = false;
        creature.transform.position = endPoint.transform.position;
        creature.PlayAnimation(ClipLemurEnd);
        yield break;
    }
}
