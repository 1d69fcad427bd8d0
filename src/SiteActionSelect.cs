/*
 * Handles taps on building sites in the player's own town. Run checks two limits from the site's
 * reference data. A resident level below LevLimit only plays the touch effect. A town field point
 * total below FieldPointLimit shows the field point lock widget and a refusal animation. Passing
 * both opens the site widget with the site's transform and data.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class SiteActionSelect : TargetActionBase
{
	public SiteActionSelect()
		: base( ActionButtonID.SiteSelect )
	{
	}
	
	public override ITargetAction New()
	{
		return new SiteActionSelect();
	}

	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.Site && ManagerBase<DataManager>.Instance.IsInMyTown() )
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
		SiteController siteCtrl = ManagerBase<SiteManager>.Instance.FindController( context.identity.instanceID );
		// A level equal to the limit passes: with LevLimit 5, a level 5 resident goes on to the
		// field point check.
		if( siteCtrl.GetSiteData().SiteRef.LevLimit <= ManagerBase<DataManager>.Instance.GetResident().Level )
		{
			PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
			// Below the field point limit, the lock widget shows the required amount, and the
			// character turns to the site and plays the not-allowed animation in the TurnTo
			// callback.
			if(  ManagerBase<DataManager>.Instance.GetTown().FieldPoint < siteCtrl.GetSiteData().SiteRef.FieldPointLimit )
			{
				SceneHelper.SelectVFX.Play( context.target, false );
				FieldPointLockWidget ui = ManagerBase<WidgetManager>.Instance.ShowWidget("Field Point Lock Widget", context.target.transform) as FieldPointLockWidget;
				ui.SetLimit( siteCtrl.GetSiteData().SiteRef.FieldPointLimit, StringUtil.GetUIString("FieldProp_Site") );
				
				playerCharacter.TurnTo(
					context.target.transform.position,
					delegate {
						playerCharacter.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
					}
				);
				return;
			}

			// Same helper as the below-level branch, but here the selection is cleared just before
			// the site widget opens.
			PlayTouchVFX();
			ManagerBase<UIManager>.Instance.ChangeToGUIView<SiteWidget>( "Site Widget", GUIViewOption.Default, delegate( SiteWidget a ) {
				a.target = siteCtrl.GetGameObject().transform;
				a.siteData = siteCtrl.GetSiteData();
			});
		}
		else
		{
			PlayTouchVFX();
		}
	}
}
