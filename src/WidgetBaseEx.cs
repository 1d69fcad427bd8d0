/*
 * Replaces WidgetBase's action queue with an expand/shrink model. DoWidgetAction, OnShow and
 * OnHide are sealed as no-ops, and Show and Hide map to Expand and Shrink. Expand and Shrink set
 * reqState, and Update calls UpdateWidgetState every frame once SetupViewTransform has left
 * Undefined. A subclass's UpdateWidgetState is expected to move currentState through the progress
 * states and call OnExpanded or OnShrinked when done.
 */
using UnityEngine;
using QuavaRix;
using Core;
using Vector3 = UnityEngine.Vector3;

public class WidgetBaseEx : WidgetBase
{
    public enum WidgetState
    {
        Undefined,
        Shrinked,
        Expanded,
        ShrinkProgress,
        ExpandProgress
    }

    protected Transform viewTransform;
    protected bool updateView;

    protected WidgetState currentState;
    /// <summary>
    /// Undefined means no request is pending.
    /// </summary>
    protected WidgetState reqState = WidgetState.Undefined;
    /// <summary>
    /// Non-zero while a shrink tween runs; cleared only in OnShrinked.
    /// </summary>
    protected int shrinkTweenID;
    protected Transform attachTarget;

    protected sealed override void DoWidgetAction() { }

    public void SetDirtyView() { updateView = true; }
	/// <summary>
	/// Must run first, for example from Awake. Until then the state stays Undefined, Update does
	/// nothing and Expand does not call UpdateWidgetState.
	/// </summary>
	public void SetupViewTransform(Transform view)
    {
        currentState = WidgetState.Shrinked;
        viewTransform = view;
        viewTransform.gameObject.SetActive(false);
        SetDirtyView();
        OnSetupViewTransform();
    }
    protected virtual void OnSetupViewTransform()
    {

    }

    /// <summary>
    /// False while any request is pending: an Expanded widget with reqState Shrinked reports false,
    /// so OnClickFinishNow-style guards ignore it.
    /// </summary>
    public bool IsExpanded()
    {
        if (reqState == WidgetState.Undefined)
            if (currentState == WidgetState.Expanded || currentState == WidgetState.ExpandProgress) return true;
        return false;
    }

    protected sealed override void OnShow() {}
    protected sealed override bool OnHide() { return false; }
    public override void Show() { Expand(); }
    public override void Hide() { Shrink(); }
    public void Expand() { Expand(null); }
    public void Expand(Transform target) { Expand(target, false); }
    private void Expand(Transform target, bool stackRestore)
    {
        // Expanding an open widget first shrinks it.
        if (currentState == WidgetState.Expanded || currentState == WidgetState.ExpandProgress)
            Shrink();

        if (!stackRestore && layerMode == WidgetLayerMode.SingleLayerStackable)
            WidgetManager.Instance.PushStackWidget(this);

        if (shrinkTweenID != 0)
        {
            LeanTween.cancel(gameObject, shrinkTweenID);
            bool savedValue = autoDestruct;
            autoDestruct = false; // if autodestruct when shrinkprogress cancelling
            OnShrinked(null);
            autoDestruct = savedValue;
        }
        attachTarget = target;
        reqState = WidgetState.Expanded;
        // A stack restore through SetVisible keeps the current view without marking it dirty.
        if (!stackRestore)
            updateView = true;
        if (currentState != WidgetState.Undefined) UpdateWidgetState();
    }

    protected void OnExpanded(object obj)
    {
        // Ignores stale tween callbacks that arrive after the state has moved on.
        if (currentState != WidgetState.ExpandProgress)
        {
            return;
        }
        viewTransform.localScale = Vector3.one;
        currentState = WidgetState.Expanded;
		if (showHandler != null)
            showHandler(gameObject);
        OnEndExpand();
        UpdateWidgetState();
    }

    public void Shrink()
    {
        // An inactive widget has nothing to animate, so it is marked shrunk (and destroyed at once
        // if autoDestruct) without calling UpdateWidgetState.
        if (gameObject != null && !gameObject.activeSelf) // not shown
        {
            currentState = WidgetState.Shrinked;
            if (autoDestruct)
            {
                if (!string.IsNullOrEmpty(widgetID))
                    WidgetManager.Instance.ReleaseWidget(widgetID, gameObject);
                DestroyImmediate(gameObject);
            }
            return;
        }
        
        // Already shrinking or shrunk: this only clears a pending request, so Shrink right after
        // Expand on a shrunk widget cancels the expand.
        if (currentState == WidgetState.Shrinked || currentState == WidgetState.ShrinkProgress)
        {
            reqState = WidgetState.Undefined;
            return;
        }
        if (layerMode == WidgetLayerMode.SingleLayerStackable
            && WidgetManager.Instance.PopStackWidget(this) != null)
			return;
        reqState = WidgetState.Shrinked;
        // Runs when the shrink is requested, before any animation.
        OnEndShrink();
        UpdateWidgetState();
    }

    protected void OnShrinked(object obj)
    {
        if (currentState != WidgetState.ShrinkProgress)
        {
            return;
        }
        shrinkTweenID = 0;
        currentState = WidgetState.Shrinked;
        viewTransform.gameObject.SetActive(false);
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_SHRINK_END, gameObject);
		if (hideHandler != null)
            hideHandler(gameObject);
        UpdateWidgetState();
    }

    public override void SetVisible()
    {
        Expand(null, true);
    }

    public override void SetInvisible()
    {
        // Marks it shrunk without running handlers or events.
        currentState = WidgetState.Shrinked;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Refreshes the view at once and clears the dirty flag.
    /// </summary>
    protected void ForceUpdateView()
    {
        OnUpdateView();
        updateView = false;
    }

    protected virtual void UpdateWidgetState()
    {
        UnityEngine.Debug.Log("Override!");
    }

    protected sealed override void Update()
    {
        if (currentState != WidgetState.Undefined)
            UpdateWidgetState();
    }

    protected virtual void OnBeginExpand() { }
    protected virtual void OnEndExpand() { }
    protected virtual void OnBeginShrink() { }
    protected virtual void OnEndShrink() { }
    protected virtual void OnUpdateView()
    {
        UnityEngine.Debug.LogWarning("Override!");
    }

    protected virtual void OnUpdateState()
    {
        
    }
}
