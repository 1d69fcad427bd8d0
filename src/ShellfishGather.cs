using UnityEngine;
using Core;


/// <summary>
/// Drag-driven action for gathering a shellfish in the player's own town; it is only enabled for
/// unlocked shellfish controllers.
/// </summary>
public class ShellfishGather : TargetActionBase, ITargetActionDraggable
{
	public ShellfishGather()
		: base(ActionButtonID.WildShellfishGather)
	{
	}

	//--- TargetActionBase -------------------------------------------------------
	public override ITargetActionDraggable GetDraggable()
	{
		return this;
	}

	//--- ITargetAction  ---------------------------------------------------------
	/// <summary>
	/// build a new one and reset important members.
	/// </summary>
	/// <returns></returns>
	public override ITargetAction New()
	{
		return new ShellfishGather();
	}

	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		// Start from unavailable so any target that fails the checks below leaves the button
		// disabled.
		SetActionUnavailable();

		int sfLevel = 0;

		if( inputTarget.idType == IdentifierType.Shellfish && ManagerBase<DataManager>.Instance.IsInMyTown() )
		{
			ShellfishController ctrl = ManagerBase<ShellfishManager>.Instance.FindController( inputTarget.identity.instanceID );
			if( ctrl != null && !ctrl.Locked )
			{
				// The level gate comes from the reward item's LevLimit, not from the shellfish
				// itself; it stays 0 when no controller matched.
				var lvl = BlueprintStorage.Instance.Tables.Stuff[ctrl.GetData().ShellfishRef.Reward].LevLimit;
				sfLevel = lvl;
				SetActionActive();
			}
		}

		// A shown but under-level button is downgraded to inactive, and levLimit records the
		// required level for the UI to display.
		if( state != ActionState.Unavailable )
		{
			context = new UIContextActionButton( inputTarget );
			var level = ManagerBase<DataManager>.Instance.GetMyAvatar().Level;
			var isLevelEnough = (level >= sfLevel);
			if( !isLevelEnough )
			{
				SetActionInactive(ActionInactiveReason.NotEnoughLevel);
				levLimit = sfLevel;
			}
		}

		return state;
	}

	//--- ITargetActionDraggable -------------------------------------------------
	/// <summary>
	/// Called When drag starts, the state doesn't necessarily change
	/// </summary>
	public void DragStart()
	{
		// Relies on context set by UpdateTarget; a drag before any successful UpdateTarget has no
		// target.
		UIContextActionButton actionContext = context;
		ManagerBase<UIManager>.Instance.ChangeState( new UIStateShellfishPick( actionContext.target ) );
		ManagerBase<UIManager>.Instance.ItemDragStart();
	}

	/// <summary>
	/// Called every frame when it drags along with handle.
	/// </summary>
	/// <param name="handle">moves along with touch position</param>
	public void DragMove( Transform handle )
	{
		ManagerBase<UIManager>.Instance.ItemDragMove( handle );
	}

	/// <summary>
	/// Called When drag ends. no matter sucess or failed.
	/// </summary>
	/// <param name="surface">where the drag ends</param>
	public void DragRelease( GameObject surface )
	{
		// Always ends the item drag, whatever surface the release landed on.
		ManagerBase<UIManager>.Instance.ItemDragRelease();
	}
}
