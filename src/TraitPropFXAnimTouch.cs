/*
 * Plays one condition-chosen touch clip on a prop and ends itself after the clip's length. Play
 * always broadcasts OnPropFXPlay, but starts a clip only when one isn't already playing; the wait
 * uses real time, so time scale does not stretch it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorTree;

public class TraitPropFXAnimTouch : TraitPropFX
{
    public Animation anim;
    public List<ConditionalAnimClip> touchClips;

    bool playing;

    protected override void OnLoadPool()
    {
        // Forced off before registering, so this effect never joins PropFXManager coordination
        // whatever the inspector says.
        globalCoordination = false;
        base.OnLoadPool();
    }

    public bool IsPlaying()
    {
        return playing;
    }

    /// <summary>
    /// Scans from the end and returns the first entry with no selectIf or a true one, so later
    /// entries win. Example: [A without condition, B with a false condition] returns A; null when
    /// none match.
    /// </summary>
    ConditionalAnimClip SelectAnimClip(List<ConditionalAnimClip> clips)
    {
        Blackboard blackboard = ManagerBase<DataManager>.Instance.Blackboard;
        for (int i = clips.Count - 1; i >= 0; i--)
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

    float PlayTouch()
    {
        ConditionalAnimClip playClip = SelectAnimClip(touchClips);
        if (playClip == null)
        {
            // No clip means a 0 length and playing stays false, so Stop follows at once.
            return 0f;
        }

        AnimationState currentAnim = anim[playClip.clipName];
        TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
        if (animEvents != null)
        {
            animEvents.PrepareEvent(currentAnim.clip);
        }

        var length = currentAnim.length;

        anim.Play(playClip.clipName);
        playing = true;

        return length;
    }

    [ContextMenu("Play")]
    public override void Play()
    {
        base.Play();

        if (!playing)
        {
            float length = PlayTouch();
            GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(WaitForPlaying(length));
        }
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
        playing = false;
    }
}
