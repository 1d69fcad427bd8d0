/*
 * Runs four scripted tutorial cutscenes as Unity coroutines. Each class implements ICutscene with
 * Prepare, which moves the player outdoors first, and Play, which drives the camera, NPC dialog,
 * movement and touch restrictions by yielding on helper waits. Touch guidance follows one pattern:
 * an arrow or exclusive touch target is set on a scene object or UI element, and the coroutine
 * waits until the expected widget or state appears. T_RailroadCrossing, T_SeedCrop and T_SiteOpen
 * end by sending a Closed tutorial save and waiting for its callback. T_RoadShop sends its saves
 * without waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Reactive;
using UnityEngine;
using Core;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

//오픈 튜토리얼
public class T_RailroadCrossing : TutorialBase, ICutscene
{
    /// <summary>
    /// Sizes the lemurs array and bounds the cleanup loop in DestroyLemursAndSite. DoOpenSite
    /// writes indices 0 to 3 directly, so a value below 4 makes those writes throw out of range.
    /// </summary>
    private const int MaxCreature = 4;
    /// <summary>
    /// Dust effect created partway through DoOpenSite. The null check in DestroyLemursAndSite lets
    /// that public method run before the effect exists.
    /// </summary>
    private GameObject dustFX;
    /// <summary>
    /// Worker creatures in spawn order. DoOpenSite passes each index to WorkerEscapesAndDisappear
    /// when sending the workers away.
    /// </summary>
    private CreatureController[] lemurs = new CreatureController[MaxCreature];

    /// <summary>
    /// Sets both outputs to zero vectors and reports true.
    /// </summary>
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }

    /// <summary>
    /// If the player is indoors, triggers the scene's exit warp and waits until the data manager
    /// reports outdoors and the UI has left Transition. Checking both keeps Play from starting
    /// while the warp's transition is still running. When the player is already outdoors it
    /// finishes at once.
    /// </summary>
    public IEnumerator Prepare()
    {
        if (ManagerBase<DataManager>.Instance.IsOutdoor() == false)
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(
                () => (ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition)
            );
        }
        yield break;
    }

    public IEnumerator Play()
    {
        //게임시작
        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        // Fetched once so the lambdas and later calls in this coroutine all work on the same
        // AgentData.
        AgentData wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);

        GameManager.Scene.Ground.GetComponent<Ground>().UpdateRailroad();

        // Nothing else moves until the player character reaches IDLE.
        yield return NTAgentHelper.WaitUntil(
            () => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
        );

        // The NPC walks to (-27.5, -23) without being awaited. Meanwhile the camera zooms to 1.6,
        // pans to the matching ground point (-27.5, 0, -23) a second later, then settles at 1.4.
        NTAgentHelper.MoveTo(wiz, true, false, new TargetPos(-27.5f, -23), 0f);
        GameManager.Scene.CameraController.SetZoomRate(1.6f);
        yield return new WaitForSeconds(1f);
        GameManager.Scene.CameraController.SetLookAtGround(new Vector3(-27.5f, 0, -23));
        yield return new WaitForSeconds(1f);
        GameManager.Scene.CameraController.SetZoomRate(1.4f);

        // Waits for the NPC's arrival before the player is sent to (-27, -21) beside it, so the
        // dialog starts with both standing together.
        yield return NTAgentHelper.WaitUntil(() => (wiz.character.IsArrived()));

        PlayerHelper.MoveTo(true, new TargetPos(-27f, -21f));
        yield return PlayerHelper.WaitUntilArrive();

        // TalkAndWait blocks until the keyed dialog finishes.
        yield return NTAgentHelper.TalkAndWait(wiz, "new_site_open", true, true);

        // Zooms out to 1.8 and pans to the ground point where the site opening plays.
        GameManager.Scene.CameraController.SetZoomRate(1.8f);
        yield return new WaitForSeconds(1f);
        GameManager.Scene.CameraController.SetLookAtGround(new Vector3(-26f, 0, -32f));

        GameManager.Scene.Ground.GetComponent<Ground>().trainStation.UpdateRailroad(true);
        // PlayAndWait runs DoOpenSite to its end. With width and height 8, the worker radius is 8
        // / 1.5 ≈ 5.33.
        yield return NTAgentHelper.PlayAndWait(DoOpenSite(GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().uptownTrees,
            8, 8));

        yield return NTAgentHelper.TalkAndWait(wiz, "new_site_opened", true, true);
        // The NPC heads back to the "fixed" waypoint keyed by its own id. This is not awaited, so
        // the save below is sent while it is still walking.
        NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);

        // Cleared only by the save callback. Play does not finish until the callback runs; if it
        // never runs, the wait never ends.
        bool isLock = true;
        NetworkHelper.SendTutorialSave
        (
            0,
            TutorialState.Closed,
            () => { isLock = false; }
        );
        yield return NTAgentHelper.WaitUntil(() => (!isLock));
    }

    /// <summary>
    /// Timeline: 1 s, site sound, four workers 0.3 s apart, 3 s, dust effect at the tree object, 7
    /// s, then the trees fade while the decoration is updated. After that, dust emission stops,
    /// workers leave 0.3 s apart, there is a final 2 s pause, and cleanup runs. With all four
    /// workers present, the fixed waits add up to 1 + 0.9 + 3 + 7 + 1.2 + 2 = 15.1 s.
    /// </summary>
    IEnumerator DoOpenSite(GameObject treeObj, short width, short height)
    {
        yield return new WaitForSeconds(1f);
        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Site-Open", 0.7f, false, treeObj);
        
        // SpawnLemur draws each work distance from 1 to radius - 1; for 8 by 8 that range is 1 to
        // 4.33. The lower bound stays below the upper only while the smaller side is over 3.
        float radius = Mathf.Min(width, height) / 1.5f;
        // Tool index alternates 0, 1, 0, 1 (pickax, shovel), and angle index 0 to 3 puts each
        // worker on a different 90° side of the tree.
        lemurs[0] = SpawnLemur(treeObj, radius, 0, 0);
        yield return new WaitForSeconds(0.3f);
        lemurs[1] = SpawnLemur(treeObj, radius, 1, 1);
        yield return new WaitForSeconds(0.3f);
        lemurs[2] = SpawnLemur(treeObj, radius, 0, 2);
        yield return new WaitForSeconds(0.3f);
        lemurs[3] = SpawnLemur(treeObj, radius, 1, 3);
        yield return new WaitForSeconds(3f);
        
        // Parented to the scene FX group, then moved onto the tree object's position.
        dustFX = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, -1
            , "FX_UnderConstruct_Soil_8b8_Doing", GameManager.Scene.FXGroup.transform);
        dustFX.transform.position = treeObj.transform.position;
        yield return new WaitForSeconds(7f);

        SceneHelper.VFX.FadeOut(treeObj, 1f);
        GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().UpdateUptown();
        GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().UpdateLeftTown();

        // Turning off emit stops new particles but lets existing ones finish. The effect object
        // itself remains until DestroyLemursAndSite.
        var emitters = dustFX.GetComponentsInChildren<ParticleEmitter>();
        foreach (var e in emitters)
            e.emit = false;

        // Each non-null worker has its state replaced by the escape routine. Null slots are
        // skipped together with their 0.3 s stagger.
        for (int i = 0; i < lemurs.Length; ++i)
        {
            CreatureController lemur = lemurs[i];
            if (lemur != null)
            {
                lemur.ChangeState(WorkerEscapesAndDisappear(treeObj, lemur, i));
                yield return new WaitForSeconds(0.3f);
            }
        }
        yield return new WaitForSeconds(2f);

        // After the final 2 s, removes the dust effect and every controller still referenced in
        // the array.
        DestroyLemursAndSite();
    }

    CreatureController SpawnLemur(GameObject treeObj, float radius, int toolIndex, int angleIndex)
    {
        Quaternion q = Quaternion.AngleAxis(angleIndex * 90, Vector3.up);

        Vector3 targetPos = treeObj.transform.position
            + q * Vector3.forward * UnityEngine.Random.Range(1f, radius - 1f);

        Vector3 startPos = treeObj.transform.position
            + (targetPos - treeObj.transform.position).normalized * UnityEngine.Random.Range(7f, 8f);
                                                                
        CreatureController lemur = ManagerBase<CreatureManager>.Instance.CreateController();
        lemur.Spawn(
            -1,
            "lemur01",
            "lemur",
            true,
            MathFunctions.GetLogicPosByPhysicPos(true, startPos));
        // Both worker routines later fetch CharacterFootDust from this object with GetComponent
        // and call Step on it without a null check.
        GOHelper.GetComponent<CharacterShadow>(lemur.CreatureObject.gameObject).InitShadow();
        GOHelper.GetComponent<CharacterFootDust>(lemur.CreatureObject.gameObject);

        // Starts the work routine immediately, so the worker is already walking when DoOpenSite
        // moves on to the next spawn.
        lemur.ChangeState(WorkerOpenSite(lemur, toolIndex, targetPos));

        return lemur;
    }

    /// <summary>
    /// toolIndex selects the same slot in all three arrays. Index 0 gives a pickax in "L Hand"
    /// playing "pickax01"; index 1 gives a shovel in "R Hand" playing "shovel01". Any other index
    /// throws out of range.
    /// </summary>
    IEnumerator WorkerOpenSite(CreatureController selfCtrl, int toolIndex, Vector3 targetPos)
    {
        string[] tools = new string[] { "tool_pickax", "tool_shovel" };
        string[] sockets = new string[] { "L Hand", "R Hand" };
        string[] anims = new string[] { "pickax01", "shovel01" };

        CreatureObject self = selfCtrl.CreatureObject;

        selfCtrl.SetAnimWalk("jump_walk01", 2f);

        selfCtrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, targetPos), null);
        // The move is issued before this random 0–2 s wait, so the worker keeps walking during it
        // and the dust loop may start with little distance left.
        yield return new StateWaitForSeconds(UnityEngine.Random.Range(0f, 2f));

        CharacterFootDust footDust = self.GetComponent<CharacterFootDust>();
        // Emits grass foot dust every frame until the remaining distance reaches Epsilon. A single
        // Step with None then ends the dust.
        while (self.DistanceToStop > Mathf.Epsilon)
        {
            footDust.Step(GridAttributes.MatGrass);
            yield return null;
        }
        footDust.Step(GridAttributes.None);

        // The tool and its looping work animation are applied only after arrival.
        self.EquipSocketItem(sockets[toolIndex], -1, tools[toolIndex]);
        self.PlayAnimation(anims[toolIndex]);
    }

    /// <summary>
    /// Moves the worker outward from the tree, through its current position, to a point 10 to 12
    /// units from the tree centre. If the worker stands exactly on the centre, the direction
    /// normalizes to zero and the target is the tree itself.
    /// </summary>
    IEnumerator WorkerEscapesAndDisappear(GameObject treeObj, CreatureController selfCtrl, int angleIndex)
    {
        CreatureObject self = selfCtrl.CreatureObject;

        Vector3 targetPos = treeObj.transform.position
            + (self.transform.position - treeObj.transform.position).normalized * UnityEngine.Random.Range(10f, 12f);

        // Drops the held tool before walking away, so the work animation's item is gone during the
        // escape.
        selfCtrl.CreatureObject.UnequipSocketItem();
        selfCtrl.SetAnimWalk("jump_walk01", 2f);
        selfCtrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, targetPos), null);

        CharacterFootDust footDust = self.GetComponent<CharacterFootDust>();
        // Phase one keeps up the grass dust until the worker is within 1 unit of the target.
        while (self.DistanceToStop > 1f)
        {
            footDust.Step(GridAttributes.MatGrass);
            yield return null;
        }

        // Phase two starts a 1 s fade on the worker while it covers the last stretch. Once it
        // stops, the dust is ended and the controller is destroyed through the manager.
        SceneHelper.VFX.FadeOut(self.gameObject, 1f);
        while (self.DistanceToStop > Mathf.Epsilon)
        {
            footDust.Step(GridAttributes.MatGrass);
            yield return null;
        }
        footDust.Step(GridAttributes.None);

        ManagerBase<CreatureManager>.Instance.DestroyController(selfCtrl.ID);
    }

    /// <summary>
    /// Public, so it can run independently of DoOpenSite. It destroys the dust effect if one
    /// exists, then asks the creature manager to destroy each non-null controller in the array.
    /// </summary>
    public void DestroyLemursAndSite()
    {
        if (dustFX != null)
            GameObject.Destroy(dustFX);

        for (int i = 0; i < MaxCreature; ++i)
        {
            if (lemurs[i] != null)
                ManagerBase<CreatureManager>.Instance.DestroyController(lemurs[i].ID);
        }
    }
}

public class T_RoadShop : TutorialBase, ICutscene
{
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }

    public IEnumerator Prepare()
    {
        if (ManagerBase<DataManager>.Instance.IsOutdoor() == false)
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(
                () => (ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition)
                );
        }
        yield break;
    }

    /// <summary>
    /// Has two stages. In the player's own town, Kyle appears, may teach the road shop, then walks
    /// the player through the friend list until the player leaves for another town. Once outside
    /// the own town, either after that trip or because Play started there, the second stage plays a
    /// movie, teaches buying from the shop and closes the tutorial.
    /// </summary>
    public IEnumerator Play()
    {
        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();

        yield return NTAgentHelper.WaitUntil(
            () => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
        );

        AgentData agent = NTAgentHelper.GetAgent(NpcRefID_Kyle);
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            TutorialState state = ManagerBase<UIManager>.Instance.GetTutorialState();
            if (state == TutorialState.WaitForClose)
            {
                NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed);
                yield break;
            }

            //카일이 등장
            Vector3 pos = NTAgentHelper.GetPosNearPlayer(15f);
            NTAgentHelper.SpawnAtOutdoor(agent, new TargetPos(pos.x, pos.y), true);
            yield return NTAgentHelper.WaitUntil(() => (agent.isTargetActive));

            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return new WaitForSeconds(1f);
            GameManager.Scene.CameraController.SetZoomRate(1.4f);
            NTAgentHelper.MoveTo(agent, true, true, new TargetPlayer(), 1.5f);
            yield return new WaitForSeconds(1f);

            //카일에게 타운 인사
            yield return NTAgentHelper.WaitUntil(() => (agent.character.IsArrived()));

            QuavaRix.RoadShop roadShopData = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
            // The shop lesson runs only if the avatar holds seeds, the road shop data and its item
            // list exist, and listed items are below Capacity. For example, Capacity 6 with 6
            // items skips straight to the friend section.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.TotalCount > 0 &&
                roadShopData != null &&
                roadShopData.RoadShopItemList != null &&
                roadShopData.RoadShopItemList.Count < roadShopData.Capacity)
            {
                yield return NTAgentHelper.TalkAndWait(agent, "g01_level", true, true);

                RoadShop roadShop = GameManager.Scene.Ground.GetComponent<Ground>().roadShop;
                GameManager.Scene.CameraController.SetZoomRate(1.8f);
                yield return new WaitForSeconds(1.5f);
                // An arrow points at the road shop object until the RoadShop Widget is open.
                yield return NTAgentHelper.ShowArrowBackAndWait(roadShop.gameObject,
                    () => (ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShop Widget")));

                // Holds touch on a dummy target for half a second before clearing it.
                CutsceneUITrigger.SetDummyExclusiveTouchTarget();
                yield return new WaitForSeconds(0.5f);
                CutsceneUITrigger.ClearExclusiveTouchTarget();

                //카일에게 좌판식 설명
                yield return NTAgentHelper.TalkAndWait(agent, "g01_slot", false, true);
                RoadShopWidget roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
                // Locks touch to the first slot in the ADDITEM state. If there is none, no target
                // is set, but the wait below still blocks until the sell widget opens.
                foreach (Transform trm in roadShopWidget.uiGrid.transform)
                {
                    RoadShopSlot roadShopSlot = trm.GetComponent<RoadShopSlot>();
                    if (roadShopSlot != null)
                    {
                        if (roadShopSlot.slotState == RoadShopSlot.SlotState.ADDITEM)
                        {
                            CutsceneUITrigger.SetExclusiveTouchTarget(trm.gameObject);
                            break;
                        }
                    }
                }
                yield return NTAgentHelper.WaitUntil(() =>
                    (ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShopSell Widget")));
                yield return new WaitForSeconds(0.5f);
                yield return NTAgentHelper.TalkAndWait(agent, "g01_select", false, true);
                //카일에게 농산물 등록 설명
                RoadShopSellWidget sellWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopSellWidget>("RoadShopSell Widget");
                // Locks touch to the first child that carries a SellbyNpcSlot, then waits until
                // the sell widget's right-hand view becomes active.
                foreach(Transform grid in sellWidget.uiGrid.transform)
                {
                    SellbyNpcSlot slot = grid.GetComponent<SellbyNpcSlot>();
                    if(slot != null)
                    {
                        CutsceneUITrigger.SetExclusiveTouchTarget(grid.gameObject);
                        break;
                    }
                }
                yield return NTAgentHelper.WaitUntil(
                    () => (sellWidget.rightChildView.gameObject.activeSelf));

                yield return NTAgentHelper.TalkAndWait(agent, "g01_sell", false, true);

                // Clears the trigger so the player can finish the sale. Once the UI returns to its
                // basic state, a dummy target limits touches again for the community part.
                CutsceneUITrigger.ClearTrigger();
                yield return NTAgentHelper.WaitUntilBasicUIState();

                CutsceneUITrigger.SetDummyExclusiveTouchTarget();
            }
            
            //기본 커뮤니티 설명
            yield return new WaitForSeconds(1f);
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return new WaitForSeconds(1.5f);
            yield return NTAgentHelper.TalkAndWait(agent, "g01_visit_friend", true, true);
            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            ShowSocialButton();

            // First restricts touch to the HUD menu bar until the sub menu opens, then to the
            // friend entry's "BG" child until the Friend Widget is shown.
            CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetMenuBarTarget().gameObject,
            true, 180f);
            yield return NTAgentHelper.WaitUntil(
                () => (hud.GetSubMenu().IsActive()));
            CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetSubMenu().GetFriendTarget().Find("BG").gameObject);
            yield return NTAgentHelper.WaitUntil(
                () => (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Friend Widget")));

            FriendWidget friendWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FriendWidget>("Friend Widget");
            // Saved before the player picks a friend, so a restart in the own town takes the early
            // Closed exit above. The reply is not awaited.
            NetworkHelper.SendTutorialSave(0, TutorialState.WaitForClose);

            // Targets the "NPC/Button" of the first slot under "Child/FriendView/Slots". If either
            // FindChild finds nothing, the chained call fails with a null reference.
            CutsceneUITrigger.SetExclusiveTouchTarget(friendWidget.transform.FindChild("Child/FriendView/Slots").GetChild(0).FindChild("NPC/Button").gameObject);
            // Waits for the warp transition to begin, blocks touches, then waits until the UI is
            // in Tutorial or Normal state outside the own town.
            yield return NTAgentHelper.WaitUntil(() => (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition));

            CutsceneUITrigger.SetDummyExclusiveTouchTarget();

            //포럼타운으로 이동
            yield return NTAgentHelper.WaitUntil(
                () => ((ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial ||
                ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal) &&
                !ManagerBase<DataManager>.Instance.IsInMyTown())
                );
        }

        // Also runs when Play starts outside the own town. agent is the same Kyle AgentData
        // fetched above.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            //(튜토리얼 시작)
            HideWidgets();
            // Hides widgets and returns the UI to its basic state before the movie runs.
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            yield return NTAgentHelper.PlayAndWait(StartMovie("Kyle_01_townview"));
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return NTAgentHelper.TalkAndWait(agent, "g01_buy_roadshop", true, true);
            yield return new WaitForSeconds(1f);

            RoadShop roadShop = GameManager.Scene.Ground.GetComponent<Ground>().roadShop;
            yield return NTAgentHelper.ShowArrowBackAndWait(roadShop.gameObject,
                () => (ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShop Widget")));
            yield return new WaitForSeconds(0.5f);

            yield return NTAgentHelper.TalkAndWait(agent, "g01_npc_shop_buy", false, true);
            
            // Released so the player can use the shop freely. The dialog resumes only after the UI
            // is back in its basic state.
            CutsceneUITrigger.ClearTrigger();
            yield return NTAgentHelper.WaitUntilBasicUIState();

            CutsceneUITrigger.SetDummyExclusiveTouchTarget();
            yield return new WaitForSeconds(1f);
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return new WaitForSeconds(1f);

            yield return NTAgentHelper.TalkAndWait(agent, "g01_npc_town", true, true);

            // Not awaited. The callback shows a touch arrow that follows the HUD's back-to-my-town
            // target, with its timer set to 5.
            NetworkHelper.SendTutorialSave(0, TutorialState.Closed,
                () =>
                {
                    MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                    WidgetBase arrow = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Surface Widget");
                    arrow.GetComponent<TFollowTransform>().target = hud.GetBackMyTownTarget();
                    arrow.GetComponent<ArrowWidget>().timer = 5f;

                });
        }
    }

    /// <summary>
    /// Requires a configured town, an avatar level at or above the RoadShop permit level, and fully
    /// loaded asset bundles. &amp;&amp; short-circuits, so each later check runs only if the
    /// earlier ones passed.
    /// </summary>
    public override bool IsCanPlay()
    {
        return GameManager.IsTownConfigured()
            && ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RoadShop)
            && ResourceHelper.GetAssetBundleLoader().IsFullAssetsLoaded();
    }
}

public class T_SeedCrop : TutorialBase, ICutscene
{
    /// <summary>
    /// Unlike the other Prepare methods, also places Wiz and Pierre at fixed points and turns the
    /// player toward Wiz, even when no warp was needed.
    /// </summary>
    public IEnumerator Prepare()
    {
        if (ManagerBase<DataManager>.Instance.IsOutdoor() == false)
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(
                () => (ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition)
            );
        }
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-31.5f, 12.5f));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f));
        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));
        yield break;
    }

    /// <summary>
    /// A farm counts as a target only while it has no crop, so a farm drops out of the list as soon
    /// as it is planted.
    /// </summary>
    bool IsValidTarget(FarmController farmCtrl)
    {
        FarmData data = farmCtrl.GetData();
        return (data.HasCrop() == false);
    }

    /// <summary>
    /// If empty farms are found near the player, Wiz talks and a loop begins. Each pass re-queries
    /// the empty farms, takes the first and guides the player until it is planted. The loop ends
    /// when the query returns null or empty. The closing dialog, moves and save run whether or not
    /// any farm was found.
    /// </summary>
    public IEnumerator Play()
    {
        AgentData wizData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        
        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);

        List<FarmController> farmCtrls = ManagerBase<FarmManager>.Instance.FindControllers(playerCharacter.transform.position, 
            obj => IsValidTarget(obj));

        if (farmCtrls.Count > 0)
        {
            yield return NTAgentHelper.TalkAndWait(wizData, "t02_seed", true, true);

            GameManager.Scene.CameraController.SetLookAtGround(farmCtrls[0].GetObject().transform.position);
            yield return new WaitForSeconds(1f);

            // Each pass waits 1 s and then re-queries, so a farm planted during the previous pass
            // is no longer picked.
            while (true)
            {
                yield return new WaitForSeconds(1f);

                farmCtrls = ManagerBase<FarmManager>.Instance.FindControllers(playerCharacter.transform.position,
                    obj => IsValidTarget(obj));
                if (farmCtrls == null || farmCtrls.Count == 0)
                {
                    break;
                }
                FarmController farmCtrl = farmCtrls[0];

                // Tracks whether touch is locked to the current farm. DoUntil calls the body
                // repeatedly until this farm has a crop. While the seed widget is open, the first
                // call after a lock releases it and starts the drag demo once. Dragging an item
                // stops the demo. Otherwise the demo stops and the farm is selected and locked
                // again.
                bool showTarget = false;
                yield return NTAgentHelper.DoUntil
                (
                    () =>
                    {
                        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Seed Widget"))
                        {
                            if (showTarget == true)
                            {
                                ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
                                showTarget = false;
                                // The demo receives every empty farm found in this pass, not just
                                // the current one.
                                StartAnim(PlayAnimation(farmCtrls));
                            }
                        }
                        else if (ManagerBase<UIManager>.Instance.IsItemDragging() == true)
                        {
                            StopAnim();
                        }
                        else
                        {
                            StopAnim();
                            if (showTarget == false && IsValidTarget(farmCtrl) && ManagerBase<UIManager>.Instance.IsItemDragging() == false)
                            {
                                var hit = farmCtrl.GetGameObject();
                                ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(hit);
                                ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(hit);
                                showTarget = true;
                            }
                        }
                    },
                    () => (IsValidTarget(farmCtrl) == false)
                );
                // Stops any running demo once the farm is planted, then waits for the basic UI
                // state before lifting the touch lock.
                StopAnim();

                yield return NTAgentHelper.WaitUntilBasicUIState();
                ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();

                GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
            }
        }

        // Afterward, Wiz walks to (-28, 17) and is awaited before the player is sent to (-29.5,
        // 16).
        yield return NTAgentHelper.TalkAndWait(wizData, "t02_move_ranch", true, true);

        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
        NTAgentHelper.MoveTo(wizData, true, false, new TargetPos(-28f, 17f), 0f);
        yield return NTAgentHelper.WaitUntilArrive(wizData);
        PlayerHelper.MoveTo(true, new TargetPos(-29.5f, 16f));
        yield return PlayerHelper.WaitUntilArrive();

        bool isLock = true;
        NetworkHelper.SendTutorialSave
        (
            0,
            TutorialState.Closed,
            () => { isLock = false; }
        );
        yield return NTAgentHelper.WaitUntil(() => (!isLock));
    }

    /// <summary>
    /// Waits for the seed widget and locks touch to its wheat button. Each pass shows the finger on
    /// the button, presses, drags with the button as icon, then visits each farm in turn. At each
    /// farm it waits for the finger to clear oldTarget and spawns an effect widget at the finger's
    /// position.
    /// </summary>
    public IEnumerator PlayAnimation(List<FarmController> farmCtrls)
    {
        //밀 심기 애니
        yield return NTAgentHelper.WaitUntil(
            () => (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Seed Widget")));

        CropSeedWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<CropSeedWidget>("Crop Seed Widget");
        Transform item = widget.GetButton(ItemRefID_Wheat);
        CutsceneUITrigger.SetExclusiveTouchTarget(item.gameObject, false);
        
        // This method never resets animIdx, so the 100-pass limit counts across every call.
        while (animIdx < 100)
        {
            try
            {
                CropSeedWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<CropSeedWidget>("Crop Seed Widget");
                // Ends the demo when the widget is gone. The finally block still hides the finger
                // and effect widgets on this break.
                if (targetWidget == null) break;

                item = targetWidget.GetButton(ItemRefID_Wheat);

                FingerWidget finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                finger.target = item;

                yield return new WaitForSeconds(0.4f);
                finger.press();
                yield return new WaitForSeconds(0.4f);
                finger.drag();

                item = targetWidget.GetButton(ItemRefID_Wheat);
                finger.SetDragIcon(item.gameObject);

                foreach (var ctrl in farmCtrls)
                {
                    finger.target = ctrl.GetObject().transform;
                    finger.oldTarget = finger.target;
                    // Moving to the next farm depends on FingerWidget clearing oldTarget. Until it
                    // does, this pass stays at the current farm.
                    yield return NTAgentHelper.WaitUntil(() => (finger.oldTarget == null));
                    var effect = ManagerBase<WidgetManager>.Instance.SpawnWidget("Effect Widget");
                    effect.transform.position = finger.transform.position;
                }
            }
            finally
            {
                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
                ManagerBase<WidgetManager>.Instance.HideWidget("Effect Widget");
            }
            yield return new WaitForSeconds(0.5f);
            ++animIdx;
        }
    }
}

public class T_SiteOpen : TutorialBase, ICutscene
{
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }

    public IEnumerator Prepare()
    {
        if (ManagerBase<DataManager>.Instance.IsOutdoor() == false)
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(
                () => (ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition)
            );
        }
        yield break;
    }

    /// <summary>
    /// Waits for the player to become idle, then Wiz walks over. If the site controller exists, Wiz
    /// guides the player from the site to its Expand button and waits for the widget to close. In
    /// either case Wiz returns to its waypoint and the Closed save is awaited.
    /// </summary>
    public IEnumerator Play()
    {
        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        AgentData wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);

        yield return NTAgentHelper.WaitUntil(
            () => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
        );

        GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
        yield return new WaitForSeconds(1f);
        GameManager.Scene.CameraController.SetZoomRate(1.4f);
        NTAgentHelper.MoveTo(wiz, true, true, new TargetPlayer(), 1.5f);
        yield return new WaitForSeconds(1f);
        yield return NTAgentHelper.WaitUntil(() => (wiz.character.IsArrived()));

        // If no controller is found, the whole site guidance is skipped and the tutorial still
        // closes.
        SiteController siteOpened = ManagerBase<SiteManager>.Instance
            .FindController(new InstanceID(IdentifierType.Site, 1013));

        if (siteOpened != null)
        {
            yield return NTAgentHelper.TalkAndWait(wiz, "g07_site", true, true);
            yield return new WaitForSeconds(1f);
            yield return NTAgentHelper.ShowArrowBackAndWait(siteOpened.GetGameObject(),
                () => (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Site Widget")));

            SiteWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<SiteWidget>("Site Widget");

            // Only the "Child/Expand" element accepts touches. The flow continues once the Site
            // Widget closes, followed by a 4 s pause before the camera returns to the player.
            CutsceneUITrigger.SetExclusiveTouchTarget(widget.transform.FindChild("Child/Expand").gameObject);

            yield return NTAgentHelper.WaitUntil(
                () => (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Site Widget") == false));

            yield return new WaitForSeconds(4f);
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return new WaitForSeconds(1f);

            yield return NTAgentHelper.TalkAndWait(wiz, "g07_batch_mode", true, true);
        }

        // Runs on both paths, so Wiz heads back to the waypoint keyed by its own id while the save
        // is pending.
        NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);
        bool isLock = true;
        NetworkHelper.SendTutorialSave
        (
            0,
            TutorialState.Closed,
            () => { isLock = false; }
        );
        yield return NTAgentHelper.WaitUntil(() => (!isLock));
    }
}
