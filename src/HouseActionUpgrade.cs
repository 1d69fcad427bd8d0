/*
 * Controls the house upgrade button, which appears only for house targets in the player's own
 * town, and opens the building upgrade widget for the tapped house when run.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class HouseActionUpgrade : TargetActionBase
{
	public HouseActionUpgrade () : base (ActionButtonID.HouseUpgrade)
	{
	}

	public override ITargetAction New ()
	{
		return new HouseActionUpgrade();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.House && ManagerBase<DataManager>.Instance.IsInMyTown ())
        {
			HouseData houseData = ManagerBase<DataManager>.Instance.GetMyHouse();
			if (houseData == null)
				return state;

            // Levels up to and including 5 are too low: at level 5 the button is inactive and
            // levLimit becomes 6, the first level that passes.
            int minLevel = 5;
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= minLevel)
            {
                levLimit = minLevel + 1;
                SetActionInactive(ActionInactiveReason.NotEnoughLevel);
            }
            else if (!houseData.IsLocked())
            {
				House houseRef = BlueprintStorage.Instance.Tables.House[inputTarget.identity.refID];
				// The action becomes active only if some House record has a grade one above the
				// tapped house's. For example, a grade 3 house needs a grade 4 record, so a house
				// at the highest grade stays unavailable.
				foreach (var pair in BlueprintStorage.Instance.Tables.House.Records)
				{
					if (pair.Value.Grade == houseRef.Grade + 1)
					{
						SetActionActive();
						break;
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

	public override void Run ()
	{
		// Returns early so that a second tap does not reopen the widget while it is already
		// showing.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Upgrade Widget"))
			return;

		HouseController houseCtrl = ManagerBase<BuildingManager>.Instance.FindController(context.identity.instanceID) as HouseController;
		ManagerBase<UIManager>.Instance.ChangeToGUIView<BuildingUpgradeWidget>("Building Upgrade Widget", GUIViewOption.Default, (BuildingUpgradeWidget obj) => {
			obj.SetTargetInfo(houseCtrl.ID.idType, houseCtrl.ID.id, houseCtrl.GetData().HouseRef.ID);
		});
	}
}
