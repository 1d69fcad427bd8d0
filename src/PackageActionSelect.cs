/*
 * Lets the player pick up a package in their own town, reusing the letter button ID. UpdateTarget
 * offers the action only for package targets there and stores the target in context. Run plays the
 * select effect, then moves the character to the package with a pick-up state for its controller.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class PackageActionSelect : TargetActionBase
{
	public PackageActionSelect()
		: base( ActionButtonID.LetterSelect )
	{
	}
	
	public override ITargetAction New()
	{
		return new PackageActionSelect();
	}
	
	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.Package && ManagerBase<DataManager>.Instance.IsInMyTown() )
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
		
		PackageController ctrl = ManagerBase<PackageManager>.Instance.FindController( context.identity.instanceID );
		ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(ctrl.GetGameObject().transform.position, 0.5f, new CharacterStatePickUpPackage(ctrl)); 
	}
}
