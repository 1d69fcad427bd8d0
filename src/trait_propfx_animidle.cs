/*
 * Keeps a prop on a looping base idle clip and, on Play, runs a condition-chosen selective idle
 * for its length before returning to base idle. It listens to the OnPropFXPlay and OnPropFXStop
 * broadcasts of sibling effects, pausing idle while an actor play or touch effect runs and
 * resuming afterwards. ConditionalAnimClip pairs a clip name with an optional blackboard
 * expression used for that choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorTree;

[System.Serializable]
public class ConditionalAnimClip
{
    public string clipName;
    public string selectIf;
}

public class TraitPropFXAnimIdle : TraitPropFX
{
    public Animation anim;
    public List<ConditionalAnimClip> baseIdleClips;
    public List<ConditionalAnimClip> selectiveIdleClips;

    bool pauseIdle;

    protected override void OnLoadPool()
    {
        base.OnLoadPool();
        PlayBaseIdle();
    }
    
    protected override void OnEnablePool()
    {
        // Clears a pause left from earlier use before restarting idle.
        pauseIdle = false;
        PlayBaseIdle();
    }

    ConditionalAnimClip SelectAnimClip(List<ConditionalAnimClip> clips)
    {
        Blackboard blackboard = ManagerBase<DataManager>.Instance.Blackboard;
        for (int i=clips.Count-1; i>=0; i--)
        {
            ConditionalAnimClip clip = clips[i];

            if (string.IsNullOrEmpty(clip.selectIf))
            {
                return clip;
            }

            BoolValue result = blackboard.GetBoolFromExpr(clip.selectIf);
            if (result == Const.True)
            {
                return clip;
            }
        }
        return null;
    }

    void PlayBaseIdle()
    {
        if (pauseIdle)
            return;

        ConditionalAnimClip clip = SelectAnimClip(baseIdleClips);
        var oldCulling = anim.cullingType;
        // Culling is switched to AlwaysAnimate only for the Play call and restored right after.
        anim.cullingType = AnimationCullingType.AlwaysAnimate;
        anim.Play(clip.clipName);
        anim.cullingType = oldCulling;
    }

    float PlaySelectiveIdle()
    {
        // While paused the length is 0, so Play's queued wait ends at once and Stop runs.
        if (pauseIdle)
            return 0;

        ConditionalAnimClip clip = SelectAnimClip(selectiveIdleClips);
        if (clip == null)
            return 0;
        var length = anim[clip.clipName].length;
        anim.Play(clip.clipName);

        return length;
    }

    [ContextMenu("Play")]
    public override void Play()
    {
        base.Play();
        float l = PlaySelectiveIdle();
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(WaitForPlaying(l));
    }

    IEnumerator WaitForPlaying(float length)
    {
        yield return new WaitForSecondsRealtime(length);
        Stop();
    }

    [ContextMenu("Stop")]
    public override void Stop()
    {
        base.Stop();

        if (globalCoordination)
        {
            ManagerBase<PropFXManager>.Instance.SetInactive(this);
        }

        PlayBaseIdle();
    }

    void OnPropFXPlay(object obj)
    {
        // Only these three types pause idle; plays from other effects leave it running.
        if (obj is TraitPropFXActorPlay)
        {
            pauseIdle = true;
        }
        else if (obj is TraitPropFXNActorPlay)
        {
            pauseIdle = true;
        }
        else if (obj is TraitPropFXAnimTouch)
        {
            pauseIdle = true;
        }
    }

    void OnPropFXStop(object obj)
    {
        // This component's own Stop also receives its broadcast; returning here leaves the base
        // idle restart to Stop itself.
        if (obj is TraitPropFXAnimIdle)
        {
            return;
        }

        if (obj is TraitPropFXActorPlay)
        {
            pauseIdle = false;
        }
        else if (obj is TraitPropFXNActorPlay)
        {
            pauseIdle = false;
        }
        else if (obj is TraitPropFXAnimTouch)
        {
            pauseIdle = false;
        }

        // Runs for every other sender too, but PlayBaseIdle does nothing while still paused.
        PlayBaseIdle();
    }
}
