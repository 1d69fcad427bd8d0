/*
 * Lets the player pick up a letter advert in their own town, reusing the letter button ID.
 * UpdateTarget offers the action only for advert targets there. Run plays the select effect, finds
 * the advert controller through the letter manager, and moves the character to it with a pick-up
 * state for that advert.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class LetterAdvertActionSelect : TargetActionBase
{
	public LetterAdvertActionSelect()
		: base( ActionButtonID.LetterSelect )
	{
	}

	public override ITargetAction New()
	{
		return new LetterAdvertActionSelect();
	}

	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();

		if( inputTarget.idType == IdentifierType.LetterAdvert && ManagerBase<DataManager>.Instance.IsInMyTown() )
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

		LetterAdvertController ctrl = ManagerBase<LetterManager>.Instance.FindAdvertController( context.identity.instanceID );
		ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(ctrl.GetGameObject().transform.position, 0.5f, new CharacterStatePickUpLetterAd(ctrl)); 
	}
}
