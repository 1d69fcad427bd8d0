/*
 * Lets the player pick up a letter in their own town. UpdateTarget offers the action only for
 * letter targets there and stores the target in context. Run plays the select effect, then calls
 * MoveTo with the letter's position, 0.5 and a pick-up state built for that letter's controller.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class LetterActionSelect : TargetActionBase
{
	public LetterActionSelect()
		: base( ActionButtonID.LetterSelect )
	{
	}

	public override ITargetAction New()
	{
		return new LetterActionSelect();
	}
	
	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.Letter && ManagerBase<DataManager>.Instance.IsInMyTown() )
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

		LetterController ctrl = ManagerBase<LetterManager>.Instance.FindController( context.identity.instanceID );
		ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(ctrl.GetGameObject().transform.position, 0.5f, new CharacterStatePickUpLetter(ctrl)); 
	}
}
