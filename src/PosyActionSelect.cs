/*
 * Lets the player pick up a posy in their own town, reusing the letter button ID. UpdateTarget
 * offers the action only for posy targets there and stores the target in context. Run plays the
 * select effect, then moves the character to the posy with a pick-up state for its controller.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class PosyActionSelect : TargetActionBase
{
	public PosyActionSelect()
		: base( ActionButtonID.LetterSelect )
	{
	}
	
	public override ITargetAction New()
	{
		return new PosyActionSelect();
	}
	
	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.Posy && ManagerBase<DataManager>.Instance.IsInMyTown() )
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
		
		PosyController ctrl = ManagerBase<PosyManager>.Instance.FindController( context.identity.instanceID );
		ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(ctrl.GetGameObject().transform.position, 0.5f, new CharacterStatePickUpPosy(ctrl)); 
	}
}
