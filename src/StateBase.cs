/*
 * Holds an integer id, a StateManager reference and a start time, and offers empty Enter, Leave
 * and Update hooks for subclasses to override.
 */
using UnityEngine;

public class StateBase
{
    /// <summary>
    /// Being private, this forces every subclass to pass an id.
    /// </summary>
    private StateBase() { }

    protected StateBase(int id)
    {
        this.id = id;
    }

    public int ID
    {
        get
        {
            return id;
        }
    }

    public bool Invalid
    {
        get;
        set;
    }

    public float stateTime
    {
        get
        {
            // Seconds since the last ResetTime; before any call, stateBeginAt is 0, so this equals
            // Time.time.
            return Time.time - stateBeginAt;
        }
    }

    public void SetManager(StateManager mgr)
    {
        manager = mgr;
    }

    public void ResetTime()
    {
        stateBeginAt = Time.time;
    }

    public virtual void Enter()
    {

    }

    public virtual void Leave()
    {

    }

    public virtual void Update()
    {

    }


    private int id;
    protected StateManager manager;
    private float stateBeginAt;
}
