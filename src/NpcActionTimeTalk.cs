/*
 * Runs the time talk action on an NPC. From the basic UI state, it focuses on and moves to the
 * target, then opens its dialog with an empty view and shows the quest manager's current time
 * order. UpdateTarget stores a context for NPC targets so that Run can read the target.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionTimeTalk : TargetActionBase
{
	public NpcActionTimeTalk () : base (ActionButtonID.TimeTalk)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionTimeTalk();
	}
	
	public override ActionState UpdateTarget(InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.Npc)
		{
			context = new UIContextActionButton(inputTarget);
		}
		return state;
	}

	public override void Run ()
	{
		if (!ManagerBase<UIManager>.Instance.IsBasicState ())
			return;
		
		if (context.target != null)
		{
			ManagerBase<UIManager>.Instance.ChangeState( new UIStateFocusTargetAndMoveTo(context.target.transform, 1.5f, delegate (Transform obj) {
				if (obj != null)
				{
					ManagerBase<UIManager>.Instance.ChangeState( new UIStateDialog(null, context.identity));
					DialogWidget dialogPanel = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
					dialogPanel.SetEmptyView();

					dialogPanel.SetTimeOrder(ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder);
				}
				else
				{
					// If the move ends without a transform, the UI returns to the basic state.
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
				}
			} ));
		}

	}
}
