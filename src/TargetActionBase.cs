/*
 * Base class holding the state shared by target actions: button ID, current ActionState, inactive
 * reason, stored context and level limit. Subclasses change state only through the SetAction
 * helpers, each of which also sets or clears the inactive reason. They override New, UpdateTarget
 * and Run; by default New returns null and UpdateTarget returns state unchanged.
 */
using UnityEngine;

public class TargetActionBase : ITargetAction
{
    protected ActionButtonID buttonID;
    public ActionButtonID ButtonID { get { return buttonID; } }

    /// <summary>
    /// Starts Unavailable, so an action that was never updated offers nothing.
    /// </summary>
    protected ActionState state = ActionState.Unavailable;
    public ActionState State { get { return state; } }

    protected ActionInactiveReason inactiveReason = ActionInactiveReason.None;
    public ActionInactiveReason InactiveReason { get { return inactiveReason; } }

    protected UIContextActionButton context;
    public UIContextActionButton Context { get { return context; } }

    protected int levLimit = 0;					//버튼 활성화 제한 레벨(용어)
    public int LevLimit { get { return levLimit; } }

    public TargetActionBase(ActionButtonID buttonID)
    {
        this.buttonID = buttonID;
    }

    protected void SetActionUnavailable()
    {
        state = ActionState.Unavailable;
        inactiveReason = ActionInactiveReason.None;
    }

    protected void SetActionRunAsDefault()
    {
        state = ActionState.RunAsDefault;
        inactiveReason = ActionInactiveReason.None;
    }

    protected void SetActionActive()
    {
        state = ActionState.Active;
        inactiveReason = ActionInactiveReason.None;
    }

    /// <summary>
    /// The only helper that records a reason; the others reset it to None.
    /// </summary>
    protected void SetActionInactive(ActionInactiveReason reason)
    {
        state = ActionState.Inactive;
        inactiveReason = reason;
    }

    /// <summary>
    /// The controller stores New's result back in its action list after claiming an action.
    /// </summary>
    public virtual ITargetAction New()
    {
        return null;
    }

    public virtual ITargetActionDraggable GetDraggable()
    {
        return null;
    }

    public virtual void FilterTarget(ref GameObject target, ref Identity identity)
    {
    }

    public virtual ActionState UpdateTarget(InputTarget inputTarget)
    {
        return state;
    }

    public virtual void UpdateState()
    {

    }

    public virtual void Run()
    {
    }
}
