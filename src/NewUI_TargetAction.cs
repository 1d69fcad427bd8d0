/*
 * Decides, for each kind of tapped scene object, whether a context action button applies, and runs
 * that action when chosen. Each class follows the same cycle. New makes a separate instance.
 * UpdateTarget clears the state, sets it from the target's IdentifierType and town or level
 * checks, and stores a UIContextActionButton only when the action is offered. Run then reads that
 * stored context, so it depends on an earlier UpdateTarget that did not return Unavailable. Most
 * Run methods check the town, then compare the avatar level with a permit level from
 * BlueprintStorage. Below that level they show a level-lock widget and a refusal animation;
 * otherwise they clear the selection, play the select effect and open a GUI view.
 */
using UnityEngine;

/// <summary>
/// Action for the order board, which is also offered for the hot-air balloon target. Run either
/// collects a finished delivery reward or opens the board order view.
/// </summary>
public class OrderBoardActionSelect : TargetActionBase
{
    public OrderBoardActionSelect() : base(ActionButtonID.OrderBoardSelect)
    {

    }

    /// <summary>
    /// Each call builds a new instance, so the state and context that UpdateTarget writes on one
    /// copy are kept apart from any other copy.
    /// </summary>
    public override ITargetAction New()
    {
        return new OrderBoardActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        // Resetting first means an instance never keeps the state left by an earlier target. Any
        // IdentifierType not matched below leaves the action Unavailable.
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        // Both identifier types lead to the same order board action, so tapping the balloon
        // behaves exactly like tapping the board.
        if (idtType == IdentifierType.OrderBoard ||
            idtType == IdentifierType.HotAirBallon)
        {
            this.SetActionRunAsDefault();
        }

        // The context is created only when the action is offered. Run reads context.target, so
        // calling Run after an Unavailable result would find no context from this target.
        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        // Outside the player's own town, the action gives only selection feedback: it deselects
        // and plays the one-shot effect. No lock check runs and no view opens.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // The permit is a minimum avatar level from blueprint data. With a permit of 10, a
            // level-9 avatar takes the lock branch and a level-10 avatar goes on, because the test
            // is strictly less-than.
            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.BoardOrder);

            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            // Lock branch: the select effect plays with false, and the lock widget is anchored to
            // the scene's order board transform rather than to the tapped target, so it also
            // appears over the board when the balloon was tapped.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.transform) as LevelLockWidget)
                    .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_OrderBoard"));
                // The refusal animation is started from the TurnTo callback, so it plays only
                // after the character has finished turning toward the target.
                player.TurnTo(context.target.transform.position, () =>
                {
                    player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
                });
            }
            else
            {
                //- beginner guide 이벤트 -//
                BeginnerGuide beginnerGuide = BeginnerGuide.GetBeginnerGuide();
                // The beginner guide may be absent, so it is null-checked; when it exists it is
                // told about the board tap before any view changes.
                if (beginnerGuide != null)
                    beginnerGuide.OnClickBoardOrder();
                //-- 처리 끝 --//

                ManagerBase<UIManager>.Instance.DeselectObject();
                SceneHelper.SelectVFX.PlayOnce(context.target);

                // The avatar data is fetched again here to read its order state for the reward
                // check below.
                MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

                BoardOrderItemData deliveredOrder = myAvatar.GetDeliveredOrder();
                // A reward is collected only when three things hold: a delivered order exists, it
                // is not already locked, and no other order is being delivered. Any other
                // combination opens the board order view instead.
                if (deliveredOrder != null &&
                    !deliveredOrder.Locked &&
                    null == myAvatar.DeliveringOrder)
                {
                    Transform balloonCoinTrans = GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.balloonCoin;
                    Vector3 position = balloonCoinTrans.transform.position;

                    // The order is locked before the request is sent. A second tap while the
                    // request is still pending then fails the !Locked test and opens the view
                    // instead of sending a second collect. The balloon coin's world position is
                    // passed along with the order.
                    deliveredOrder.Locked = true;
                    NetworkHelper.SendBoardOrderRewardCollect(deliveredOrder, position);
                }
                else
                {
                    ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Board Order Widget", GUIViewOption.Default, null));
                }
            }
        }
        else
        {
            // In another player's town the board is only highlighted; neither the reward nor the
            // view is reachable.
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
        }
    }
}

