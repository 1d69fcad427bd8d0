/*
 * Runs the theme shop tutorial as a cutscene. Prepare warps the player outdoors and waits for the
 * transition to end. Play continues only if the player holds the tutorial ticket or already owns
 * enough theme items. It then makes one theme shop the only active one, walks the player through
 * the prop store with the Wiz agent by allowing touches on one control at a time, and restores the
 * earlier shop activations. Play finishes by sending a Closed tutorial save and waiting for its
 * callback, whether or not the guided part ran.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class T_ThemeShop : TutorialBase, ICutscene {
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles) {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;

        return true;
    }

    public IEnumerator Prepare() {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor()) {
            Warp outdoorExit = SceneHelper.FindExitWarp();
            outdoorExit.OnWarp();
            yield return WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
        }
    }

	public IEnumerator Play() {
        QuavaRix.Blueprint.Tutorial tutorial = BlueprintStorage.Instance.Tables.Tutorial[ManagerBase<CutsceneManager>.Instance.GetTutorialIndex(this)];
        // With no ticket configured, the coroutine ends here, before the tutorial save at the
        // bottom is sent.
        if (tutorial.Ticket == null || tutorial.Ticket.Count == 0) {
            yield break;
        }

        PlayerCharacter player = PlayerHelper.GetPlayer();
        AgentData wiz = GetAgent(NpcRefID_Wiz);

        bool hasTicket = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.HasItem(tutorial.Ticket[0].ItemRef, tutorial.Ticket[0].Count);
        int hasItemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(ThemeShopItemRefId);
        // Example: with no ticket but 20 or more unused items of ThemeShopItemRefId, the guide
        // still runs and skips the ticket pick steps below.
        if (hasTicket || hasItemCount >= ThemeShopItemCount) {
            List<int> activeShops = new List<int>();
            // Remembers which shops were active, then leaves only ThemeShopRefId active; the list
            // is used to restore them after the guide.
            foreach (KeyValuePair<int, ThemeShop> pair in BlueprintStorage.Instance.Tables.ThemeShop.Records) {
                if (pair.Value.Activation) {
                    activeShops.Add(pair.Key);
                }
                pair.Value.Activation = pair.Key == ThemeShopRefId;
            }

            yield return WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return new WaitForSeconds(1.0f);
            GameManager.Scene.CameraController.SetZoomRate(1.4f);

            MoveTo(wiz, true, true, new Reactive.TargetPlayer(), 1.5f);
            yield return new WaitForSeconds(1.0f);
            yield return WaitUntil(() => wiz.character.IsArrived(false));

            yield return TalkAndWait(wiz, "g_themeshop_hello", true, true);

            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            ShowShopButton();
            // Only the store button on the HUD accepts touches, so the next step waits for the
            // store to open.
            CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetPropStoreTarget().gameObject, true);

            yield return WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Prop Store Widget"));
            PropStoreWidget shopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropStoreWidget>("Prop Store Widget");
            // The first child of the pick set grid is taken as the theme entry the tutorial points
            // at.
            Transform themeview = shopWidget.pickSetGrid.transform.GetChild(0);

            if (hasTicket) {
                // Ticket path: tap the theme, then the first pick option, then the pick widget's
                // background, and wait until the picked items bring the unused count to
                // ThemeShopItemCount.
                CutsceneUITrigger.SetExclusiveTouchTarget(themeview.Find("BG").gameObject, true);
                yield return WaitUntil(() => themeview.Find("SelectPick").gameObject.activeSelf);
                CutsceneUITrigger.SetExclusiveTouchTarget(themeview.Find("SelectPick/1").gameObject, true);

                yield return WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Prop Theme Pick Widget"));
                PropThemePickWidget pickWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropThemePickWidget>("Prop Theme Pick Widget");
                CutsceneUITrigger.SetExclusiveTouchTarget(pickWidget.transform.Find("Child/BG").gameObject, true);

                yield return WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Prop Theme Pick Widget"));
                yield return WaitUntil(() => ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(ThemeShopItemRefId) >= ThemeShopItemCount);
            }

            yield return TalkAndWait(wiz, "g_themeshop_try", false, true);

            // Fetched again after the dialogue instead of reusing the earlier references.
            shopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropStoreWidget>("Prop Store Widget");
            themeview = shopWidget.pickSetGrid.transform.GetChild(0);
            CutsceneUITrigger.SetExclusiveTouchTarget(themeview.Find("BG").gameObject, true);

            yield return WaitUntil(() => shopWidget.itemGrid.gameObject.activeSelf && shopWidget.itemGrid.transform.childCount > 0);
            PropStoreSlot itemview = null;
            // Polls once a frame until a slot for ThemeShopItemRefId shows up in the item grid.
            while (itemview == null) {
                foreach (Transform item in shopWidget.itemGrid.transform) {
                    if (item.GetComponent<PropStoreSlot>().itemData.ItemRefId == ThemeShopItemRefId) {
                        itemview = item.GetComponent<PropStoreSlot>();
                        break;
                    }
                }

                yield return null;
            }

            // Takes a snapshot of the count, so the wait below ends on any change after the
            // exchange tap.
            hasItemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(ThemeShopItemRefId);
            CutsceneUITrigger.SetExclusiveTouchTarget(itemview.transform.Find("Child/Exchange").gameObject, true);

            yield return WaitUntil(() => hasItemCount != ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(ThemeShopItemRefId));

            CutsceneUITrigger.SetExclusiveTouchTarget(shopWidget.transform.Find("Child/ClosePanel/ClosePopUp").gameObject, true);

            yield return WaitUntilBasicUIState();

            yield return TalkAndWait(wiz, "g_themeshop_bye", true, true);

            // Turning the tutorial shop off first and then re-enabling the saved list leaves it
            // active if it was active before.
            BlueprintStorage.Instance.Tables.ThemeShop[ThemeShopRefId].Activation = false;
            foreach (int _theme in activeShops) {
                BlueprintStorage.Instance.Tables.ThemeShop[_theme].Activation = true;
            }

            MoveTo(wiz, true, true, new Reactive.TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);
        }

        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, TutorialState.Closed, () => { isLock = false; });
        yield return WaitUntil(() => !isLock);
    }
}
