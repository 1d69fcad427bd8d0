/*
 * Keeps one idle particle system playing on a prop, chosen from a list by blackboard conditions,
 * and pauses it while an actor-play, N-actor-play or anim-touch effect runs. The idle is
 * reselected on pool load, on enable, and after every stop message from another effect. The
 * pauseIdle flag, shared by the message handlers and PlayBaseIdle, blocks reselection while set.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ConditionalParticle
{
    public ParticleSystem ps;
    public string selectIf;
}

public class TraitPropFXParticleIdle : TraitPropFX 
{
    public List<ConditionalParticle> baseIdleParticles;

    ParticleSystem activePs;
    bool pauseIdle;

    protected override void OnLoadPool()
    {
        base.OnLoadPool();
        PlayBaseIdle();
    }

    protected override void OnEnablePool()
    {
        PlayBaseIdle();
    }

    /// <summary>
    /// Same rule as SelectAnimClip: it scans from the last entry, and the first entry with an empty
    /// or true selectIf wins. When it returns null, no particle is left active.
    /// </summary>
    ConditionalParticle SelectParticle(List<ConditionalParticle> clips)
    {
        var board = ManagerBase<DataManager>.Instance.Blackboard;
        for (int i = clips.Count - 1; i >= 0; i--)
        {
            var clip = clips[i];
            if (string.IsNullOrEmpty(clip.selectIf))
            {
                return clip;
            }

            var value = board.GetBoolFromExpr(clip.selectIf);
            if (value == BehaviorTree.Const.True)
            {
                return clip;
            }
        }
        return null;        //요런 경우는 있으면 안 돼는데.. 테스트를 해 보지 못 했음
    }

    void PlayBaseIdle()
    {
        if (pauseIdle)
        {
            return;
        }

        // Stops the previous system before reselecting, so at most one idle system plays.
        if (activePs != null)
        {
            activePs.Stop();
            activePs = null;
        }

        var idleParticle = SelectParticle(baseIdleParticles);
        if (idleParticle != null)
        {
            activePs = idleParticle.ps;
            activePs.Play();
        }
    }

    /// <summary>
    /// Other effect types leave pauseIdle unchanged, but if it is already set, the active system is
    /// paused again.
    /// </summary>
    void OnPropFXPlay(object obj)
    {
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

        if (pauseIdle && activePs != null)
        {
            activePs.Pause();
        }
    }

    void OnPropFXStop(object obj)
    {
        // Its own stop is ignored. Any other stop reselects the idle, which does nothing while
        // pauseIdle is still set; a resumed idle restarts through Play instead of unpausing.
        if (obj is TraitPropFXParticleIdle)
        {
            return;
        }
        else if (obj is TraitPropFXActorPlay)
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

        PlayBaseIdle();
    }
}