/// <summary>
/// Road shop action. Unlike most actions here, Run has no own-town check, so the level gate and the
/// shop view apply in any town.
/// </summary>
public class RoadShopActionSelect : TargetActionBase
{
    public RoadShopActionSelect() : base(ActionButtonID.RoadShopSelect)
    {

    }

    public override ITargetAction New()
    {
        return new RoadShopActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.RoadShop)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        // The permit check uses the RoadShop permit type. When the avatar is below it, the lock
        // widget is anchored to the scene's road shop transform.
        int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RoadShop);

        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
        {
            SceneHelper.SelectVFX.Play(context.target, false);
            (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", GameManager.Scene.Ground.GetComponent<Ground>().roadShop.transform) as LevelLockWidget)
                .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_RoadShop"));
            player.TurnTo(context.target.transform.position, () =>
            {
                player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
            });
        }
        else
        {
            // Level is high enough: the selection is cleared and the effect plays once before the
            // UI state changes to the shop view.
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);

            ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("RoadShop Widget", GUIViewOption.Default, null));
        }
    }
}

/// <summary>
/// Roulette action. It follows the same town check, then level gate, then view pattern, and anchors
/// the lock widget to the tapped target itself.
/// </summary>
public class RouletteActionSelect : TargetActionBase
{
    public RouletteActionSelect() : base(ActionButtonID.RouletteSelect)
    {

    }

    public override ITargetAction New()
    {
        return new RouletteActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Roulette)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        // When not in the player's own town, the roulette only shows selection feedback.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Roulette);

            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            // The lock branch runs only when the level is strictly below the permit; an avatar
            // exactly at the permit level opens the view.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget)
                    .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_Roulette"));
                player.TurnTo(context.target.transform.position, () =>
                {
                    player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
                });
            }
            else
            {
                ManagerBase<UIManager>.Instance.DeselectObject();
                SceneHelper.SelectVFX.PlayOnce(context.target);

                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Roulette Widget", GUIViewOption.Default, null));
            }
        }
        else
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
        }
    }
}

/// <summary>
/// Gacha action. It has the same structure as roulette but uses the Gacha permit type and opens the
/// gacha view.
/// </summary>
public class GachaActionSelect : TargetActionBase
{
    public GachaActionSelect() : base(ActionButtonID.GachaSelect)
    {

    }

    public override ITargetAction New()
    {
        return new GachaActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Gacha)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Gacha);

            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            // The lock widget is anchored to context.target, which is the tapped gacha object.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget)
                    .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_Gacha"));
                player.TurnTo(context.target.transform.position, () =>
                {
                    player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
                });
            }
            else
            {
                ManagerBase<UIManager>.Instance.DeselectObject();
                SceneHelper.SelectVFX.PlayOnce(context.target);

                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Gacha Widget", GUIViewOption.Default, null));
            }
        }
        else
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
        }
    }
}

/// <summary>
/// Bingo action. It fires for the bingo board identifier and is gated by the Bingo permit type.
/// </summary>
public class BingoActionSelect : TargetActionBase
{
    public BingoActionSelect() : base(ActionButtonID.BingoSelect)
    {

    }

    public override ITargetAction New()
    {
        return new BingoActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.BingoBoard)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        // Visiting another town skips both the level check and the view.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Bingo);

            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget)
                    .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_Bingo"));
                player.TurnTo(context.target.transform.position, () =>
                {
                    player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
                });
            }
            else
            {
                ManagerBase<UIManager>.Instance.DeselectObject();
                SceneHelper.SelectVFX.PlayOnce(context.target);

                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Bingo Widget", GUIViewOption.Default, null));
            }
        }
        else
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
        }
    }
}

