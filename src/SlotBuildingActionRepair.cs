/*
 * Offers repair for a slot building in the player's own town and opens the repair view.
 * UpdateTarget activates the action when a blueprint row with the same Type and GroupID has the
 * next Grade. It then lowers the action to Inactive, with the required level, if the avatar is
 * below that row's LevLimit. In another player's town the action stays Unavailable, and a Dummy
 * slot building there triggers the no-dock alert instead.
 */
using System;
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class SlotBuildingActionRepair : TargetActionBase
{
    public SlotBuildingActionRepair()
        : base(ActionButtonID.BuildingRepair)
    {
    }

    public override ITargetAction New()
    {
        return new SlotBuildingActionRepair();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.SlotBuilding)
        {
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                SlotBuildingData buildingData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as SlotBuildingData;
                if (buildingData != null)
                {
                    if (buildingData.BuildingState == BuildingStateType.BUILDPREPARE)
                    {
                        return state;
                    }
                }

                QuavaRix.Blueprint.SlotBuilding nextBuildingRef = null;
                QuavaRix.Blueprint.SlotBuilding currBuildingRef = BlueprintStorage.Instance.Tables.SlotBuilding[inputTarget.identity.refID];
                // The scan does not stop at a match, so the last matching row in iteration order
                // is the one whose LevLimit is checked.
                foreach (System.Collections.Generic.KeyValuePair<int, QuavaRix.Blueprint.SlotBuilding> element in BlueprintStorage.Instance.Tables.SlotBuilding.Records)
                {
                    if (currBuildingRef.Type == element.Value.Type && currBuildingRef.GroupID == element.Value.GroupID && element.Value.Grade == (currBuildingRef.Grade + 1))
                    {
                        nextBuildingRef = element.Value;

                        SetActionActive();
                    }
                }

                // Example: with a next LevLimit of 12 and avatar level 10 the action becomes
                // Inactive with levLimit 12; at level 12 it stays Active.
                if (nextBuildingRef != null && nextBuildingRef.LevLimit > ManagerBase<DataManager>.Instance.GetMyAvatar().Level)
                {
                    levLimit = nextBuildingRef.LevLimit;
                    SetActionInactive(ActionInactiveReason.NotEnoughLevel);

                }
            }
            else
            {
                // This alert fires during the state check itself, not on Run.
                SlotBuildingData buildingData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as SlotBuildingData;
                if (buildingData != null && buildingData.BuildingRef.Dummy)
                {
                    ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Shipping_NoDock");
                }
            }
        }

        if (state != ActionState.Unavailable)
            context = new UIContextActionButton(inputTarget);

        return state;
    }

    public override void Run()
    {
        // Return if the repair view is already shown, so it is not opened twice.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Repair Widget"))
            return;

        SlotBuildingData slotBuildingData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as SlotBuildingData;

        ManagerBase<UIManager>.Instance.ChangeToGUIView("Building Repair Widget",
                                 GUIViewOption.Default,
                                 delegate(BuildingRepairWidget a)
                                 {
                                     a.SetTargetInfo(slotBuildingData.BuildingId.id, slotBuildingData.BuildingRef.ID);
                                 }
                             );
    }
}
