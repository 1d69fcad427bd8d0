/*
 * Runs game states one at a time. A plain state has its Update called each frame, while a
 * StateBaseEx state whose Run returns a routine has that routine stepped instead. StateManager
 * owns the current state and routine, and ChangeState leaves the old state before entering the new
 * one. Routines can yield StateWaitForSeconds or StateWaitForRealTimeSeconds to pause until a
 * duration has passed. StateRefTracker lazily creates a single GameObject and destroys it on
 * request.
 */
using UnityEngine;

public class StateRefTracker
{
    private GameObject refTarget;
    
    public StateRefTracker() { }
    
    public GameObject On()
    {
        if (refTarget == null)
        {
            refTarget = new GameObject("StateRefTracker");
        }
        return refTarget;
    }
    
    public void Off()
    {
        // Off does not clear the field, but Unity's null check reports a destroyed object as null,
        // so the next On creates a new GameObject.
        if (refTarget != null)
        {
            MonoBehaviour.DestroyImmediate(refTarget);
        }
    }
}

public class StateBaseEx : StateBase
{
    protected StateBaseEx(int id) : base(id)
    {
        
    }
    
    public virtual int GetTag()
    {
        return 0;
    }
    
    /// <summary>
    /// Returning null makes StateManager call the state's Update each frame instead of stepping a
    /// routine.
    /// </summary>
    public virtual System.Collections.IEnumerator Run()
    {
        return null;
    }
}

public class StateManager
{
    protected StateBase currentState;
    
    private System.Collections.IEnumerator currentRoutine;
    private object currentYield;
    
    public StateManager() { }
    
    public virtual StateBase GetCurrentState()
    {
        return currentState;
    }
    
    public int GetCurrentStateID()
    {
        return currentState != null ? currentState.ID : -1;
    }
    
    public int GetCurrentStateTag()
    {
        StateBaseEx stateEx = currentState as StateBaseEx;
        return stateEx != null ? stateEx.GetTag() : 0;
    }
    
    public bool ChangeState(StateBase nextState, bool reset = false)
    {
        // The same state ID is ignored unless reset is true; nextState must not be null, since its
        // ID and members are used without a check.
        if (currentState != null && currentState.ID == nextState.ID &&!reset)
        {
            return false;
        }
        // OnChangeState runs while the old state is still current, before ReleaseState calls its
        // Leave.
        OnChangeState(currentState, nextState);
        ReleaseState();
        
        currentState = nextState;
        currentState.SetManager(this);
        currentState.ResetTime();
        OnSetupState(currentState, reset);
        currentState.Enter();
        
        StateBaseEx stateEx = currentState as StateBaseEx;
        if (stateEx != null)
        {
            // Run is called after Enter, so the routine starts on an entered state.
            currentRoutine = stateEx.Run();
        }
        
        return true;
    }
    
    /// <summary>
    /// Unlike ReleaseState, this drops the state without calling Leave.
    /// </summary>
    public virtual void ClearState()
    {
        currentState = null;
        currentRoutine = null;
        currentYield = null;
    }
    
    public virtual void ReleaseState()
    {
        // The Invalid flag makes Leave run at most once per state object.
        if (currentState != null && !currentState.Invalid)
        {
            currentState.Invalid = true;
            currentState.Leave();
        }
        currentState = null;
        currentRoutine = null;
        currentYield = null;
    }
    
    public void OnEnable()
    {
        // Only a pending StateWaitForSeconds pauses its clock here; a pending
        // StateWaitForRealTimeSeconds is left as is.
        if (currentYield != null)
        {
            StateWaitForSeconds yieldInst = currentYield as StateWaitForSeconds;
            if (yieldInst != null)
            {
                yieldInst.OnEnable();
            }
        }
    }
    
    public void OnDisable()
    {
        if (currentYield != null)
        {
            StateWaitForSeconds yieldInst = currentYield as StateWaitForSeconds;
            if (yieldInst != null)
            {
                yieldInst.OnDisable();
            }
        }
    }
    
    protected virtual void OnChangeState(StateBase prevState, StateBase nextState)
    {
        
    }
    
    protected virtual void OnSetupState(StateBase state, bool reset)
    {
        
    }
    
    public void Update()
    {
        if (currentState == null)
        {
            return;
        }
        if (currentRoutine == null)
        {
            currentState.Update();
        }
        else
        {
            UpdateStateEx();
        }
    }
    
    /// <summary>
    /// Steps the coroutine only once any pending StateWaitForSeconds or StateWaitForRealTimeSeconds
    /// has completed; other yielded values wait a single frame.
    /// </summary>
    private void UpdateStateEx()
    {
        if (currentYield != null)
        {
            StateWaitForSeconds yieldInst = currentYield as StateWaitForSeconds;
            if (yieldInst != null && !yieldInst.IsCompleted())
            {
                return;
            }
            StateWaitForRealTimeSeconds realYieldInst = currentYield as StateWaitForRealTimeSeconds;
            if (realYieldInst != null && !realYieldInst.IsCompleted())
            {
                return;
            }
    
            currentYield = null;
        }
    
        if (currentRoutine.MoveNext())
        {
            // Values that are not a StateYieldInstruction become null, so the routine steps again
            // next frame. Once MoveNext returns false, the routine stays set and the state's
            // Update is no longer called.
            currentYield = currentRoutine.Current as StateYieldInstruction;
        }
    }
}

public class StateYieldInstruction
{
    
}

public class StateWaitForSeconds : StateYieldInstruction
{
    private float startedAt = 0.0f;
    private float waitSec = 0.0f;
    private float disabledAt = 0.0f;
    private float disabledSec = 0.0f;

    // Serialized 대비
    private StateWaitForSeconds(){}

    public StateWaitForSeconds(float sec)
    {
        startedAt = Time.time;
        waitSec = sec;
    }

    public bool IsCompleted()
    {
        // Time spent disabled is subtracted: a 5 s wait started at 10, disabled at 12 and enabled
        // at 15 has 3 s removed and completes at 18.
        return Time.time - startedAt - disabledSec >= waitSec;
    }

    public void OnDisable()
    {
        disabledAt = Time.time;
    }

    public void OnEnable()
    {
        disabledSec += Time.time - disabledAt;
    }
}

public class StateWaitForRealTimeSeconds : StateYieldInstruction
{
    private float startedAt = 0.0f;
    private float waitSec = 0.0f;
    private float disabledAt = 0.0f;
    private float disabledSec = 0.0f;

    // Serialized 대비
    private StateWaitForRealTimeSeconds(){}

    public StateWaitForRealTimeSeconds(float sec)
    {
        // Uses the same bookkeeping as StateWaitForSeconds, but measures with RealTime.time rather
        // than Time.time.
        startedAt = RealTime.time;
        waitSec = sec;
    }

    public bool IsCompleted()
    {
        return RealTime.time - startedAt - disabledSec >= waitSec;
    }

    public void OnDisable()
    {
        disabledAt = RealTime.time;
    }

    public void OnEnable()
    {
        disabledSec += RealTime.time - disabledAt;
    }
}
