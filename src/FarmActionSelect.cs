/*
 * Decides whether a tapped farm plot gets the default select action and, when run, picks a
 * reaction from the plot's state. UpdateTarget resets the state to unavailable, makes it
 * run-as-default for farm targets, and stores a UIContextActionButton for the target; Run then
 * reads that context. In the player's own town an unlocked plot opens the seed widget when empty
 * or the crop info widget while growing. Every other case falls through to the generic deselect,
 * one-shot highlight and sound.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class FarmActionSelect : TargetActionBase
{
	public FarmActionSelect () : base (ActionButtonID.FarmSelect)
	{
	}

	public override ITargetAction New ()
	{
		return new FarmActionSelect();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.Farm)
		{
			SetActionRunAsDefault();
		}
		if (state != ActionState.Unavailable)
		{
			context = new UIContextActionButton(inputTarget);
		}
		return state;
	}

	public override void Run ()
	{
		if (ManagerBase<DataManager>.Instance.IsInMyTown ())
		{
			BeginnerGuide beginnerGuide = BeginnerGuide.GetBeginnerGuide();
			if (beginnerGuide != null)
			{
				beginnerGuide.OnClickFarm();
			}
			// farmCtrl and its data are used without a null check, so the context's instance id
			// must belong to a farm the FarmManager knows.
			FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController (context.inputTarget.identity.instanceID);
			FarmData farmData = farmCtrl.GetData();
			
			// 田地是空的
			if (!farmCtrl.Locked)
			{
				if (!farmData.HasCrop())
				{
					SceneHelper.SelectVFX.Play (context.target, false);
					ManagerBase<WidgetManager>.Instance.ShowWidget ("BackscreenEmpty");

					ManagerBase<WidgetManager>.Instance.ShowWidget("Crop Seed Widget", context.target.transform);
					return;
				}
				// 有作物，而且沒有成熟
				else if (!farmData.CanHavest())
				{
					// 播放音效
					ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Crop-Select", 0.5f, false, context.target);
					SceneHelper.SelectVFX.Play (context.target, false);
					ManagerBase<WidgetManager>.Instance.ShowWidget ("Crop Info Widget", context.target.transform);
					return;

				}
			}
		}
		// 建筑物提示被按下了
		ManagerBase<UIManager>.Instance.DeselectObject ();
		SceneHelper.SelectVFX.PlayOnce (context.target);

		// 播放音效
		ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Crop-Select", 0.5f, false, context.target);
	}
}
