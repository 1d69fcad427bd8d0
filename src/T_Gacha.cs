/*
 * Runs a scripted tutorial with the NPCs Wiz and El as a cutscene. Prepare warps the player
 * outdoors when needed, and then Play runs three stages, each gated on data state: draws on the
 * gacha widget, the dweller menu (inviting El and placing a dweller into an action slot), and a
 * closing talk with El. The dwellers list is read before the menu stage and read again after the
 * invite step. PlayAnimation is the finger hint for the drag into the action slot, and Play ends
 * by saving the tutorial as closed and waiting for the callback.
 */
using Gacha = Identity;
using Core;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;
using Reactive;

public class T_Gacha : TutorialBase, ICutscene
{
    /// <summary>
    /// Always reports true with zero position and rotation, whatever the game state.
    /// </summary>
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }

    public IEnumerator Prepare()
    {
        // The warp runs only when the player is indoors; outdoors the coroutine ends without
        // yielding anything.
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            var warp = SceneHelper.FindExitWarp();
            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(() =>
                ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
        }
    }

    public IEnumerator Play()
    {
        PlayerCharacter player = PlayerHelper.GetPlayer();
        AgentData wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        AgentData el = NTAgentHelper.GetAgent(NpcRefID_El);

        MyAvatarData myData = ManagerBase<DataManager>.Instance.GetMyAvatar();

        yield return NTAgentHelper.WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);

        GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
        yield return new WaitForSeconds(1.0f);
        GameManager.Scene.CameraController.SetZoomRate(1.4f);

        // Wiz is sent toward the player. Arrival is polled only after a one-second pause that
        // follows the move order.
        NTAgentHelper.MoveTo(wiz, true, true, new TargetPlayer(), 1.5f);
        yield return new WaitForSeconds(1.0f);
        yield return NTAgentHelper.WaitUntil(() => wiz.character.IsArrived(false));

        // Taken here and read again after the invite step, so the stages below see the dweller
        // added by the invite.
        List<DwellerData> dwellers = ManagerBase<DataManager>.Instance.GetMyTown().Dwellers;
        // The draw stage needs a Ticket box entry with ItemRef 2000. It also needs El to have no
        // scene character and to be absent from the dwellers list.
        if (myData.Gacha != null && myData.Gacha.BoxList.Exists(a => { return a.ItemType == GachaItemType.Ticket && a.ItemRef == 2000; })
            && el.character == null)
        {
            if (dwellers == null || dwellers.Count == 0 || !dwellers.Exists(a => { return a.DwellerRef.ID == NpcRefID_El; }))
            {
                yield return NTAgentHelper.TalkAndWait(wiz, "g05_touch_gacha");
                GameManager.Scene.CameraController.SetZoomRate(1.8f);
                yield return new WaitForSeconds(1.5f);
                Gacha gacha = GameManager.Scene.Ground.GetComponent<Ground>().gacha;
                yield return NTAgentHelper.ShowArrowBackAndWait(gacha.gameObject, () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Gacha Widget"));
                yield return new WaitForSeconds(0.5f);

                MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

                GachaWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<GachaWidget>("Gacha Widget");
                Transform btnStart = widget.transform.Find("Panel/Left/BtnStart");
                Transform btnClose = widget.transform.Find("Panel/Close");

                // The first draw is guided only when there is no gacha data or PickCount is 0. The
                // restart draw always follows, so a player with no picks is guided through two
                // draws and any other player through one.
                if (avatarData.Gacha == null || avatarData.Gacha.PickCount == 0)
                {
                    yield return NTAgentHelper.TalkAndWait(wiz, "g05_start_gacha", false);

                    CutsceneUITrigger.SetExclusiveTouchTarget(btnStart.gameObject, true, 0f, true, null);
                    // The start button hides while a draw runs. Waiting for it to hide, then
                    // clearing the exclusive target, then waiting for it to show again marks one
                    // completed draw.
                    yield return new WaitUntil(() => !btnStart.gameObject.activeSelf);
                    CutsceneUITrigger.ClearExclusiveTouchTarget(true);
                    yield return new WaitUntil(() => btnStart.gameObject.activeSelf);
                }

                yield return NTAgentHelper.TalkAndWait(wiz, "g05_restart_gacha", false);

                CutsceneUITrigger.SetExclusiveTouchTarget(btnStart.gameObject, true, 0f, true, null);
                yield return new WaitUntil(() => !btnStart.gameObject.activeSelf);
                CutsceneUITrigger.ClearExclusiveTouchTarget(true);
                yield return new WaitUntil(() => btnStart.gameObject.activeSelf);

                yield return NTAgentHelper.TalkAndWait(wiz, "g05_use_ticket", false);

                CutsceneUITrigger.SetExclusiveTouchTarget(btnClose.gameObject, true, 0f, true, null);
                yield return NTAgentHelper.WaitUntilBasicUIState();
            }
        }

        // The menu stage runs whenever El has no scene character. The renew request is sent but
        // not awaited; only a fixed one-second pause follows it.
        if (el.character == null)
        {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Gacha == null
            || ManagerBase<DataManager>.Instance.GetMyAvatar().Gacha.PickCount != 0)
            {
                NetworkHelper.SendGachaRenew();
            }

            yield return new WaitForSeconds(1.0f);
            var hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            ShowSocialButton();
            var menuBarTarget = hud.GetMenuBarTarget();

            CutsceneUITrigger.SetExclusiveTouchTarget(menuBarTarget.gameObject, true, 180f, true, null);

            yield return NTAgentHelper.WaitUntil(() => hud.GetSubMenu().IsActive());

            CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetSubMenu().GetDwellerTarget().
                Find("BG").gameObject, true, 0f, true, null);

            yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget"));

            DwellerWidget listWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
            // Uses the list read before the invite, and invites only when El is missing and the
            // avatar holds at least one dweller ticket.
            if (dwellers == null || dwellers.Count == 0 || !dwellers.Exists(a => { return a.DwellerRef.ID == NpcRefID_El; }))
            {
                if (myData.Ticket.FindItemByRefType(TicketType.Dweller, null) > 0)
                {
                    yield return NTAgentHelper.TalkAndWait(wiz, "g05_dweller");
                    Transform elSlot = listWidget.dwellerGrid.transform.FindChild(NpcRefID_El.ToString());
                    CutsceneUITrigger.SetExclusiveTouchTarget(elSlot.FindChild("Locked").gameObject, true, 0f, true, null);

                    yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Detail Widget"));

                    DwellerDetailWidget detailWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerDetailWidget>("Dweller Detail Widget");

                    CutsceneUITrigger.SetExclusiveTouchTarget(detailWidget.transform.FindChild("Child/Invite").gameObject, true, 0f, true, null);

                    // Polls the town data every frame until El shows up among the dwellers, which
                    // means the invite has been applied.
                    yield return NTAgentHelper.WaitUntil(() =>
                    {
                        return ManagerBase<DataManager>.Instance.GetMyTown().Dwellers != null
                            && ManagerBase<DataManager>.Instance.GetMyTown().Dwellers.Count > 0
                            && ManagerBase<DataManager>.Instance.GetMyTown().Dwellers.Exists(a => { return a.DwellerRef.ID == NpcRefID_El; });
                    });

                    CutsceneUITrigger.SetExclusiveTouchTarget(detailWidget.transform.FindChild("Child/Close").gameObject, true, 0f, true, null);

                    yield return NTAgentHelper.WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Detail Widget"));
                }
            }

            // Refreshed so that the action check and the final stage see El once the invite has
            // been applied.
            dwellers = ManagerBase<DataManager>.Instance.GetMyTown().Dwellers;
            if (dwellers != null && dwellers.Count > 0)
            {
                // The placement step runs only when no dweller is Running. Each frame the waiting
                // slot "00" stays the exclusive target, and the hint is stopped while an item is
                // dragged and started otherwise, until "00/Owned" becomes active in the action
                // grid.
                if (dwellers.FindAll(a => { return a.ActionState == QuavaRix.DwellerActionState.Running; }).Count == 0)
                {
                    yield return NTAgentHelper.TalkAndWait(wiz, "g05_dweller_active");

                    CutsceneUITrigger.SetExclusiveTouchTarget(listWidget.tabs.FindChild("3/Off/Back").gameObject, true, 0f, true, null);

                    yield return NTAgentHelper.WaitUntil(() => listWidget.tabs.FindChild("3/On").gameObject.activeSelf);

                    while (!listWidget.actionGrid.transform.FindChild("00/Owned").gameObject.activeSelf)
                    {
                        CutsceneUITrigger.SetExclusiveTouchTarget(listWidget.actionWaitGrid.transform.FindChild("00").gameObject, false, 0f, true, null);

                        if (ManagerBase<UIManager>.Instance.IsItemDragging())
                            StopAnim();
                        else
                            StartAnim(PlayAnimation());

                        yield return null;
                    }
                    StopAnim();

                    yield return NTAgentHelper.TalkAndWait(wiz, "g05_dweller_active_end", false);

                    CutsceneUITrigger.SetExclusiveTouchTarget(listWidget.transform.FindChild("Child/ClosePopUp").gameObject, true, 0f, true, null);

                    yield return NTAgentHelper.WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget"));
                }
            }
            // Runs after the menu stage whether or not the invite or placement steps ran.
            HideWidgets();
        }

        // Needs El listed and Running. dwellers is the refreshed list if the menu stage ran, and
        // otherwise the list read before it.
        if (dwellers != null && dwellers.Exists(a => { return a.DwellerRef.ID == NpcRefID_El && a.ActionState == QuavaRix.DwellerActionState.Running; }))
        {
            // Waits for El's character to exist and be enabled before the camera targets it.
            yield return NTAgentHelper.WaitUntil(() => el.character != null && el.character.isActiveAndEnabled);
            ManagerBase<UIManager>.Instance.ChangeToBasicState();

            yield return new WaitForSeconds(1.0f);

            GameManager.Scene.CameraController.SetLookAtTarget(el.character.transform);
            yield return NTAgentHelper.TalkAndWait(el, "g05_dweller_talk");
        }

        NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id));

        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () =>
        {
            isLock = false;
        });
        yield return NTAgentHelper.WaitUntil(() => !isLock);
    }

    /// <summary>
    /// Waits for waiting slot "00" and then loops while animIdx is below 100, dragging the finger
    /// from that slot to "00/Owned" in the action grid. At animIdx 2 the exclusive touch target is
    /// cleared. The finger widget is hidden after each drag.
    /// </summary>
    public IEnumerator PlayAnimation()
    {
        DwellerWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");

        yield return NTAgentHelper.WaitUntil(() => targetWidget.actionWaitGrid.transform.FindChild("00") != null);
        yield return new WaitForSeconds(0.5f);

        while (animIdx < 100)
        {
            if (animIdx == 2)
                CutsceneUITrigger.ClearExclusiveTouchTarget(true);

            Transform item = targetWidget.actionWaitGrid.transform.FindChild("00");
            FingerWidget finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
            finger.target = item;
            yield return new WaitForSeconds(0.4f);

            finger.press();
            yield return new WaitForSeconds(0.4f);

            finger.drag();

            item = targetWidget.actionWaitGrid.transform.FindChild("00");
            finger.SetDragIcon(item.gameObject);
            finger.target = targetWidget.actionGrid.transform.FindChild("00/Owned");
            finger.oldTarget = finger.target;

            yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);
            ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
            yield return new WaitForSeconds(0.5f);

            animIdx++;
        }
    }
}
