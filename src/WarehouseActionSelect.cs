/*
 * Opens the storage view when a warehouse is tapped in the player's own town, choosing the tab
 * from the warehouse's blueprint type. Visitors get only the tap feedback, which is played before
 * the town check.
 */
using System;
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class WarehouseActionSelect : TargetActionBase
{
    public WarehouseActionSelect()
        : base(ActionButtonID.WarehouseSelect)
    {
    }

    public override ITargetAction New()
    {
        return new WarehouseActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.WareHouse)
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

        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            QuavaRix.Blueprint.WareHouse wareHouseRef = BlueprintStorage.Instance.Tables.WareHouse[context.inputTarget.identity.refID];
            if (wareHouseRef != null)
            {
                // Silo warehouses open tab 0 and every other type opens tab 1. The tab index is
                // set before the view opens, and the callback sets hideTab on the widget.
                int storageTabIndex = wareHouseRef.Type == QuavaRix.Blueprint.StuffType.Silo ? 0 : 1;
                ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Storage, storageTabIndex);

                ManagerBase<UIManager>.Instance.ChangeToGUIView("Storage Widget", GUIViewOption.Default, delegate(StorageWidget a)
                {
                    a.hideTab = true;
                });
            }
        }
    }
}