/// <summary>
/// Fish guidebook action. Its level gate uses the Fishing permit type, not a guidebook-specific
/// one, so it unlocks at the same level as fishing.
/// </summary>
public class FishGuidebookActionSelect : TargetActionBase
{
    public FishGuidebookActionSelect() : base(ActionButtonID.FishGuidebookSelect)
    {

    }

    public override ITargetAction New()
    {
        return new FishGuidebookActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.FishGuidebook)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Fishing);
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
            {
                SceneHelper.SelectVFX.Play(context.target, false);
                (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget)
                    .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_FishGuidebook"));
                player.TurnTo(context.target.transform.position, () =>
                {
                    player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
                });
            }
            else
            {
                ManagerBase<UIManager>.Instance.DeselectObject();
                SceneHelper.SelectVFX.PlayOnce(context.target);
                
                // The guidebook view opens with GUIViewOption.NoHUD, while the other views in
                // these classes use Default.
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Fish Guidebook Widget", GUIViewOption.NoHUD, null));
            }
        }
        else
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
        }
    }
}

/// <summary>
/// Achievement entry on the talk tree. It is offered only in the player's own town and is marked
/// Active, not run-as-default.
/// </summary>
public class TalktreeAchievementSelect : TargetActionBase
{
    public TalktreeAchievementSelect() : base(ActionButtonID.Achievement)
    {

    }

    public override ITargetAction New()
    {
        return new TalktreeAchievementSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        // Both conditions must hold; while visiting another town this button stays Unavailable and
        // gets no context.
        if (idtType == IdentifierType.Talktree &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            this.SetActionActive();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }
       
        return this.state;
    }

    public override void Run()
    {
        // Run does no checks of its own and relies entirely on UpdateTarget having offered the
        // button.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Achieve Widget", GUIViewOption.Default, null));
    }
}

/// <summary>
/// Clothing collection entry on the talk tree.
/// </summary>
public class TalktreeClothCategorySelect : TargetActionBase
{
    public TalktreeClothCategorySelect() : base(ActionButtonID.ClothCategory)
    {

    }

    public override ITargetAction New()
    {
        return new TalktreeClothCategorySelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Talktree &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.ClothCollection);
            
            // The level gate lives in UpdateTarget, so a low-level avatar simply gets no button,
            // with no lock widget. With a permit of 5, level 4 is Unavailable and level 5 is
            // Active.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= permit)
            {
                this.SetActionActive();
            }
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.ChangeToGUIView<EquipmentCategoryWidget>("Equipment Category Widget", GUIViewOption.Default, null);
    }
}

/// <summary>
/// Furniture collection entry on the talk tree, gated by the FurnitureCollection permit level.
/// </summary>
public class TalktreeFurnitureCategorySelect : TargetActionBase
{
    public TalktreeFurnitureCategorySelect() : base(ActionButtonID.FurnitureCategory)
    {

    }

    public override ITargetAction New()
    {
        return new TalktreeFurnitureCategorySelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Talktree)
        {
            // The town and level checks are nested inside the Talktree test. A non-Talktree target
            // skips the whole block and returns Unavailable without touching the context.
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.FurnitureCollection);

                if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= permit)
                {
                    this.SetActionActive();
                }
            }

            // The context assignment sits inside the Talktree block, but it runs only when the
            // state was set to Active above, which gives the same result as the sibling classes.
            if (this.state != ActionState.Unavailable)
            {
                this.context = new UIContextActionButton(inputTarget);
            }
        }

        return this.state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.ChangeToGUIView<FurnitureCategoryWidget>("Furniture Category Widget", GUIViewOption.Default, null);
    }
}

