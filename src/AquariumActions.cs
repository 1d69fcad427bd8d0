/*
 * Defines the tap actions for aquarium buildings and for the tanks, feeders and tool inside them.
 * Each class follows the same contract. UpdateTarget resets state to Unavailable, checks the
 * target's identifier type and game data, then raises state to Active or RunAsDefault. Only then
 * does it store a UIContextActionButton in context. Run later reads that context to move the
 * player, open a widget, change UI state or send a network request, so it relies on an earlier
 * successful UpdateTarget on the same instance. New supplies a fresh instance for the controller
 * to swap in once an action has been claimed.
 */
using AquariumData = QuavaRix.AquariumData;
using UnityEngine;

/// <summary>
/// Offers entering an aquarium that has an interior, walking the player to the building before the
/// visit starts.
/// </summary>
public class AquariumActionEnter : TargetActionBase
{
    public AquariumActionEnter()
        : base(ActionButtonID.BuildingEnter)
    {
    }

    /// <summary>
    /// The controller puts this fresh instance in the claimed action's list slot, so the claimed
    /// instance keeps its own context.
    /// </summary>
    public override ITargetAction New()
    {
        return new AquariumActionEnter();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        // Resetting first means a target that fails any check below cannot inherit an Active state
        // left by an earlier call on this instance.
        SetActionUnavailable();

        // A town ID of -1 blocks entry. The blueprint row is then read by refID, so that refID
        // must exist in the Aquarium table.
        if (inputTarget.idType == IdentifierType.Aquarium
            && ManagerBase<DataManager>.Instance.GetTown().ID != -1)
        {
            QuavaRix.Blueprint.Aquarium aquariumRef = BlueprintStorage.Instance.Tables.Aquarium[inputTarget.identity.refID];
            if (!string.IsNullOrEmpty(aquariumRef.Interior))
            {
                // The as cast yields null when no controller is found or it is another type, and
                // the action then stays unavailable.
                AquariumController controller = ManagerBase<BuildingManager>.Instance.FindController(inputTarget.identity.instanceID) as AquariumController;
                AquariumData aquariumData = null;
                if (controller != null)
                {
                    aquariumData = controller.GetData();
                }

                // Entry needs data that is present, unlocked and in the Normal state, with a
                // blueprint grade above zero; a grade 0 aquarium is never enterable.
                if (aquariumData != null && !aquariumData.IsLocked() && aquariumData.BuildingState == QuavaRix.AquariumState.Normal && aquariumData.AquariumRef.Grade > 0)
                {
                    SetActionActive();
                }
            }
        }

        // Context is only stored for an offered action; Run depends on its target and identity.
        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    public override void Run()
    {
        PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        // The deselect, door, sound, state change and visit are not run here but packed into the
        // callback given to MoveToTransform along with the building's spawn point.
        playerCharacter.MoveToTransform(SceneHelper.GetBuildingSpawnPoint(context.target), true, () =>
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            // The door may be absent. The sound and visit still happen, and CharacterStateOpenDoor
            // then receives null.
            Door door = context.target.GetComponentInChildren<Door>();
            if (door != null)
            {
                door.OpenTheDoor(null);
            }

            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Door-Open", 0.8f, false, context.target);
            playerCharacter.ChangeState(new CharacterStateOpenDoor(door));

            // The visit is requested last, after the character has been switched to the open-door
            // state.
            SceneHelper.VisitBuilding(context.identity.instanceID);
        }, null);
    }
}

/// <summary>
/// Offers an upgrade when the blueprint table holds a next-grade row in the same group, and opens
/// the shared upgrade widget for it.
/// </summary>
public class AquariumActionUpgrade : TargetActionBase
{
    public AquariumActionUpgrade()
        : base(ActionButtonID.BuildingUpgrade)
    {
    }

