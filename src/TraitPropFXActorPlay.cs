/*
 * Drives a prop's play sequence around an actor through coroutines queued on TraitCoroutineQ. Play
 * broadcasts start, plays startClip and, after its length, queues the idle step, which plays
 * idleClip, waits at least 0.3 s and calls Stop unless loopIdle is set. Stop queues the end step,
 * which lets the current idle cycle finish, plays endClip and only then broadcasts stop. PlayIdle
 * enters at the idle step, and EnsureActorAnimationLoaded adds the actor's animation set from the
 * owning identity's blueprint.
 */
using QuavaRix.Blueprint;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropFXActorPlay : TraitPropFX
{
    // actor part
    [Header("[Actor Play]")]
    public string actorAnimSet;
    public string actorStartClip;
    public string actorIdleClip;
    public string actorEndClip;

    // prop part
    [Header("[Prop Play]")]
    public bool loopIdle;
    public TraitPropActionPointPlay actionPoint;
    public Animation anim;
    public string startClip;
    public string idleClip;
    public string endClip;

    // inner variable
    private Gender actorGender;

    protected override void OnEnablePool()
    {
        Reset();
    }

    /// <summary>
    /// Runs on pool enable and stops every queued coroutine, so a reused instance does not carry on
    /// a sequence left from earlier use.
    /// </summary>
    void Reset()
    {
        // TraitCoroutineQ could be intentionally detached by stopping on prop point
        TraitCoroutineQ tq = GetComponent<TraitCoroutineQ>();
        if (tq != null)
        {
            tq.StopAll();
        }
    }

    ConditionalAnimClip SelectAnimClip(List<ConditionalAnimClip> clips)
    {
        BehaviorTree.Blackboard blackboard = ManagerBase<DataManager>.Instance.Blackboard;
        for (int i = clips.Count - 1; i >= 0; i--)
        {
            ConditionalAnimClip clip = clips[i];

            if (string.IsNullOrEmpty(clip.selectIf))
            {
                return clip;
            }

            BehaviorTree.BoolValue result = blackboard.GetBoolFromExpr(clip.selectIf);
            if (result == BehaviorTree.Const.True)
            {
                return clip;
            }
        }
        return null;
    }

    public void SetActorHint(Gender gender) 
    {
        actorGender = gender;
    }

    [ContextMenu("Play")]
    public override void Play()
    {
        base.Play();

        // With no startClip the length is 0, so the idle step is queued without delay.
        float length = PlayStart();
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(WaitForPlayingStart(length));
    }

    float PlayStart()
    {
        if (string.IsNullOrEmpty(startClip))
        {
            return 0;
        }

        var currentAnim = anim[startClip];
        if (currentAnim != null)
        {
            // Events are injected before playing so they fire during this clip; PrepareEvent
            // leaves clips that already have events untouched.
            TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
            if (animEvents != null)
            {
                animEvents.PrepareEvent(currentAnim.clip);
            }

            var length = currentAnim.length;

            anim.Play(currentAnim.name);
            return length;
        }
        else
        {
            DCon.LogError(string.Format("[{0}] AnimaitonClip not found. startClip={1}", name, startClip));
        }

        return 0;
    }

    IEnumerator WaitForPlayingStart(float length)
    {
        yield return new WaitForSeconds(length);
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(StartAndWaitForPlayingIdle());
    }

    IEnumerator StartAndWaitForPlayingIdle()
    {
        if (!string.IsNullOrEmpty(idleClip))
        {
            yield return null;

            AnimationState currentAnim = anim[idleClip];
            if (currentAnim == null)
            {
                // Falls back to a gender-specific short name built from actorGender, so
                // SetActorHint needs to be called before the idle step for this lookup to pick the
                // right clip.
                string animNameWithGender = CharacterBase.GetShortAnimName(this.actorGender, idleClip);
                currentAnim = anim[animNameWithGender];
            }

            if (currentAnim != null)
            {
                TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
                if (animEvents != null)
                {
                    animEvents.PrepareEvent(currentAnim.clip);
                }

                float idleLength = currentAnim.length;

                anim.Play(currentAnim.name);

                // The wait has a floor of 0.3 s: a 0.1 s idle clip still holds for 0.3 s before
                // Stop may run.
                yield return new WaitForSeconds(Mathf.Max(idleLength, 0.3f));
            }
            else
            {
                DCon.LogError(string.Format("[{0}] AnimaitonClip not found. idleClip={1}", name, idleClip));
            }
        }

        // With loopIdle set the idle clip is left running and the end phase starts only when Stop
        // is called from outside.
        if (!loopIdle)
        {
            Stop();
        }
    }

    public void PlayIdle()
    {
        base.Play();
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(StartAndWaitForPlayingIdle());
    }

    float PlayEnd()
    {
        if (string.IsNullOrEmpty(endClip))
        {
            return 0;
        }

        var currentAnim = anim[endClip];
        if (currentAnim != null)
        {
            TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
            if (animEvents != null)
            {
                animEvents.PrepareEvent(currentAnim.clip);
            }

            var clipLength = currentAnim.length;

            anim.Play(currentAnim.name);

            return clipLength;
        }
        else
        {
            DCon.LogError(string.Format("[{0}] AnimaitonClip not found. endClip={1}", name, endClip));
        }

        return 0f;
    }
        
    IEnumerator StartAndWaitForPlayingEnd()
    {
        if (anim != null)
        {
            if (anim.IsPlaying(idleClip))
            {
                AnimationState clip = anim[idleClip];
                if (clip != null)
                {
                    // Time left in the current cycle. Example: normalizedTime 2.4 and length 1.5
                    // give (3 - 2.4) * 1.5 = 0.9 s; at exactly 2.0 the wait is 0.
                    var remainedTime = (Mathf.CeilToInt(clip.normalizedTime) - clip.normalizedTime) * clip.length;
                    yield return new WaitForSeconds(remainedTime);    // wait for a last playClip cycle is finished
                }
            }

            var length = PlayEnd();
            yield return new WaitForSeconds(length); 
        }

        // Stop is broadcast only after the end clip's length has passed, so listeners resume once
        // the prop has finished.
        base.Stop();
    }

    [ContextMenu("Stop")]
    public override void Stop()
    {
        // Only queues the end step; the broadcast happens later, not during this call.
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(StartAndWaitForPlayingEnd());
    }

    /// <summary>
    /// Returns true when no actorAnimSet is configured; otherwise adds that set to the actor using
    /// the bundle number of the blueprint matching the parent Identity's type and refID, and
    /// returns whether an Identity was found, even if its type matches none of the three branches.
    /// </summary>
    public bool EnsureActorAnimationLoaded(CharacterBase actor, string clipName)
    {
        if (string.IsNullOrEmpty(actorAnimSet))
            return true;

        actor.HasAnimation(actorAnimSet, clipName);

        // load additional animset
        Identity identity = GetComponentInParent<Identity>();
        if (identity != null)
        {
            if (identity.instanceID.idType == IdentifierType.FieldDeco)
            {
                Artifact blueprint = BlueprintStorage.Instance.Tables.Artifact[identity.refID];
                actor.AddAnimSet(E_BUNDLE_TYPE.FieldDeco, blueprint.BundleNumber, actorAnimSet);
            }
            else if (identity.instanceID.idType == IdentifierType.Furniture)
            {
                Furniture blueprint = BlueprintStorage.Instance.Tables.Furniture[identity.refID];
                actor.AddAnimSet(E_BUNDLE_TYPE.Furniture, blueprint.BundleNumber, actorAnimSet);
            }
            else if (identity.instanceID.idType == IdentifierType.Facility)
            {
                Facility blueprint = BlueprintStorage.Instance.Tables.Facility[identity.refID];
                actor.AddAnimSet(E_BUNDLE_TYPE.FieldDeco, blueprint.BundleNumber, actorAnimSet);
            }
        }

        return identity != null;
    }
}
