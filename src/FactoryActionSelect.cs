/*
 * Handles taps on factories. In the player's own town a tap either completes a construction whose
 * build time has passed, shows the remaining build time, or opens the factory widget. Outside the
 * player's town it only plays the touch effect. UpdateTarget offers the action for factory targets
 * and fills context, which Run reads for the target object and factory id.
 */
using Core;

using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class FactoryActionSelect : TargetActionBase
{
	public FactoryActionSelect()
		: base( ActionButtonID.FactorySelect )
	{
	}
	
	public override ITargetAction New()
	{
		return new FactoryActionSelect();
	}
	
	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.Factory )
		{
			SetActionRunAsDefault();
		}

		if( state != ActionState.Unavailable )
		{
			context = new UIContextActionButton( inputTarget );
		}

		return state;
	}
	
	
	//--- private helper ---------------------------------------------------------
	private void PlayTouchVFX()
	{
		ManagerBase<UIManager>.Instance.DeselectObject();
		SceneHelper.SelectVFX.PlayOnce( context.target );
	}
	

	//--- TargetActionBase -------------------------------------------------------
	public override void Run()
	{
		if( ManagerBase<DataManager>.Instance.IsInMyTown() )
		{
			FactoryData fData = ManagerBase<DataManager>.Instance.GetFactory( context.identity.instanceID.id );
			if( fData == null )
			{
				return;
			}
			if( fData.FactoryState == FactoryState.Building )
			{
				// not built yet
				if( fData.BuildAt < ManagerBase<NetworkManager>.Instance.Now )
				{
					// The lock is released only in the SendFactoryComplete callback, so while a
					// request is pending, further taps only deselect.
					if( !fData.IsLocked() )
					{
						PlayTouchVFX();
						fData.Lock();
						fData.BuildState = FactoryBuildState.COMPLETECLICKED;
						NetworkHelper.SendFactoryComplete( fData.FactoryID, delegate {
							fData.Lock( false );
						});
					}
					else
					{
						// do nothing, just deslect
						ManagerBase<UIManager>.Instance.DeselectObject();
					}
				}
				else
				{
					SceneHelper.SelectVFX.Play( context.target, false );
					ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);
					
					// Still building: the under-construction widget receives the build end time
					// and is set to follow the factory, 1 unit up and -0.5 to the side.
					WidgetBaseEx widget = ManagerBase<WidgetManager>.Instance.ShowWidget( "UnderConstruction Widget", context.target.transform, (widgetTmp) => {
						((UnderconstructionWidget)widgetTmp).SetBuildTimeData( context.identity, fData.BuildAt );
					} );
					
					TFollowObject follow = widget.GetComponent<TFollowObject>();
					follow.target = context.target.transform;
					follow.selfTarget = widget.transform;
					follow.height = 1f;
					follow.side = -0.5f;
				}
				// Returning here skips the camera step, so only the open-widget path with a
				// controller found reaches SetLookAtTarget.
				return;
			}
			else
			{
				PlayTouchVFX();

				FactoryController ctrl = ManagerBase<FactoryManager>.Instance.FindController( context.identity.instanceID.id );
				if( ctrl == null )
				{
					return;
				}
				ManagerBase<UIManager>.Instance.ChangeToGUIView<FactoryWidget>( "Factory Widget", GUIViewOption.Default | GUIViewOption.CloseOnTouchBG, delegate( FactoryWidget a){
					a.SetFactoryWidgetData( ctrl.ID.id );
				});
			}

			GameManager.Scene.CameraController.SetLookAtTarget( context.target.transform );
		}
		else
		{
			PlayTouchVFX();
		}
	}
}