    public override ITargetAction New()
    {
        return new AquariumActionUpgrade();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Aquarium && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // Missing data does not block the offer; only an Abandoned or locked aquarium returns
            // early, still Unavailable.
            AquariumData aquarium = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as AquariumData;
            if (aquarium != null)
            {
                if (aquarium.BuildingState == QuavaRix.AquariumState.Abandoned || aquarium.IsLocked())
                {
                    return state;
                }
            }

            var record = BlueprintStorage.Instance.Tables.Aquarium[inputTarget.identity.refID];
            // Scans every blueprint row for one with the same GroupID and a Grade exactly one
            // higher. For example, a grade 2 aquarium in group 5 becomes Active only if a group 5
            // grade 3 row exists. The loop does not stop at a match, but extra matches only set
            // Active again.
            foreach (var keyValue in BlueprintStorage.Instance.Tables.Aquarium.Records)
            {
                if (record.GroupID == keyValue.Value.GroupID && keyValue.Value.Grade == record.Grade + 1)
                {
                    SetActionActive();
                }
            }
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    public override void Run()
    {
        // A tap while the upgrade widget is already active does nothing.
        if ( ManagerBase<WidgetManager>.Instance.IsWidgetActive( "Building Upgrade Widget" ) )
            return;

        // The controller is captured by the callback given to ChangeToGUIView, which hands the
        // widget the id type, id and the current grade's blueprint ID.
        var aquariumCtrl = ManagerBase<BuildingManager>.Instance.FindController(context.identity.instanceID) as AquariumController;
        ManagerBase<UIManager>.Instance.ChangeToGUIView<BuildingUpgradeWidget>("Building Upgrade Widget", GUIViewOption.Default, a =>
        {
            var data = aquariumCtrl.GetData();
            a.SetTargetInfo(aquariumCtrl.ID.idType, aquariumCtrl.ID.id, data.AquariumRef.ID);
        });
    }
}

/// <summary>
/// Default action for any aquarium tap. It completes finished construction, shows the construction
/// countdown, or just plays the selection effect.
/// </summary>
public class AquariumActionSelect : TargetActionBase
{
    public AquariumActionSelect()
        : base(ActionButtonID.AquariumSelect)
    {
    }

    public override ITargetAction New()
    {
        return new AquariumActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        // Only the identifier type is checked, so every aquarium target offers this as a default
        // run.
        if (inputTarget.idType == IdentifierType.Aquarium)
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    /// <summary>
    /// Clears the selection and plays the selection effect once on the target.
    /// </summary>
    void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    public override void Run()
    {
        // 건설중 완료
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // Missing aquariums and those not Abandoned only get the effect; the construction
            // steps below apply to Abandoned aquariums in the player's own town.
            AquariumData aquarium = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as AquariumData;
            if (aquarium == null || aquarium.BuildingState != QuavaRix.AquariumState.Abandoned)
            {
                PlayTouchVFX();
                return;
            }

            // A BuildAt earlier than the network manager's Now means the build time has passed and
            // completion can be sent.
            if (aquarium.BuildAt < ManagerBase<NetworkManager>.Instance.Now)
            {
                if (!aquarium.IsLocked())
                {
                    PlayTouchVFX();
                    // Locking before the request sends repeat taps to the deselect branch below.
                    // It also fails the IsLocked checks in Enter, Upgrade and Reward until the
                    // callback given to SendAquariumComplete unlocks the aquarium.
                    aquarium.Lock(true);
                    aquarium.BuildState = BuildingBuildState.COMPLETECLICKED;
                    NetworkHelper.SendAquariumComplete(() =>
                    {
                        aquarium.Lock(false);
                    });
                }
                else
                {
                    ManagerBase<UIManager>.Instance.DeselectObject();
                }
            }
            else
            {
                // Before BuildAt, the countdown widget is shown over the target, and the show
                // callback hands it the identity and BuildAt.
                SceneHelper.SelectVFX.Play(context.target, false);
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false, context.target);
                var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("UnderConstruction Widget", context.target.transform, widgetTmp =>
                {
                    (widgetTmp as UnderconstructionWidget).SetBuildTimeData(context.identity, aquarium.BuildAt);
                });
                // 건설위치 설정
                var uiFollow = widget.GetComponent<TFollowObject>();
                // Makes the widget follow the target with a height of 1 and a side offset of -0.5,
                // as read by TFollowObject.
                Transform uiParent = context.target.transform;
                float height = 1f;
                float side = -0.5f;
                uiFollow.target = uiParent;
                uiFollow.selfTarget = widget.transform;
                uiFollow.height = height;
                uiFollow.side = side;
            }
        }
        else
        {
            PlayTouchVFX();
        }
    }
}

