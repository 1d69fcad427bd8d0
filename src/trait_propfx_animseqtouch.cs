/*
 * Plays a condition-chosen begin, hold and end clip sequence on a prop while touched. Play
 * broadcasts, picks a sequence and queues PlaySequence once per run; Stop, called at the end or
 * from outside such as on untouch, broadcasts stop, clears playing and cancels queued coroutines,
 * cutting any remaining steps. ConditionalAnimSeq holds the clip names and selection expression.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorTree;

[System.Serializable]
public class ConditionalAnimSeq
{
    public string beginClip;
    public string holdClip;
    /// <summary>
    /// When above 0 it replaces the hold clip's length as the hold wait: 3 waits 3 s whatever the
    /// clip length, 0 waits the clip's own length.
    /// </summary>
    public float holdTime;
    public string endClip;
    public string selectIf;
}

public class TraitPropFXAnimSeqTouch : TraitPropFX
{
    public Animation anim;
    public ConditionalAnimSeq[] touchSeqs;

    bool playing;

    protected override void OnLoadPool()
    {
        // Forced off, so this effect never joins PropFXManager coordination.
        globalCoordination = false;
        base.OnLoadPool();
    }

    public bool IsPlaying()
    {
        return playing;
    }

    ConditionalAnimSeq SelectAnimSeq(ConditionalAnimSeq[] seqs)
    {
        Blackboard blackboard = ManagerBase<DataManager>.Instance.Blackboard;
        for (int i=seqs.Length-1; i>=0; i--)
        {
            ConditionalAnimSeq seq = seqs[i];

            if (String.IsNullOrEmpty(seq.selectIf))
            {
                return seq;
            }

            BoolValue result = blackboard.GetBoolFromExpr(seq.selectIf);
            if (result == Const.True)
            {
                return seq;
            }
        }
        return null;
    }
        
    [ContextMenu("Play")]
    public override void Play()
    {
        base.Play();

        if (!playing)
        {
            ConditionalAnimSeq seq = SelectAnimSeq(touchSeqs);
            if (seq != null)
            {
                // Set before queuing so further Play calls during the sequence start nothing new;
                // with no matching sequence it stays false.
                playing = true;
                GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(PlaySequence(seq));
            }
        }
    }

    float PlayClip(string clipName)
    {
        AnimationState currentAnim = anim[clipName];
        TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
        if (animEvents != null)
        {
            animEvents.PrepareEvent(currentAnim.clip);
        }

        var length = currentAnim.length;
        anim.Play(clipName);
        return length;
    }

    IEnumerator PlaySequence(ConditionalAnimSeq seq)
    {
        // Empty clip names skip their step, so a sequence may have only some of the three parts.
        if (!String.IsNullOrEmpty(seq.beginClip))
        {
            var length = PlayClip(seq.beginClip);
            yield return new WaitForSeconds(length);
        }

        if (!String.IsNullOrEmpty(seq.holdClip))
        {
            var length = PlayClip(seq.holdClip);
            yield return new WaitForSeconds(seq.holdTime > 0 ? seq.holdTime : length);
        }

        if (!String.IsNullOrEmpty(seq.endClip))
        {
            var length = PlayClip(seq.endClip);
            yield return new WaitForSeconds(length);
        }

        Stop();
    }

    [ContextMenu("Stop")]
    public override void Stop()
    {
        base.Stop();
        playing = false;
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).StopAll();
    }
}
