/*
 * Base dialog with empty lifecycle hooks and a settable Priority. Quit only sets a flag that
 * CanQuit reports, so whatever polls CanQuit is what actually ends the dialog.
 */
using UnityEngine;

public class DialogBase : IDialog
{
    public const int PriorityMandatory = 300;
    public const int PriorityForced = 150;

    bool    quit;

	public DialogBase()
	{
    }

    public int Priority
    {
        get;
        set;
    }

    public void Quit()
    {
        quit = true;
    }

    public bool CanQuit()
    {
        return quit;
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnStop()
    {
    }

    public virtual void OnUpdate()
    {
	}

    public virtual bool OnMessage(EventBase msg)
    {
        return false;
    }

    public virtual WidgetBase GetWidget()
    {
        return null;
    }
}