/// <summary>
/// Entry for the combined collection view, gated by the ContentsCollection permit level.
/// </summary>
public class TalktreeAllCategorySelect : TargetActionBase
{
    public TalktreeAllCategorySelect() : base(ActionButtonID.AllCategory)
    {
        
    }

    public override ITargetAction New()
    {
        return new TalktreeAllCategorySelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Talktree &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.ContentsCollection);
            
            // A level at or above the permit makes the button Active; anything lower hides it.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= permit)
            {
                this.SetActionActive();
            }
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.ChangeToGUIView<AllCategoryWidget>("All Category Widget", GUIViewOption.Default, null);
    }
}

/// <summary>
/// Talk entry on the talk tree. It is Active for any talk tree target, in any town and at any
/// level.
/// </summary>
public class TalktreeTalkSelect : TargetActionBase
{
    public TalktreeTalkSelect() : base(ActionButtonID.Talk)
    {

    }

    public override ITargetAction New()
    {
        return new TalktreeTalkSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Talktree)
        {
            this.SetActionActive();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        // The walk starts only when the UI is in its basic state, so a tap while another UI state
        // is showing does nothing.
        if (ManagerBase<UIManager>.Instance.IsBasicState())
        {
            // The player walks to the target's position with 1.5f as the distance argument. The
            // PLAYER_APPROACH_TARGET world event carries the target object and is raised from the
            // MoveTo callback, so it fires only after the move ends.
            ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(context.target.transform.position, 1.5f, () =>
            {
                ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_APPROACH_TARGET, new object[] { context.target });
            });
        }
    }
}

/// <summary>
/// Default action for tapping the talk tree: it walks the player over and raises the approach
/// event.
/// </summary>
public class TalktreeActionSelect : TargetActionBase
{
    public TalktreeActionSelect() : base(ActionButtonID.TalktreeSelect)
    {

    }

    public override ITargetAction New()
    {
        return new TalktreeActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Talktree)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);

            //-- beginner guide 이벤트
            BeginnerGuide beginnerGuide = BeginnerGuide.GetBeginnerGuide();
            // The beginner guide hook fires during UpdateTarget, whenever this action is offered
            // for a talk tree, not only when Run executes.
            if(beginnerGuide != null)
                beginnerGuide.OnClickTalkTree();
            //-- 처리 끝 --//
        }

        return this.state;
    }

    public override void Run()
    {
        if (ManagerBase<UIManager>.Instance.IsBasicState())
        {
            // 플레이중일 경우 취소 처리
            VFXSelect vflSelect = context.target.GetComponentInChildren<VFXSelect>();
            // A VFXSelect component already playing under the target ends Run early. This stops
            // repeated taps from restarting the walk while the earlier selection effect is still
            // running.
            if (vflSelect != null && vflSelect.IsPlaying())
            {
                return;
            }
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
            // The same move-then-event sequence as the talk entry, but here the selection is
            // cleared and the effect played before walking.
            ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(context.target.transform.position, 1.5f, () =>
            {
                ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_APPROACH_TARGET, new object[] { context.target });
            });
        }
    }
}

/// <summary>
/// Broken bridge action. It is offered only in the player's own town and gated by the Bridge permit
/// level.
/// </summary>
public class BrokenBridgeActionSelect : TargetActionBase
{
    public BrokenBridgeActionSelect() : base(ActionButtonID.BrokenBridgeSelect)
    {

    }

    public override ITargetAction New()
    {
        return new BrokenBridgeActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idType = inputTarget.idType;
        // When visiting another town the bridge is not selectable at all.
        if (idType == IdentifierType.BrokenBridge && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        int permit = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Bridge);

        // The player character is fetched only inside the lock branch, because only the refusal
        // animation needs it.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < permit)
        {
            SceneHelper.SelectVFX.Play(context.target, false);
            (ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget)
                .SetUseLevelLimit(permit, StringUtil.GetUIString("FieldProp_Bridge"));

            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            player.TurnTo(context.target.transform.position, () =>
            {
                player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
            });
        }
        else
        {
            // At or above the permit level there is only selection feedback; this Run opens no
            // view.
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
        }
    }
}

