/*
 * Walks the player to the main quest's dialogue and then saves the tutorial as closed. It opens or
 * expands the quest widget, limits touch first to the main slot's icon and then to the Talk
 * button, and ends when the UI enters the dialog state. Guidance runs only when the current main
 * quest exists, is openable and matches QuestRefID.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class T_Quest : TutorialBase, ICutscene
{
    /// <summary>
    /// Returns false with both outputs zeroed, so this tutorial supplies no spawn position or
    /// rotation.
    /// </summary>
    public override bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return false;
    }

	/// <summary>
	/// Prepare only moves the player outdoors and waits out the transition.
	/// </summary>
	public IEnumerator Prepare()
	{
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();

            yield return NTAgentHelper.WaitUntil(() =>
            {
                return ManagerBase<DataManager>.Instance.IsOutdoor()
                    && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition;
            });
        }
    }

	public IEnumerator Play()
	{        
        MainQuestData currQuest = ManagerBase<QuestManager>.Instance.MainQuestData;
        if (currQuest != null && currQuest.IsOpenable() && currQuest.refId == QuestRefID)
        {
            yield return NTAgentHelper.WaitUntilBasicUIState();
            
            // An existing quest widget is expanded; otherwise the widget is shown.
            QuestWidget questWidget = ManagerBase<WidgetManager>.Instance.GetWidget<QuestWidget>("Quest Widget");
            if (questWidget != null)
            {
                questWidget.Expand();
            }
            else
            {
                questWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Quest Widget") as QuestWidget;
            }

            yield return null;
            // Loops until the Child object is active; if the widget reports expanded while Child
            // is still hidden, it shrinks and expands again one frame later.
            while (!questWidget.transform.Find("Child").gameObject.activeSelf)
            {
                // somehow widget sometime wont get job and cant expand
                if (questWidget.IsExpanded())
                {
                    questWidget.Shrink();
                    yield return null;
                    questWidget.Expand();
                }
                yield return null;
            }
            // tutorialLock is held from here until the Target Action widget opens, then released.
            questWidget.tutorialLock = true;

            // quest widget spawned is asynchronous, wait until its present
            yield return NTAgentHelper.WaitUntil(() =>
            {
                return questWidget.view.transform.Find("Slots/1Main") != null;
            });


            // The main slot is looked up again after the wait, and its Icon becomes the only touch
            // target.
            Transform questSlot = questWidget.view.transform.Find("Slots/1Main");
            CutsceneUITrigger.SetExclusiveTouchTarget(questSlot.Find("Icon").gameObject, true);

            yield return NTAgentHelper.WaitUntil(() =>
            {
                return ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget");
            });

            questWidget.tutorialLock = false;

            TargetActionWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
            // Waits for the Talk button to exist before making it the exclusive target.
            yield return NTAgentHelper.WaitUntil(() =>
            {
                return targetWidget.GetButton(ActionButtonID.Talk) != null;
            });

            Transform talkBtn = targetWidget.GetButton(ActionButtonID.Talk);
            CutsceneUITrigger.SetExclusiveTouchTarget(talkBtn.gameObject, true);            

            yield return NTAgentHelper.WaitUntil(() =>
            {
                // Guidance ends once the UI reaches the Dialog state.
                return ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Dialog;
            });
        }

        // The save callback clears isLock, and Play waits on it before finishing.
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, TutorialState.Closed, () =>
        {
            isLock = false;
        });

        yield return NTAgentHelper.WaitUntil(() =>
        {
            return !isLock;
        });
	}
}
