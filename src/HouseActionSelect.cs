/*
 * Gives house targets a run-as-default select action whose only effect is to clear the current
 * selection and play the selection effect once on the tapped house, using the context stored by
 * UpdateTarget.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class HouseActionSelect : TargetActionBase
{
	public HouseActionSelect () : base (ActionButtonID.HouseSelect)
	{
	}

	public override ITargetAction New ()
	{
		return new HouseActionSelect();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.House)
		{
			SetActionRunAsDefault();
		}
		if (state != ActionState.Unavailable)
		{
			context = new UIContextActionButton(inputTarget);
		}
		return state;
	}

	private void PlayTouchVFX ()
	{
		ManagerBase<UIManager>.Instance.DeselectObject ();
		SceneHelper.SelectVFX.PlayOnce (context.target);
	}

	public override void Run ()
	{
		PlayTouchVFX ();
	}
}