/// <summary>
/// Town sign action. It opens the town name view and is offered only in the player's own town.
/// </summary>
public class TownNameActionSelect : TargetActionBase
{
    public TownNameActionSelect() : base(ActionButtonID.TownNameSelect)
    {

    }

    public override ITargetAction New()
    {
        return new TownNameActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.TownSign && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("TownName Widget", GUIViewOption.Default, null));
    }
}

/// <summary>
/// Warp action. It makes the player walk onto the warp target.
/// </summary>
public class WarpActionSelect : TargetActionBase
{
    public WarpActionSelect() : base(ActionButtonID.WarpSelect)
    {
        
    }

    public override ITargetAction New()
    {
        return new WarpActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idtType = inputTarget.idType;
        if (idtType == IdentifierType.Warp)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        // The move is skipped while the character's current state counts as prop-attached, so
        // tapping a warp then has no effect.
        if (false == CharacterHelper.IsPropAttachedState(player.GetCurrentCharacterState()))
        {
            // The distance argument is 0.0f, unlike the 1.5f used for talk tree approaches, and no
            // completion callback is given.
            player.MoveTo(context.target.transform.position, 0.0f);
        }
    }
}

/// <summary>
/// Event shop action. It runs by default on a tent, and is also offered as an Active button on
/// own-town NPCs whose action list includes the ticket shop entry.
/// </summary>
public class EventShopActionSelect : TargetActionBase
{
    public EventShopActionSelect() : base(ActionButtonID.TicketShop)
    {

    }

    public override ITargetAction New()
    {
        return new EventShopActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idType = inputTarget.idType;
        // A Tent target is matched before the town check, so the tent branch does not look at
        // which town the player is in.
        if (idType == IdentifierType.Tent)
        {
            this.SetActionRunAsDefault();
        }
        else if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            if (idType == IdentifierType.Npc)
            {
                // The NPC component and its data are read from the target object, and the action
                // list comes from the NPC's reference data.
                NpcData npcData = inputTarget.target.GetComponent<NPC>().GetNpcData();
                // A null action list means the NPC offers no actions, so the state stays
                // Unavailable.
                if (npcData.npcRef.ActionStrings != null)
                {
                    if (npcData.npcRef.ActionStrings.FindIndex(obj => obj == QuavaRix.Blueprint.Action.TicketShop) != -1)
                    {
                        // The state is assigned directly to Active here, instead of through the
                        // helper methods used elsewhere.
                        this.state = ActionState.Active;
                    }
                }
            }

            if (this.state != ActionState.Unavailable)
            {
                this.context = new UIContextActionButton(inputTarget);
            }
        }

        return this.state;
    }

    public override void Run()
    {
        // The shop's closing time is a blueprint constant. It is read before the town check, even
        // though only the own-town branch uses it.
        System.DateTime closeTime = BlueprintStorage.Instance.GetConstantDateTime(QuavaRix.Blueprint.ConstantType.SeasonShopCloseDateTime);

        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // The shop opens only while server time is strictly before the closing time; once that
            // moment is reached, the player gets the not-event-time alert.
            if (ManagerBase<NetworkManager>.Instance.Now < closeTime)
            {
                // The view callback sets the widget's shop type to Season, so the shared event
                // shop widget shows the seasonal ticket stock.
                ManagerBase<UIManager>.Instance.ChangeToGUIView("Event Shop Widget", GUIViewOption.Default, (WidgetBase widget) =>
                {
                    (widget as EventShopWidget).ShopType = QuavaRix.Blueprint.TicketShopType.Season;
                });
            }
            else
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_NotEventTime");
            }
        }
        else
        {
            // Outside the player's own town, the selection is just cleared, with no alert and no
            // view.
            ManagerBase<UIManager>.Instance.DeselectObject();
        }
    }
}

