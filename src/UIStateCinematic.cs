/*
 * Cinematic mode hides the dialog widget, shrinks the HUD if it exists and hides the side widgets.
 * It then swallows touches by returning OverrideAndReturn for begin, move and end. Zoom and rotate
 * keep the base Fallback.
 */
using UnityEngine;

public class UIStateCinematic : UIStateBase
	{
		public UIStateCinematic() : base( UIState.Cinematic )
		{
		}

		public override void Enter()
		{
			base.Enter();
			ManagerBase<WidgetManager>.Instance.HideWidget( "Dialog Widget" );
			MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>( "Main HUD Widget" );
			if ( hud != null )
			{
				hud.ShrinkAll();
			}
			ManagerBase<UIManager>.Instance.HideSideWidgets( false, false );
			// Repeats the input setup that base.Enter already made, using the same base-class
			// getter values.
			ManagerBase<InputManager>.Instance.SetParams( GetTouchTarget(), GetMaxTouchDistance(), GetTouchLayerMask() );
		}

		public override void Leave()
		{
			base.Leave();
		}

		public override void Update()
		{
			base.Update();
		}


		public override InputResult OnTouchBegin( GameObject hitObject, Ray ray, Vector3 screenPos )
		{
			return InputResult.OverrideAndReturn;
		}

		public override InputResult OnTouchMove( Ray ray, Vector3 screenPos )
		{
			return InputResult.OverrideAndReturn;
		}

		public override InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
		{
			return InputResult.OverrideAndReturn;
		}
	}
