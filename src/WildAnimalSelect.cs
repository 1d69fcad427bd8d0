/*
 * Offers an animal tap in the player's own town, unless the UI is already in the kick-animal
 * state. When run, it switches the UI into that state for the tapped animal's controller.
 */
using UnityEngine;
using Core;


public class WildAnimalSelect : TargetActionBase
{
	public WildAnimalSelect()
		: base( ActionButtonID.WildAnimalSelect )
	{
	}

	//--- ITargetAction  ---------------------------------------------------------
	/// <summary>
	/// build a new one and reset important members.
	/// </summary>
	/// <returns></returns>
	public override ITargetAction New()
	{
		return new WildAnimalSelect();
	}

	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();

		// Because of the UI state check, the action is not offered while a kick-animal state is
		// current.
		if( inputTarget.idType == IdentifierType.Animal &&
		    ManagerBase<DataManager>.Instance.IsInMyTown() &&
		    ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.KickAnimal
		  )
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
		AnimalController animalCtrl = ManagerBase<AnimalManager>.Instance.FindController( context.identity.instanceID );
		E_ANIMAL_STATE currentState = animalCtrl.GetAnimalCurrentState();
		// Only KICKSUCCESS and DISAPPEAR end the run without any feedback; every other animal
		// state proceeds to the kick UI.
		switch( currentState )
		{
		case E_ANIMAL_STATE.KICKSUCCESS:
		case E_ANIMAL_STATE.DISAPPEAR:
			return;  // cannot be opened if animal is already kicked
		default:
			break;
		}


		ManagerBase<UIManager>.Instance.ChangeState( new UIStateKickAnimal( animalCtrl ) );
	}
}