/// <summary>
/// Specialty maker action. Run either collects finished output or opens the specialty view for this
/// maker instance.
/// </summary>
public class SpecialtyMakerSelect : TargetActionBase
{
    public SpecialtyMakerSelect() : base(ActionButtonID.SpecialtyMakerSelect)
    {

    }

    public override ITargetAction New()
    {
        return new SpecialtyMakerSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idType = inputTarget.idType;
        if(idType == IdentifierType.SpecialtyMaker)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    /// <summary>
    /// Helper that first hides any open outdoor-prop tooltip and then shows it again for the given
    /// reference id, anchored at the tapped object's transform.
    /// </summary>
    void ShowItemToolTip(int refId, IdentifierType idType)
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Outdoor Prop");
        (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Outdoor Prop") as TooltipOutdoorProp)
            .UpdateView(refId, context.inputTarget.target.transform, idType);
    }

    public override void Run()
    {
        // The maker is looked up by the identity's instance id, cast to int.
        SpecialtyMakerData specialtyData = ManagerBase<DataManager>.Instance.GetSpecialtyMaker((int)context.identity.instanceID.id);
        // A missing maker record stops Run before any feedback, so the selection is not cleared
        // either.
        if (specialtyData == null)
            return;

        // A locked maker also returns early. The lock is set while a collect request is in flight
        // (see below), so taps during that time are ignored.
        if (specialtyData.IsLocked())
            return;

        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // Output counts as ready once FinishAt is at or before server time. Equal times
            // collect; FinishAt one second later opens the view instead.
            if (specialtyData.FinishAt <= ManagerBase<NetworkManager>.Instance.Now)
            {
                // The lock is taken before the request and released only in its callback, so a
                // second tap before the reply returns at the IsLocked check.
                specialtyData.Lock(true);
                NetworkHelper.SendSpecialtyMakerCollect((int)specialtyData.SpecialtyMakerID, specialtyData.SpecialtyMakerRef.ID, context.target.transform.position, () =>
                {
                    specialtyData.Lock(false);
                });
            }
            else
            {
                // Output is not ready yet: the view opens and is told which maker instance to show
                // through specialtyMakerNo.
                ManagerBase<UIManager>.Instance.ChangeToGUIView<SpecialtyWidget>("Specialty Widget", GUIViewOption.Default, (SpecialtyWidget a) => {
                    a.specialtyMakerNo = (int)context.identity.instanceID.id;
                });
            }
        }
        else if (ManagerBase<DataManager>.Instance.GetTown().ID != -1)
        {
            // When visiting a town whose ID is not -1, the specialty view opens for the maker, but
            // the collect path is never offered there.
            ManagerBase<UIManager>.Instance.ChangeToGUIView<SpecialtyWidget>("Specialty Widget", GUIViewOption.Default, (SpecialtyWidget a) => {
                a.specialtyMakerNo = (int)context.identity.instanceID.id;
            });
        }
        // Unless an early return happened, every path ends by clearing the selection and playing
        // the one-shot effect.
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }
}

/// <summary>
/// Name plate action. The owner can edit it through a view; visitors see a tooltip.
/// </summary>
public class NamePlateActionSelect : TargetActionBase
{
    public NamePlateActionSelect() : base(ActionButtonID.NamePlateSelect)
    {

    }

