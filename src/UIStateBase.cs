/*
 * Base class for the UI mode states. It passes the mode value to StateBaseEx. On Enter it gives
 * the input manager the touch target, the maximum distance and the layer mask from its own virtual
 * getters, so a subclass changes input handling by overriding those getters. Every input callback
 * returns Fallback and OnMessage returns false unless a subclass overrides them. GetUIStateHostage
 * switches a StateRefTracker on, and Leave switches it off.
 */
using UnityEngine;

public class UIStateBase : StateBaseEx, InputListener
{
	private StateRefTracker stateRefTracker;

	protected UIStateBase( UIState mode )
		: base( (int)mode )
	{
		stateRefTracker = new StateRefTracker();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void Enter()
	{
		base.Enter();
		ManagerBase<InputManager>.Instance.SetParams( GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask() );
	}

	public override void Leave()
	{
		base.Leave();
		stateRefTracker.Off();
	}

	protected GameObject GetUIStateHostage()
	{
		// Each call switches the tracker on and returns its GameObject; Leave switches it off
		// again.
		return stateRefTracker.On();
	}

	public virtual bool HasCameraStateControl()
	{
		return false;
	}

	protected virtual float GetMaxTouchDistance()
	{
		return 40f;
	}

	protected virtual int GetTouchLayerMask()
	{
		return LayerDef.maskForTouch;
	}

	public virtual GameObject GetTouchTarget()
	{
		return null;
	}

	public virtual InputResult OnTouchBegin( GameObject hitObject, Ray ray, Vector3 screenPos )
	{
		return InputResult.Fallback;
	}

	public virtual InputResult OnTouchMove( Ray ray, Vector3 screenPos )
	{
		return InputResult.Fallback;
	}

	public virtual InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
	{
		return InputResult.Fallback;
	}

	public virtual InputResult OnZoom( float zoom_rate )
	{
		return InputResult.Fallback;
	}

	public virtual InputResult OnRotate( float delta_angle )
	{
		return InputResult.Fallback;
	}

	public virtual bool OnMessage( EventBase msg )
	{
		return false;
	}
}
