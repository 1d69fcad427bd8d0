/*
 * A base show/hide state machine for widgets. Show and Hide record a request in widgetAction, and
 * Update carries it out through DoWidgetAction. Showing activates the object, runs the show
 * handler and sends the event; hiding first asks OnHide whether it may finish. A false OnHide or a
 * busy widget turns the request into PendingHide, which completes only when SetIdle is called.
 * ForceHide does the actual deactivation, stack pop, release and destroy.
 */
using UnityEngine;
using System;
using QuavaRix;
using Core;

public class WidgetBase : Widget
{
    public string widgetID;

    public bool triggerEvent;
    public bool autoDestruct;
    public WidgetLayerMode layerMode;

    /// <summary>
    /// None, Show, Hide or PendingHide; Update acts on anything but None.
    /// </summary>
    protected WidgetAction widgetAction = WidgetAction.None;
    public bool isBusy;

	public Core.Action<GameObject> showHandler;
	public Core.Action<GameObject> hideHandler;

    protected virtual void Awake()
    {

    }

	protected virtual void Start()
	{
		
	}

    protected virtual void OnDestroy()
    {

    }

	protected virtual void OnShow()
	{
		if (showHandler != null)
            showHandler(gameObject);
	}

	protected virtual bool OnHide()
	{
		if (hideHandler != null)
            hideHandler(gameObject);
        return true;
	}

	/// do immediately
	public virtual void Show()
	{
        // Show during a pending hide: the hide is finished with active set to true, and
        // autoDestruct is suspended so the object is not destroyed right before it is shown again.
        if (widgetAction == WidgetAction.PendingHide)
        {
            bool destructOnHide = autoDestruct;
            autoDestruct = false;
            SetIdle(true);
            autoDestruct = destructOnHide;
        }
		widgetAction = WidgetAction.Show;
        // An inactive object gets no Update calls, so the show runs at once here; an active one
        // handles it in the next Update.
        if (!gameObject.activeSelf)
            DoWidgetAction();
    }

	public virtual void Hide()
	{
        // Busy defers the hide; an active object hides in the next Update; an inactive one is
        // finished at once, since Update would not run.
        if (isBusy)
        {
            widgetAction = WidgetAction.PendingHide;
        }
        else if (gameObject.activeSelf)
        {
            widgetAction = WidgetAction.Hide;
        }
        else
        {
            ForceHide();
        }
    }

    public virtual void SetVisible()
    {
        gameObject.SetActive(true);
    }

    public virtual void SetInvisible()
    {
        gameObject.SetActive(false);
    }

	protected virtual void Update()
	{
		if (widgetAction != WidgetAction.None)
			DoWidgetAction();
	}

    protected void ForceHide() { ForceHide(false); }
    protected void ForceHide(bool active)
    {
        widgetAction = WidgetAction.None;
        if (triggerEvent && gameObject.activeSelf)
            WorldEventManager.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_HIDE, gameObject, widgetID);
		// When PopStackWidget returns non-null, deactivation and destruction are skipped here.
		if (layerMode == WidgetLayerMode.SingleLayerStackable 
            && WidgetManager.Instance.PopStackWidget(this) != null)
			return;
		gameObject.SetActive(active);
		if (autoDestruct)
		{
			if (!string.IsNullOrEmpty(widgetID))
				WidgetManager.Instance.ReleaseWidget(widgetID, gameObject);
			Destroy(gameObject);
		}
    }

	protected virtual void DoWidgetAction()
	{
		if (widgetAction == WidgetAction.Show)
		{
			if (layerMode == WidgetLayerMode.SingleLayerStackable)
				WidgetManager.Instance.PushStackWidget(this);
			gameObject.SetActive(true);
			OnShow();
            if (triggerEvent)
                WorldEventManager.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_SHOW, gameObject, widgetID);
			widgetAction = WidgetAction.None;
		}
		else if (widgetAction == WidgetAction.Hide)
		{
			// A false OnHide marks the widget busy, so the hide waits for SetIdle.
			if (!OnHide())
            {
                SetBusy();
                widgetAction = WidgetAction.PendingHide;
                return;
            }
            ForceHide();
		}
	}

	public void SetBusy()
	{
        isBusy = true;
    }

	/// <summary>
	/// The active argument goes to ForceHide, so SetIdle(true) ends a pending hide but leaves the
	/// object active.
	/// </summary>
	public void SetIdle(bool active = false)
	{
        isBusy = false;
        if (widgetAction == WidgetAction.PendingHide)
        {
            widgetAction = WidgetAction.None;
            ForceHide(active);
        }
    }
}