    public override ITargetAction New()
    {
        return new NamePlateActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idType = inputTarget.idType;
        if (idType == IdentifierType.NamePlate)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    public override void Run()
    {
        // The selection is cleared first, before either branch.
        ManagerBase<UIManager>.Instance.DeselectObject();
        // The controller is found by the identity's instance id. Both branches and the final
        // effect call use it.
        NamePlateController ctrl = ManagerBase<NamePlateManager>.Instance.FindController(context.identity.instanceID.id);
        if(ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // The view callback gives the widget this plate's controller, so the widget edits the
            // tapped plate.
            ManagerBase<UIManager>.Instance.ChangeToGUIView<NamePlateWidget>("NamePlate Widget", GUIViewOption.Default, (NamePlateWidget a) => {
                a.ctrl = ctrl;
            });
        }
        else
        {
            // Visitor path: the outdoor-prop tooltip is hidden and shown again, using the plate's
            // artifact reference id and the FieldDeco identifier type.
            ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Outdoor Prop");
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Outdoor Prop") as TooltipOutdoorProp)
                .UpdateView(ctrl.GetData().ArtifactRef.ID, context.inputTarget.target.transform, IdentifierType.FieldDeco);
        }
        // The effect plays on the controller's game object rather than on context.target.
        SceneHelper.SelectVFX.PlayOnce(ctrl.GetGameObject());
    }
}

/// <summary>
/// Laboratory action. It opens the skill view when the building is normal, finishes construction
/// once its time has passed, or shows construction progress while it is still being built.
/// </summary>
public class LaboratoryActionSelect : TargetActionBase
{
    public LaboratoryActionSelect() : base(ActionButtonID.LaboratorySelect)
    {
        
    }

    public override ITargetAction New()
    {
        return new LaboratoryActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        this.SetActionUnavailable();

        IdentifierType idType = inputTarget.idType;
        if (idType == IdentifierType.Laboratory)
        {
            this.SetActionRunAsDefault();
        }

        if (this.state != ActionState.Unavailable)
        {
            this.context = new UIContextActionButton(inputTarget);
        }

        return this.state;
    }

    /// <summary>
    /// Shared feedback: clear the selection and play the one-shot select effect on the tapped
    /// target.
    /// </summary>
    void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // The building is looked up by instance id and cast with as, so a missing record or a
            // building of another type gives null.
            LaboratoryData LaboratoryData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as LaboratoryData;
            // A null result and the Normal state both open the skill view; only a laboratory in
            // another state goes through the construction paths.
            if (LaboratoryData == null ||
                LaboratoryData.BuildingState == QuavaRix.LaboratoryState.Normal)
            {
                PlayTouchVFX();
                ManagerBase<UIManager>.Instance.ChangeToGUIView<SkillWidget>("Skill Widget", GUIViewOption.Default, null);
            }
            else
            {
                // BuildAt before server time means construction has ended. Exact equality counts
                // as not ended and falls to the under-construction widget.
                if (LaboratoryData.BuildAt < ManagerBase<NetworkManager>.Instance.Now)
                {
                    if (!LaboratoryData.IsLocked())
                    {
                        PlayTouchVFX();

                        // The lock and the COMPLETECLICKED state are set before the completion
                        // request. A repeat tap during the request reaches the IsLocked branch and
                        // only deselects.
                        LaboratoryData.Lock(true);
                        LaboratoryData.BuildState = BuildingBuildState.COMPLETECLICKED;

                        NetworkHelper.SendLaboratoryComplete(LaboratoryData.BuildingId.id, () =>
                         {
                             LaboratoryData.Lock(false);
                         });
                    }
                    else
                    {
                        // Completion is already pending, so this tap only clears the selection and
                        // plays no effect.
                        ManagerBase<UIManager>.Instance.DeselectObject();
                    }
                }
                else
                {
                    // Still under construction: the effect plays with false and a construction
                    // sound plays on the target. The widget is then set up with this building's
                    // identity and BuildAt time.
                    SceneHelper.SelectVFX.Play(context.target, false);
                    ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);
                    ManagerBase<WidgetManager>.Instance.ShowWidget("UnderConstruction Widget", context.target.transform, (WidgetBaseEx widgetTmp) =>
                    {
                        ((UnderconstructionWidget)widgetTmp).SetBuildTimeData(context.identity, LaboratoryData.BuildAt);
                    });
                }
            }
        }
        else
        {
            // In another player's town, the laboratory only gives touch feedback.
            PlayTouchVFX();
        }
    }
}
