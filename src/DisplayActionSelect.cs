/*
 * Decides whether a tapped shop display can be selected. When run, the action either collects a
 * sale reward from the display or opens the try-on or furniture view. UpdateTarget must run first:
 * it resets the state, raises it to run-as-default only for display targets, and stores the target
 * in context, which Run then reads.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class DisplayActionSelect : TargetActionBase
{
	public DisplayActionSelect()
		: base( ActionButtonID.DisplaySelect )
	{
	}
	
	public override ITargetAction New()
	{
		return new DisplayActionSelect();
	}
	
	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		// Starts from unavailable, so only a display target can lift the state.
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.Display )
		{
			SetActionRunAsDefault();
		}

		if( state != ActionState.Unavailable )
		{
			context = new UIContextActionButton( inputTarget );
		}

		return state;
	}
	
	//--- TargetActionBase -------------------------------------------------------
	public override void Run()
	{
		// play touch vfx
		SceneHelper.SelectVFX.Play( context.target, false );

		ShopDisplay shopDisplay = context.target.GetComponent<ShopDisplay>();
		if( shopDisplay == null )
		{
			return;
		}

		// In the player's own town with a nonzero buyerId, the tap sends a reward-collect request
		// for this building and slot. It then zeroes buyerId locally, so a second tap takes the
		// browse path instead.
		if( ManagerBase<DataManager>.Instance.IsInMyTown() && shopDisplay.buyerId != 0 )
		{
			ShopInteriorData shopInterior = ManagerBase<DataManager>.Instance.GetInterior<ShopInteriorData>(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID );
			if( shopInterior == null )
			{
				return;
			}
			
			NetworkHelper.SendShopItemRewardCollect( (int)shopInterior.BuildingId.id, shopDisplay.slotNo, context.target.transform.position);
			shopDisplay.buyerId = 0;
		}
		else
		{
			PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
			if( shopDisplay.storageType == StorageType.Equipment )
			{
				// Returns without moving if the try-on widget is already open. Otherwise the
				// character walks to the display, and the try-on state starts only in the MoveTo
				// callback.
				if( ManagerBase<WidgetManager>.Instance.IsWidgetActive( "TryOn Widget" ) )
				{
					return;
				}

				playerCharacter.MoveTo(
					context.target.transform.position,
					1f,
					delegate {
						ManagerBase<UIManager>.Instance.ChangeState( new UIStateTryOn(shopDisplay) );
					});
			}
			else if( shopDisplay.storageType == StorageType.Furniture )
			{
				if( ManagerBase<WidgetManager>.Instance.IsWidgetActive( "DisplayFurniture Widget" ) )
				{
					return;
				}
				ManagerBase<UIManager>.Instance.ChangeState( new UIStateDisplayFurniture(shopDisplay) );
			}
		}
	}
}
