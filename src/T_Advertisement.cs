/*
 * Tutorial script built around the ad paper opened from the postbox. Prepare warps outdoors when
 * indoors and waits until outdoors and out of transition; otherwise it only moves the Wiz NPC
 * agent to (-27, -20). Play shows a movie and NPC lines, points at the postbox until the ad paper
 * widget opens, waits for a tap on the first ad slot when ad items exist, then sends the NPC back
 * to its waypoint and saves the tutorial as closed.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class T_Advertisement : TutorialBase, ICutscene
{
    #region ICutscene implement

    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        // Both out values are zero vectors and the method returns true.
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }

    public IEnumerator Prepare()
    {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();

            yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
        }
        else
        {
            NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-27, -20));
        }
    }

    public IEnumerator Play()
    {
        var milker = NTAgentHelper.GetAgent(NpcRefID_Wiz);

        yield return NTAgentHelper.PlayAndWait(StartMovie(GetType().Name));

        yield return NTAgentHelper.TalkAndWait(milker, "g_advertisement_comeon", false);
        GameManager.Scene.CameraController.SetLookAtTarget(milker.character.transform);
    
        yield return new WaitForSeconds(2f);
        yield return NTAgentHelper.TalkAndWait(milker, "g_advertisement_hello");

        var postbox = GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().postBox;
        // The arrow stays on the postbox until the "AdPaper Widget" is active, so the widget
        // exists for the lookup below.
        yield return NTAgentHelper.ShowArrowBackAndWait(postbox.gameObject, () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("AdPaper Widget"));

        var apw = ManagerBase<WidgetManager>.Instance.GetWidget<AdPaperWidget>("AdPaper Widget");
        apw.pageOrganizer.OpenPage(1);

        yield return new WaitForSeconds(2f);
        int pageIdx = 0;
        yield return NTAgentHelper.TalkAndWait(milker, "g_advertisement_click", false);

        var ads = ManagerBase<DataManager>.Instance.GetAdRoadShop();
        // The slot tap is required only when ad data has at least one item and the first slot is
        // active; otherwise Play goes straight on.
        if (ads != null && ads.adRoadShopitemsData != null && ads.adRoadShopitemsData.ItemList != null)
        {
            var items = ads.adRoadShopitemsData.ItemList;
            if (items.Count > 0)
            {
                var line = apw.pageOrganizer.pages[pageIdx].transform.Find("Back/Slots").GetChild(0);
                if (line != null && line.gameObject.activeSelf)
                {
                    bool isClicked = false;
                    // The onClick callback cancels the press and sets isClicked, which ends the
                    // wait below.
                    CutsceneUITrigger.SetExclusiveTouchTarget(line.Find("On/BG").gameObject, true, onClick: () => isClicked = true);

                    yield return NTAgentHelper.WaitUntil(() => isClicked);
                }
            }
        }

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        NTAgentHelper.MoveTo(milker, true ,true, new Reactive.TargetWaypoint("fixed", (int)milker.agentID.id));


        bool isLock = true;
        // The coroutine stays at the wait below until the save callback runs, so the scene ends
        // only after it is called.
        NetworkHelper.SendTutorialSave(0, TutorialState.Closed, () => isLock = false);

        yield return NTAgentHelper.WaitUntil(() => !isLock);
    }
    #endregion
}
