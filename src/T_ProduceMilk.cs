/*
 * Guides the player to make livestock in the tutorial ranch produce until at least three animals
 * hold a product, then saves the tutorial as closed. Prepare brings the player outdoors, waits for
 * idle, places the two NPCs and waits for the basic UI state. Play shows an arrow that follows the
 * ranch and makes the ranch the only touch target. It then polls each frame: when the producing
 * count changes, it selects the next fed, non-producing animal, and it keeps the Target Action
 * widget's crystal button as the only touch target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class T_ProduceMilk : TutorialBase, ICutscene
{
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

        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();

        // wait until player stop moving
        yield return NTAgentHelper.WaitUntil(() =>
        {
            return playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE;
        });

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), 
            new Vector2(-28f, 17f));

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), 
            new Vector2(-33f, 10.5f));   

        PlayerHelper.LookAt(true, new Reactive.TargetNpc(NpcRefID_Wiz));

        yield return NTAgentHelper.WaitUntilBasicUIState();
    }

	public IEnumerator Play()
	{
        // Finds the ranch whose RanchRef ID matches RanchRefID; count is how many of its animals
        // currently hold a product.
        RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController((obj) =>
        {
            return obj.GetData().RanchRef.ID == RanchRefID;
        });
        AgentData lemurData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        int count = ranchCtrl.GetData().CalcLivestockCountHasProduct();
        int oldCount = count;
        // With 3 or more producing animals the guidance is skipped; for example, a count of 3 goes
        // straight to the save.
        if (count < 3)
        {
            yield return NTAgentHelper.TalkAndWait(lemurData, "t6_use_diamond");
            
            yield return new WaitForSeconds(1f);

            GameManager.Scene.CameraController.SetLookAtGround(ranchCtrl.GetGameObject().transform.position);

            yield return new WaitForSeconds(1f);

            // The arrow widget follows the ranch transform while the ranch is the exclusive
            // target, and is hidden once the Target Action widget opens.
            TFollowObject follow = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget").GetComponent<TFollowObject>();
            follow.target = ranchCtrl.GetGameObject().transform;

            ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(ranchCtrl.GetGameObject());

            yield return NTAgentHelper.WaitUntil(() =>
            {
                return ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget");
            });

            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");

            // Runs once per frame. oldCount starts equal to count, so a new animal is selected
            // only after the count changes, e.g. from 1 to 2.
            while (count < 3)
            {
                count = ranchCtrl.GetData().CalcLivestockCountHasProduct();

                if (count != oldCount)
                {
                    // Picks an animal that is neither hungry nor producing; if there is none, the
                    // loop ends early even below three.
                    LivestockData livestockData = ranchCtrl.GetData().FindLivestock((obj)=> 
                    {
                        return !obj.IsHungry() && !obj.HasProduct();
                    });

                    if (livestockData == null)
                    {
                        break;
                    }

                    LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockData.RanchNo, livestockData.AnimalNo);

                    // Selecting the animal opens its Target Action widget, which must be active
                    // before the new count is recorded.
                    ManagerBase<UIManager>.Instance.SelectTarget(livestockCtrl.GetGameObject());

                    yield return NTAgentHelper.WaitUntil(() =>
                    {
                        return ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget");
                    });

                    oldCount = count;
                }

                if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"))
                {
                    TargetActionWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
                    Transform infoView = widget.transform.FindChild("Info");
                    // While the widget is active, its crystal view's Button is made the exclusive
                    // touch target again each frame.
                    Transform cbtn = infoView.GetComponent<TargetActionInfoView>().crystalView.Find("Button");
                    
                    CutsceneUITrigger.SetExclusiveTouchTarget(cbtn.gameObject, true);
                }

                yield return null;
            }
            
            // Cleanup runs whether the loop ended by break or by reaching three.
            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
            ManagerBase<UIManager>.Instance.DeselectObject();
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