/// <summary>
/// Default action once the fish coin reward has reached its cap; Run collects the amount computed
/// during UpdateTarget.
/// </summary>
public class AquariumActionReward : TargetActionBase
{
    /// <summary>
    /// Holds the amount from the last UpdateTarget. Run sends this stored value without
    /// recomputing, so both calls must happen on the same instance.
    /// </summary>
    private int rewardCoin = 0;

    public AquariumActionReward()
        : base(ActionButtonID.AquariumReward)
    {
    }

    public override ITargetAction New()
    {
        return new AquariumActionReward();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Aquarium && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            AquariumData aquarium = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as AquariumData;
            if (aquarium != null && !aquarium.IsLocked() && aquarium.BuildingState != QuavaRix.AquariumState.Abandoned)
            {
                // Interior data comes from the generic GetBuilding<AquariumData>() lookup; a null
                // InteriorData leaves the action unavailable.
                AquariumInteriorData aquariumInter = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>().InteriorData;

                if (aquariumInter != null)
                {
                    // The calculation receives the remaining reward, start time, per-time rate and
                    // coin limit. The result is compared with the same limit, so with a limit of
                    // 100 a result of 100 claims the default run while 99 leaves the action
                    // Unavailable.
                    rewardCoin = DataHelper.CalcAquariumReward(aquariumInter.RemainFishReward
                                            , aquariumInter.FishRewardStartAt
                                            , aquariumInter.FishRewardPerTime
                                            , aquariumInter.BuildingInteriorRef.CoinLimit);

                    if (rewardCoin >= aquariumInter.BuildingInteriorRef.CoinLimit)
                    {
                        SetActionRunAsDefault();
                    }
                }
            }
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    public override void Run()
    {
        // Sends the stored rewardCoin with the target's transform, then clears the selection and
        // plays the effect.
        NetworkHelper.SendAquariumFishRewardCollect(rewardCoin, context.target.transform);
        PlayTouchVFX();
    }
}

/// <summary>
/// Default action for a tank inside the aquarium. It either collects a helper's feed reward or
/// toggles the water tank UI state.
/// </summary>
public class AquariumTankActionSelect : TargetActionBase
{
    public AquariumTankActionSelect()
        : base(ActionButtonID.AquariumTankSelect)
    {
    }

    public override ITargetAction New()
    {
        return new AquariumTankActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.AquariumTank)
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        // Tapping while already in the WaterTank state returns to the basic state instead of
        // reopening it.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.WaterTank)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
        else
        {
            IndoorAquarium aquarium = context.target.GetComponentInParent<IndoorAquarium>();

            // Habitat starts as River and becomes Sea only when the tapped object is the current
            // sea collider.
            QuavaRix.Blueprint.FishHabitat habitat = QuavaRix.Blueprint.FishHabitat.River;

            if (aquarium.GetCurrentSeaCollider().gameObject == context.target)
            {
                habitat = QuavaRix.Blueprint.FishHabitat.Sea;
            }


            // The interior is found through the InteriorID of the world scene currently shown.
            AquariumInteriorData aquariumInter = ManagerBase<DataManager>.Instance.GetInterior<AquariumInteriorData>(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
            // HelperId stays 0 when the matching tank is null; only a positive value counts as a
            // helper being present.
            long helperID = 0L;

            if (habitat == QuavaRix.Blueprint.FishHabitat.River)
            {
                if (aquariumInter.RiverFishTank != null)
                {
                    helperID = aquariumInter.RiverFishTank.HelperId;
                }
            }
            else
            {
                if (aquariumInter.SeaFishTank != null)
                {
                    helperID = aquariumInter.SeaFishTank.HelperId;
                }
            }

            // With a helper in the player's own town, the tap collects the feed reward. Otherwise,
            // including in another player's town, it opens the water tank state for that habitat.
            if (helperID > 0L && ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                SceneHelper.SelectVFX.PlayOnce(context.target);
                NetworkHelper.SendAquariumFishFeedRewardCollect(habitat, context.target.transform);
            }
            else
            {
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateWaterTank(habitat));
            }
        }
    }
}

