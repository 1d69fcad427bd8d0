/*
 * Handles taps on the post box. UpdateTarget offers the action for post box targets wherever the
 * player is. Run opens the ad paper view without the HUD, but only once the avatar's level reaches
 * the permit level for road shop ad paper.
 */
using System;
using UnityEngine;
using Core;

using QuavaRix.Blueprint;

/// <summary>
/// Action button for the post box
/// </summary>
public class PostBoxActionSelect : TargetActionBase
{
	public PostBoxActionSelect()
		: base( ActionButtonID.PostBoxSelect )
	{
	}

	//--- ITargetAction  ---------------------------------------------------------
	/// <summary>
	/// build a new one and reset important members.
	/// </summary>
	/// <returns></returns>
	public override ITargetAction New()
	{
		return new PostBoxActionSelect();
	}

	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		SetActionUnavailable();
		
		if( inputTarget.idType == IdentifierType.PostBox )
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
		// The permit level comes from blueprint data. For example, with a permit level of 10, a
		// level 9 avatar gets the lock widget, while a level 10 avatar gets the view.
		int adPaperOpenLevel = BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.RoadShopAdvertPaper);
		
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();		
		if( ManagerBase<DataManager>.Instance.GetMyAvatar().Level < adPaperOpenLevel ) 
		{
			SceneHelper.SelectVFX.Play( context.target, false );
			LevelLockWidget ui = ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget;
			ui.SetUseLevelLimit( adPaperOpenLevel, StringUtil.GetUIString("FieldProp_AdPaper") );
			
			// When locked, the character turns toward the post box, and the not-allowed animation
			// plays in the TurnTo callback.
			playerCharacter.TurnTo(
				context.target.transform.position,
				delegate {
					playerCharacter.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
				}
			);
			return;
		}

		// Only the unlocked path clears the selection before the view opens.
		ManagerBase<UIManager>.Instance.DeselectObject();
		SceneHelper.SelectVFX.PlayOnce( context.target );
		               
		ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView( "AdPaper Widget", GUIViewOption.NoHUD, null ) );
	}
}
