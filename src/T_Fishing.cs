/*
 * Runs a scripted fishing tutorial as a cutscene. Prepare warps the player outdoors when needed,
 * and then Play runs two stages keyed on the avatar's fish guidebook. When the guidebook has no
 * entries, the player is walked next to Pierre and guided to cast until a new fish is flagged,
 * then through the result screen. When the guidebook then holds an item with an unclaimed
 * size-grade reward, the player is guided to open the book and claim it. PlayAnimation is the
 * looping finger hint for the cast, FishingFX starts fishing at the shared fishingPos when
 * touched, and Play ends by saving the tutorial as closed.
 */
using System.Collections;
using UnityEngine;

public class T_Fishing : TutorialBase, ICutscene
{
    /// <summary>
    /// One ground point shared by the camera look-at, the fishing target placement and
    /// FishingFX.OnClick, so all three aim at the same spot.
    /// </summary>
    public static Vector3 fishingPos = new Vector3(4.1f, 0f, 27.1f);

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
            // Both conditions are required, so Play cannot start while the UI is still in its
            // Transition state, even after the outdoor flag has flipped.
            yield return NTAgentHelper.WaitUntil(() =>
                ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
        }
    }

    public IEnumerator Play()
    {
        PlayerCharacter player = PlayerHelper.GetPlayer();
        AgentData pierre = NTAgentHelper.GetAgent(NpcRefID_Pierre);

        yield return NTAgentHelper.WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);

        QuavaRix.FishBook fishBook = ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebook;
        // The casting stage runs only when the guidebook, its list or its entries are missing, so
        // a player who already has a fish recorded goes straight to the reward stage below.
        if (fishBook == null || fishBook.FishBookItemList == null || fishBook.FishBookItemList.Count == 0)
        {
            GameManager.Scene.CameraController.SetLookAtGround(fishingPos);
            GameManager.Scene.CameraController.SetZoomRate(1.6f);

            // Pierre and the player are sent to points two units apart on the same row (x -2 and x
            // -4, z 23), and the talk starts only after both have arrived.
            NTAgentHelper.MoveTo(pierre, true, true, new Reactive.TargetPos(-2f, 23f));
            PlayerHelper.MoveTo(true, new Reactive.TargetPos(-4f, 23f));

            yield return NTAgentHelper.WaitUntilArrive(pierre, false);
            yield return PlayerHelper.WaitUntilArrive();

            yield return NTAgentHelper.TalkAndWait(pierre, "g02_level");

            yield return new WaitForSeconds(1.0f);

            // The whole cast sequence repeats until FishGuidebookNewFish is set, so a cast that
            // lands no fish re-creates the target and guides the player again. Each pass adds a
            // fresh FishingFX to the target and calls OnClick directly, which starts fishing
            // without a touch.
            while (!ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebookNewFish)
            {
                GameObject fishingTarget = ManagerBase<UIManager>.Instance.SetFishingTarget(fishingPos);
                FishingFX touchableFX = fishingTarget.AddComponent<FishingFX>();
                touchableFX.OnClick();
                ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(fishingTarget);

                // Waits for the rod widget before hiding the back arrow, so the arrow stays
                // visible until the rod UI appears.
                yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fishing Rod Widget"));
                ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
    
                FishingRodWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FishingRodWidget>("Fishing Rod Widget");
                // Touch is limited to one named rod button while the finger hint runs.
                CutsceneUITrigger.SetExclusiveTouchTarget(widget.transform.FindChild("Child/Buttons/20219").gameObject, false, 0f, true, null);
                StartAnim(PlayAnimation(fishingTarget));

                // The hint stops as soon as dragging begins. The loop then waits for the rod
                // widget to close, the drag to end and the float-throw state to finish before it
                // checks the new-fish flag again.
                yield return NTAgentHelper.WaitUntil(() => ManagerBase<UIManager>.Instance.IsItemDragging());
                StopAnim();
                yield return NTAgentHelper.WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fishing Rod Widget") && !ManagerBase<UIManager>.Instance.IsItemDragging());
                yield return NTAgentHelper.WaitUntil(() => ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.FishingFloatThrow);
            }
            // Only the fillet button on the result screen is left touchable.
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fishing Result Widget"));

            FishingResultWidget fishingResult = ManagerBase<WidgetManager>.Instance.GetWidget<FishingResultWidget>("Fishing Result Widget");
            var button = fishingResult.transform.Find("Child/Button/FilletButton");
            CutsceneUITrigger.SetExclusiveTouchTarget(button.gameObject, true, 0f, true, null);

            yield return NTAgentHelper.WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fishing Result Widget"));

            // Checked once, right after the result screen closes. If the storage-full popup is
            // showing, only its close button is allowed.
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Storage Full Widget"))
            {
                StorageFullWidget storageFull = ManagerBase<WidgetManager>.Instance.GetWidget<StorageFullWidget>("Storage Full Widget");
                CutsceneUITrigger.SetExclusiveTouchTarget(storageFull.transform.Find("Child/Close").gameObject, true, 0f, true, null);
            }

            yield return NTAgentHelper.WaitUntilBasicUIState();
        }

        // Read again because the casting stage may have added the first entry.
        fishBook = ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebook;
        if (fishBook != null && fishBook.FishBookItemList != null && fishBook.FishBookItemList.Count > 0)
        {
            QuavaRix.FishBookItem fishData = GetFishItem();
            if (fishData != null)
            {
                NTAgentHelper.MoveTo(pierre, true, true, new Reactive.TargetPos(-2f, 23f));
                PlayerHelper.MoveTo(true, new Reactive.TargetPos(-4f, 23f));

                yield return NTAgentHelper.WaitUntilArrive(pierre, false);
                yield return PlayerHelper.WaitUntilArrive();

                yield return NTAgentHelper.TalkAndWait(pierre, "g02_book");
                FishGuidebook fishguideBook = GameManager.Scene.Ground.GetComponent<Ground>().fishguideBook;
                yield return NTAgentHelper.ShowArrowBackAndWait(fishguideBook.gameObject, () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fish Guidebook Widget"));

                FishGuidebookWidget fishBookWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FishGuidebookWidget>("Fish Guidebook Widget");
                // Picks the first size grade that is set and not yet rewarded, and falls back to 3
                // otherwise. Example: SizeGrade1 = 0, SizeGrade2 = 5 and RewardGrade2 = false give
                // grade 2.
                int grade = fishData.SizeGrade1 > 0 && !fishData.RewardGrade1 ? 1 : (fishData.SizeGrade2 > 0 && !fishData.RewardGrade2 ? 2 : 3);

                // Waits until the widget holds at least two pages before it reads the front page.
                yield return NTAgentHelper.WaitUntil(() => fishBookWidget.pages.Count > 1);
                FishGuidebookPageSlot frontPage = fishBookWidget.GetCurrentFrontPage();
                // The grade number is part of the child path, which selects that grade's reward
                // icon.
                GameObject rewardIcon = frontPage.transform.FindChild("Front/Content/Reward/Grid/" + grade + "/On/Qty/Icon").gameObject;
                CutsceneUITrigger.SetExclusiveTouchTarget(rewardIcon, true, 0f, true, null);

                // Each wait polls the flag on this same fishData instance every frame, and ends
                // only once that field turns true.
                if (grade == 1)
                    yield return NTAgentHelper.WaitUntil(() => fishData.RewardGrade1);
                else if (grade == 2)
                    yield return NTAgentHelper.WaitUntil(() => fishData.RewardGrade2);
                else if (grade == 3)
                    yield return NTAgentHelper.WaitUntil(() => fishData.RewardGrade3);


                CutsceneUITrigger.SetExclusiveTouchTarget(fishBookWidget.transform.FindChild("Child/Close").gameObject, true, 0f, true, null);
                yield return NTAgentHelper.WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fish Guidebook Widget"));

                yield return NTAgentHelper.WaitUntilBasicUIState();

                yield return NTAgentHelper.TalkAndWait(pierre, "g02_finish");
                // Pierre returns to the "fixed" waypoint indexed by his own agent id.
                NTAgentHelper.MoveTo(pierre, true, true, new Reactive.TargetWaypoint("fixed", (int)pierre.agentID.id));
            }
        }

        // isLock is cleared only in the save callback, so Play finishes after the save has
        // answered.
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () =>
        {
            isLock = false;
        });
        yield return NTAgentHelper.WaitUntil(() => !isLock);
    }

    /// <summary>
    /// Returns the first non-null item that has any size grade set with its reward unclaimed,
    /// checking grades 1, 2 and 3 within each item before moving on; returns null when none match.
    /// Callers check the guidebook and its list for null before calling.
    /// </summary>
    private QuavaRix.FishBookItem GetFishItem()
    {
        QuavaRix.FishBook fishBook = ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebook;
        foreach (var item in fishBook.FishBookItemList)
        {
            if (item == null) continue;

            if (item.SizeGrade1 != 0 && !item.RewardGrade1)
                return item;
            if (item.SizeGrade2 != 0 && !item.RewardGrade2)
                return item;
            if (item.SizeGrade3 != 0 && !item.RewardGrade3)
                return item;
        }
        return null;
    }


    /// <summary>
    /// Loops the finger hint while animIdx is below 100: the finger points at the float button,
    /// presses, then drags toward the target object, and an effect is spawned where the finger
    /// stops. A missing rod widget breaks the loop, and the finally block hides the finger and
    /// effect widgets after every pass, including that break.
    /// </summary>
    public IEnumerator PlayAnimation(GameObject target)
    {
        yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fishing Rod Widget"));
        while (animIdx < 100)
        {
            try
            {
                FishingRodWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FishingRodWidget>("Fishing Rod Widget");
                if (targetWidget == null)
                    break;

                Transform item = targetWidget.transform.FindChild("Child/Buttons/" + FishingFloatRefId);
                // Once animIdx reaches 2, touch is restricted to the float button.
                if (animIdx >= 2)
                    CutsceneUITrigger.SetExclusiveTouchTarget(item.gameObject, false, 0f, true, null);

                FingerWidget finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                finger.target = item;
                yield return new WaitForSeconds(0.4f);

                finger.press();
                yield return new WaitForSeconds(0.4f);

                finger.drag();

                item = targetWidget.transform.FindChild("Child/Buttons/" + FishingFloatRefId);
                finger.SetDragIcon(item.gameObject);
                finger.target = target.transform;
                // oldTarget is set equal to target so that the wait below ends once the finger
                // widget clears it.
                finger.oldTarget = finger.target;

                yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);
                GameObject effect = ManagerBase<WidgetManager>.Instance.SpawnWidget("Effect Widget");
                effect.transform.position = finger.transform.position;
            }
            finally
            {
                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
                ManagerBase<WidgetManager>.Instance.HideWidget("Effect Widget");
            }
            yield return new WaitForSeconds(0.5f);
            animIdx++;
        }
    }

    /// <summary>
    /// A touch component whose click makes the player fish at fishingPos using the scene camera
    /// controller.
    /// </summary>
    private class FishingFX : TouchableFX
    {
        public override void OnClick()
        {
            var player = PlayerHelper.GetPlayer();
            player.DoFishing(GameManager.Scene.CameraController, fishingPos);
        }
    }
}