/// <summary>
/// Default action on the aquarium tool in the player's own town; it opens the aquarium widget.
/// </summary>
public class AquariumToolActionSelect : TargetActionBase
{
    public AquariumToolActionSelect()
        : base(ActionButtonID.AquariumToolSelect)
    {
    }

    public override ITargetAction New()
    {
        return new AquariumToolActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.AquariumTool && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();

        SceneHelper.SelectVFX.PlayOnce(context.target);
        // The habitat is fixed to River, so the widget's activeHabitat is set to River in the
        // ChangeToGUIView callback.
        QuavaRix.Blueprint.FishHabitat habitat = QuavaRix.Blueprint.FishHabitat.River;
        ManagerBase<UIManager>.Instance.ChangeToGUIView<AquariumWidget>("Aquarium Widget", GUIViewOption.Default, a =>
        {
            a.activeHabitat = habitat;
        });
    }
}

/// <summary>
/// Default action on a feeder in another player's town. It feeds the fish, or opens the water tank
/// view when feeding is not possible.
/// </summary>
public class AquariumTankActionFeed : TargetActionBase
{
    public AquariumTankActionFeed()
        : base(ActionButtonID.AquariumTankFeed)
    {
    }

    public override ITargetAction New()
    {
        return new AquariumTankActionFeed();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.AquariumFeed
            && !ManagerBase<DataManager>.Instance.IsInMyTown())  // 타인마을이며 먹이통이면 먹이통 Default!
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }
        return state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        // A feed count of exactly zero stops here with an alert; any other count goes on to the
        // feeding checks.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().AquariumFeed.AquariumFishFeedCount == 0)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_FishFeedCountMax");
        }
        else
        {
            IndoorAquarium aquarium = context.target.GetComponentInParent<IndoorAquarium>();
            QuavaRix.Blueprint.FishHabitat habitat = QuavaRix.Blueprint.FishHabitat.River;

            // Habitat becomes Sea only when the tapped feeder is the current sea feed object.
            if (aquarium.GetCurrentSeaFeed().gameObject == context.target)
            {
                habitat = QuavaRix.Blueprint.FishHabitat.Sea;
            }

            AquariumInteriorData aquariumInter = ManagerBase<DataManager>.Instance.GetInterior<AquariumInteriorData>(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
            long helperID = 0L;
            // anim stays null when the tank for the chosen habitat is missing, and the play call
            // is then skipped.
            Animation anim = null;
            if (habitat == QuavaRix.Blueprint.FishHabitat.River)
            {
                if (aquariumInter.RiverFishTank != null)
                {
                    helperID = aquariumInter.RiverFishTank.HelperId;
                    anim = aquarium.GetCurrentRiverAnim();
                }
            }
            else
            {
                if (aquariumInter.SeaFishTank != null)
                {
                    helperID = aquariumInter.SeaFishTank.HelperId;
                    anim = aquarium.GetCurrentSeaAnim();
                }
            }

            // True when any fish in the interior's list lives in the chosen habitat.
            bool hasHabitat = aquariumInter.FishList.Exists((obj) => (obj.Habitat == habitat));

            // Feeding needs no helper and at least one matching fish. For example, a Sea feeder
            // with only river fish, or a tank whose HelperId is 7, opens the water tank state
            // instead.
            if (helperID == 0 && hasHabitat)
            {
                if (anim != null)
                {
                    anim.Play();
                }
                NetworkHelper.SendAquariumFishFeed(habitat);
            }
            else
            {
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateWaterTank(habitat));
            }
        }
    }
}
