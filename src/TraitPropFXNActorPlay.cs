/*
 * Runs a prop animation shared by the actors occupying an action point's slots, as a state machine
 * from None to Hold to Play to End and back to None. Play enters Hold, which plays the ready and
 * hold clips and moves to Play when every slot is filled or holdTimeOutInSec passes. Play waits
 * until every occupant is in the hold state, unholds them, and plays the start and idle clips.
 * Stop moves to End, lets the idle cycle finish, sends each actor to its slot's end point, plays
 * the end clip, and runs the stored unplay handlers. Coroutines run through a TraitCoroutineQ and
 * the timeout through a TraitTimeTrigger on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropFXNActorPlay : TraitPropFX
{
    [Header("[Actor Play]")]
    public ActorPlay[] actorPlaySets;
    
    [Header("[Prop Play]")]
    public bool loopIdle;
    public TraitPropActionPointPlay actionPoint;

    public Animation anim;
    
    [System.Serializable]
    public class ActorPlay
    {
        public string animSet;
        public string readyClip;
        public string holdClip;
        public string startClip;
        public string idleClip;
        public string endClip;
    }
    public enum NPlayState
    {
        None,
        Hold,
        Play,     //<! 플레이어가 종료를 원하지 않고 루프 하는 동안 이 상태로 병변
        End,
    }

    NPlayState playState = NPlayState.None;
    /// <summary>
    /// Keyed by actor GameObject, so an actor that calls Stop twice keeps only its latest handler.
    /// The handlers run once, at the end of the end sequence, and are then cleared.
    /// </summary>
    Dictionary<GameObject, Core.Action> stopHandlers = new Dictionary<GameObject, Core.Action>();

    public string readyClip;
    public string holdClip;
    public string startClip;
    public string idleClip;     //Idle은 Loop설정
    public string endClip;
    /// <summary>
    /// A value of 0 sets the trigger time to the current network time, which TraitTimeTrigger.Run
    /// treats as already due.
    /// </summary>
    public float holdTimeOutInSec;  // 비우면 기다리지 않음.

    protected override void OnLoadPool()
    {
        base.OnLoadPool();
        Reset();
    }

    protected override void OnEnablePool()
    {
        Reset();
    }

    /// <summary>
    /// Returns to None and drops queued coroutines and handlers, so a reused pooled prop does not
    /// resume an old sequence.
    /// </summary>
    private void Reset()
    {
        playState = NPlayState.None;
        stopHandlers.Clear();
        TraitCoroutineQ coroQ = GetComponent<TraitCoroutineQ>();
        if (coroQ != null)
        {
            coroQ.StopAll();
        }
    }

    /// <summary>
    /// Returns false and does nothing when the state is unchanged, so repeated timeouts or Stop
    /// calls have no further effect.
    /// </summary>
    bool SetState(NPlayState state)
    {
        if (playState != state)
        {
            // The state is stored before the switch so nested calls see it. For example, entering
            // Hold with no occupants calls Stop, which sees Hold and moves on to End.
            playState = state;
            switch (state)
            {
                case NPlayState.Hold:
                    // 자리가 모두 비어있으면 playState가 None이 되므로 바로 오브젝트를 비활성화 해줄 필요 없음
                    if (actionPoint.GetOccupantCount() == 0)
                    {
                        this.Stop();
                    }
                    else
                    {
                        GOHelper.GetComponent<TraitTimeTrigger>(gameObject).Run(ManagerBase<NetworkManager>.Instance.Now + System.TimeSpan.FromSeconds(holdTimeOutInSec),
                            GOAction.New(gameObject).OnLive (() =>
                            {
                                OnHoldTimeOut();
                            }));
                        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(StartAndWaitForPlayingReady());
                    }
                    break;
                case NPlayState.Play:
                    // Cancels the pending hold timeout so it cannot fire after Play has been
                    // reached.
                    GOHelper.GetComponent<TraitTimeTrigger>(gameObject).StopAll();
                    GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(WaitForHoldAll());
                    break;
                case NPlayState.End:
                    GOHelper.GetComponent<TraitTimeTrigger>(gameObject).StopAll();
                    break;
            }

            return true;
        }
        return false;
    }

    public NPlayState GetState()
    {
        return playState;
    }

    /// <summary>
    /// Drops straight to None without running the end sequence, and only when nobody occupies the
    /// prop.
    /// </summary>
    public void ClearNoActorPlay()
    {
        // 프랍 내에 아무도 없고, Play 상태면 취소
        if (actionPoint.GetOccupantCount() == 0 && playState == NPlayState.Play)
        {
            playState = NPlayState.None;
        }
    }

    /// <summary>
    /// An actor can join only before Play starts and while a slot is free. For example, 2 points
    /// with 1 occupant returns true.
    /// </summary>
    public bool CanJoin()
    {
        switch (playState)
        {
            case NPlayState.None:
            case NPlayState.Hold:
                return actionPoint.GetOccupantCount() < actionPoint.points.Length;
        }

        return false;
    }

    /// <summary>
    /// Scans from the last entry to the first and returns the first entry whose selectIf is empty
    /// or evaluates true. An unconditional entry ends the scan, so entries before it are never
    /// checked. For example, [A unconditional, B conditional] gives B when its condition holds and
    /// A otherwise. Returns null when nothing matches.
    /// </summary>
    ConditionalAnimClip SelectAnimClip(List<ConditionalAnimClip> clips)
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

    [ContextMenu("Play")]
    public override void Play()
    {
        base.Play();

        // Only an idle prop starts a sequence; calls made while one is running are ignored.
        if (playState == NPlayState.None)
        {
            SetState(NPlayState.Hold);
        }
    }

    /// <summary>
    /// Returns the clip length so the caller can wait for it. Returns 0 when the clip name is empty
    /// or missing (after logging an error), so that wait is skipped.
    /// </summary>
    private float PlayReady()
    {
        if (!string.IsNullOrEmpty(readyClip))
        {
            AnimationState curAnim = anim[readyClip];
            if (curAnim != null)
            {
                TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
                if (animEvents != null)
                {
                    animEvents.PrepareEvent(curAnim.clip);
                }

                float readyLength = curAnim.length;
                anim.Play(curAnim.name);
                return readyLength;
            }
            else
            {
                DCon.LogError("[" + name + "] AnimaitonClip not found. readyClip=" + readyClip);
            }
        }
        return 0f;
    }

    IEnumerator StartAndWaitForPlayingReady()
    {
        float length = PlayReady();
        yield return new WaitForSeconds(length);

        yield return null;
        // If the slots are not all filled after the hold clip, the move to Play is left to the
        // hold timer.
        if (!string.IsNullOrEmpty(holdClip))
        {
            AnimationState curAnim = anim[holdClip];
            if (curAnim != null)
            {
                TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
                if (animEvents != null)
                {
                    animEvents.PrepareEvent(curAnim.clip);
                }

                float holdLength = curAnim.length;
                anim.Play(curAnim.name);
                // Waits at least 0.3 s even for a very short hold clip.
                yield return new WaitForSeconds(Mathf.Max(holdLength, 0.3f));
            }
            else
            {
                DCon.LogError("[" + name + "] AnimaitonClip not found. holdClip=" + holdClip);
            }
        }
        
        // 코루틴을 대기하는 중에 actor가 도달할 수도 있기에 다시 체크
        if (actionPoint.points.Length == actionPoint.GetOccupantCount() &&
            playState == NPlayState.Hold)
        {
            // 준비 애니메이션이 끝나기 전에 모두 도착하더라도 최소 준비 애니메이션 길이를 대기
            OnHoldTimeOut();
        }
    }

    /// <summary>
    /// Both the hold timer and the ready coroutine call this; the SetState guard lets only the
    /// first one move to Play.
    /// </summary>
    void OnHoldTimeOut()
    {
        if (SetState(NPlayState.Play))
        {
        }
    }

    /// <summary>
    /// The occupant snapshot is taken once and polled every frame until every non-null actor is in
    /// NPLAY_HOLD. Empty slots are ignored, so an all-empty snapshot passes at once.
    /// </summary>
    IEnumerator WaitForHoldAll()
    {
        CharacterBase[] occupants = actionPoint.GetOccupantSlots();

        while (true)
        {
            bool holdAll = true;
            foreach (var actor in occupants)
            {
                if (actor != null)
                {
                    E_CHARACTER_STATE state = actor.GetCurrentCharacterState();
                    if (state != E_CHARACTER_STATE.NPLAY_HOLD)
                    {
                        holdAll = false;
                        break;
                    }
                }
            }
            if (holdAll)
            {
                break;
            }
            yield return null;
        }

        // 코루틴으로 들어가면 EnterState가 리턴됐을 때 다시 IDLE 상태가 됨
        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(UnholdAndWaitForPlayingStart(occupants));
    }

    /// <summary>
    /// Same pattern as PlayReady, for the start clip.
    /// </summary>
    private float PlayStart()
    {
        if (!string.IsNullOrEmpty(startClip))
        {
            AnimationState curAnim = anim[startClip];
            if (curAnim != null)
            {
                TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
                if (animEvents != null)
                {
                    animEvents.PrepareEvent(curAnim.clip);
                }

                float readyLength = curAnim.length;
                anim.Play(curAnim.name);
                return readyLength;
            }
            else
            {
                DCon.LogError("[" + name + "] AnimaitonClip not found. startClip=" + startClip);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Every non-null actor must still be in the hold state here, because the as-cast yields null
    /// for any other state.
    /// </summary>
    IEnumerator UnholdAndWaitForPlayingStart(CharacterBase[] occupants)
    {
        foreach (var actor in occupants)
        {
            if (actor != null)
            {
                (actor.GetCharacterStateManager().GetCurrentState() as CharacterStateNPlayHold).Unhold();
            }
        }

        yield return null;

        float length = PlayStart();
        yield return new WaitForSeconds(length);

        yield return null;
        if (!string.IsNullOrEmpty(idleClip))
        {
            AnimationState curAnim = anim[idleClip];
            if (curAnim != null)
            {
                TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
                if (animEvents != null)
                {
                    animEvents.PrepareEvent(curAnim.clip);
                }

                float holdLength = curAnim.length;
                anim.Play(curAnim.name);
                // Waits for one idle cycle, at least 0.3 s.
                yield return new WaitForSeconds(Mathf.Max(holdLength, 0.3f));
            }
            else
            {
                DCon.LogError("[" + name + "] AnimaitonClip not found. idleClip=" + idleClip);
            }
        }

        // With loopIdle false the prop ends itself after that one idle cycle; otherwise the idle
        // loops until Stop is called.
        if (!loopIdle)
        {
            this.Stop();
        }
    }

    private float PlayEnd()
    {
        if (!string.IsNullOrEmpty(endClip))
        {
            AnimationState curAnim = anim[endClip];
            if (curAnim != null)
            {
                TraitPropAnimEvents animEvents = anim.GetComponent<TraitPropAnimEvents>();
                if (animEvents != null)
                {
                    animEvents.PrepareEvent(curAnim.clip);
                }

                float endLength = curAnim.length;
                anim.Play(curAnim.name);
                return endLength;
            }
            else
            {
                DCon.LogError("[" + name + "] AnimaitonClip not found. endClip=" + endClip);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Ends the sequence: it finishes the current idle cycle, moves actors to their end points,
    /// plays the end clip, and then returns to None before notifying.
    /// </summary>
    IEnumerator StartAndWaitForPlayingEnd()
    {
        // idle은 상황에 따라서 end를 호출하기 때문에 끝까지 play하고 end로 넘어가도록 해줌
        if (anim.IsPlaying(idleClip))
        {
            AnimationState curClip = anim[idleClip];
            if (curClip != null)
            {
                // Time left to the next whole loop. For example, normalizedTime 2.4 with a 2 s
                // clip gives (3 - 2.4) * 2 = 1.2 s; an exact whole number gives 0.
                float remainedTime = (Mathf.CeilToInt(curClip.normalizedTime) - curClip.normalizedTime) * curClip.length;
                yield return new WaitForSeconds(remainedTime);
            }
        }

        CharacterBase[] occupants = actionPoint.GetOccupantSlots();

        for (int i = 0; i < occupants.Length; i++)
        {
            CharacterBase actor = occupants[i];
            if (actor != null)
            {
                // Slot index i of the occupants lines up with actionPoint.points[i], so each actor
                // gets its own slot's end point.
                actor.ChangeState(new CharacterStateNPlayEnd(this, actionPoint.points[i].end));
            }
        }

        yield return null;

        float length = PlayEnd();
        yield return new WaitForSeconds(length);

        SetState(NPlayState.None);

        foreach (var handler in stopHandlers)
        {
            // Destroyed GameObjects compare equal to null in Unity, so handlers of destroyed
            // actors are skipped.
            if (handler.Key != null)
            {
                handler.Value();
            }
        }
        stopHandlers.Clear();

        base.Stop();
    }

    [ContextMenu("Stop")]
    public override void Stop()
    {
        Stop(null, null);
    }

    /// <summary>
    /// The handler is stored even when no sequence is running; it then runs only at the end of a
    /// later end sequence or is dropped by Reset. While End is already running, a call only adds
    /// its handler.
    /// </summary>
    public void Stop(CharacterBase actor, Core.Action unplayHandler)
    {
        if (actor != null)
        {
            stopHandlers[actor.gameObject] = unplayHandler;
        }

        if (playState != NPlayState.None &&
            playState != NPlayState.End)
        {
            SetState(NPlayState.End);
            GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(StartAndWaitForPlayingEnd());
        }
    }

    /// <summary>
    /// Returns true at once for an empty set name. Otherwise it loads the set from the bundle
    /// listed for the prop identity's refID in the matching blueprint table. It returns false when
    /// no Identity is found, in which case nothing is loaded.
    /// </summary>
    public bool EnsureActorAnimationLoaded(CharacterBase actor, string actorAnimSet, string clipName)
    {
        if (string.IsNullOrEmpty(actorAnimSet))
        {
            return true;
        }

        actor.HasAnimation(actorAnimSet, clipName);
        Identity id = this.GetComponentInParent<Identity>();
        if (id != null)
        {
            if (id.instanceID.idType == IdentifierType.FieldDeco)
            {
                QuavaRix.Blueprint.Artifact att = BlueprintStorage.Instance.Tables.Artifact[id.refID];
                actor.AddAnimSet(E_BUNDLE_TYPE.FieldDeco, att.BundleNumber, actorAnimSet);
            }
            else if (id.instanceID.idType == IdentifierType.Furniture)
            {
                QuavaRix.Blueprint.Furniture ftt = BlueprintStorage.Instance.Tables.Furniture[id.refID];
                actor.AddAnimSet(E_BUNDLE_TYPE.Furniture, ftt.BundleNumber, actorAnimSet);
            }
            else if (id.instanceID.idType == IdentifierType.Facility)
            {
                QuavaRix.Blueprint.Facility factt = BlueprintStorage.Instance.Tables.Facility[id.refID];
                actor.AddAnimSet(E_BUNDLE_TYPE.FieldDeco, factt.BundleNumber, actorAnimSet);
            }
        }

        return id != null;
    }
}
