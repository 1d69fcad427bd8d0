/*
 * Routes taps on the dock, or on an anchored raft, to the raft shipping views. FilterTarget runs
 * before UpdateTarget and swaps an anchored raft for the dock building, so both share one action.
 * UpdateTarget offers the action only for a dock slot building with a Grade above zero that is not
 * under construction. Run then reads the raft's data and picks a widget or an alert from its
 * state, its close time and whether the player is in their own town.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;

public class DockActionShipStuff : TargetActionBase
{
    public DockActionShipStuff()
        : base(ActionButtonID.ShipStuff)
    {
    }

    public override ITargetAction New()
    {
        return new DockActionShipStuff();
    }

    public override void FilterTarget(ref UnityEngine.GameObject target, ref Identity identity)
    {
        // Only an anchored raft is redirected; a raft in any other state, or any other object,
        // keeps its own target and identity.
        Raft raft = target.GetComponent<Raft>();
        if (raft != null && raft.GetState() == RaftState.Anchored)
        {
            // Both refs are replaced, so the later type checks see the dock's SlotBuilding
            // identity.
            BuildingController buildingCtrl = ManagerBase<BuildingManager>.Instance.FindSlotBuildingControllerByType(SlotBuildingType.Dock);
            target = buildingCtrl.GetGameObject();
            identity = target.GetComponent<Identity>();
        }
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.SlotBuilding)
        {
            SlotBuildingData slotBuildingData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as SlotBuildingData;
            if (slotBuildingData != null && slotBuildingData.BuildingState == BuildingStateType.BUILDPREPARE)
            {
                return state;
            }

            // Docks at Grade 0 are not offered the action.
            if (slotBuildingData.BuildingRef.Type == SlotBuildingType.Dock && slotBuildingData.BuildingRef.Grade > 0)
                SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
            context = new UIContextActionButton(inputTarget);

        return state;
    }

    public override void Run()
    {
        RaftData raftData = ManagerBase<DataManager>.Instance.GetRaft();
        // When there is no raft data or the raft is locked, the tap only plays selection feedback.
        if (raftData == null || raftData.Locked == true)
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
            SceneHelper.SelectVFX.PlayOnce(context.target);
            return;
        }

        var slotTableData = BlueprintStorage.Instance.Tables.SlotBuilding[context.identity.refID];

        // The level gate uses the dock's blueprint LevLimit and applies only in another player's
        // town; the owner's own dock skips it.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < slotTableData.LevLimit)
            {
                LevelLockWidget lockWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget;
                lockWidget.SetUseLevelLimit(slotTableData.LevLimit, slotTableData.L10N().ExtName);
                return;
            }
        }

        // Waiting: the owner sees the waiting view and a visitor gets the no-raft alert. Any raft
        // state other than Waiting or Playing does nothing.
        if (raftData.State == QuavaRix.RaftState.Waiting)
        {
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Raft Wait Widget", GUIViewOption.Default));
            }
            else
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Shipping_NoRaft");
                ManagerBase<UIManager>.Instance.DeselectObject();
            }
        }
        else if (raftData.State == QuavaRix.RaftState.Playing)
        {
            // Playing and not yet closed opens the raft view, and a visitor's opening is also
            // logged with the visited town's ID. Once WillCloseAt has passed, the result matches
            // Waiting, except that visitors get the closed alert.
            if (raftData.WillCloseAt > ManagerBase<NetworkManager>.Instance.Now)
            {
                if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Raft Widget"))
                    return;

                if (!ManagerBase<DataManager>.Instance.IsInMyTown())
                {
                    ManagerBase<EventLogManager>.Instance.OnUIRaftWidgetOpen(ManagerBase<DataManager>.Instance.GetTown().ID);
                }

                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Raft Widget", GUIViewOption.Default));
            }
            else
            {
                if (ManagerBase<DataManager>.Instance.IsInMyTown())
                {
                    ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Raft Wait Widget", GUIViewOption.Default));
                }
                else
                {
                    ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Shipping_Closed");
                    ManagerBase<UIManager>.Instance.DeselectObject();
                }
            }
        }
    }
}
