/*
 * Idle UI state with no behaviour of its own: Enter, Leave and Update only call the base versions.
 */
using Core;
using QuavaRix;
using UnityEngine;

public class UIStateIdle : UIStateBase
{
    public UIStateIdle()
        : base(UIState.Idle)
    {
	}
	
	public override void Enter ()
	{
        base.Enter();
	}
	
	public override void Leave ()
	{
        base.Leave();
	}

    public override void Update()
    {
        base.Update();
    }
}
