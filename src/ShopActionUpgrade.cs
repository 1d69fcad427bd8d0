/*
 * Offers an upgrade on a shop in the player's own town when the blueprint table has a record of
 * the same shop type one grade higher. When run, it opens the upgrade view for that shop.
 */
using Core;
using UnityEngine;

/// <summary>
/// 상점 업그레이드 액션
/// </summary>
public class ShopActionUpgrade : TargetActionBase
{
    public ShopActionUpgrade() : base(ActionButtonID.BuildingUpgrade)
    {
    }

    public override ITargetAction New()
    {
        return new ShopActionUpgrade();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Shop &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var shopData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as ShopData;
            // Shops missing from local data or locked leave the action unavailable.
            if (shopData == null || shopData.IsLocked())
            {
                return state;
            }
            // 건설중인 경우 업그레이드가 불가하다.
            var shop = BlueprintStorage.Instance.Tables.Shop[inputTarget.identity.refID];
            // 상점 더미는 업그레이드 하지 않는다.
            if (shop.Dummy)
            {
                return state;
            }
            // Any record of the same type with the next grade enables the action; unlike repair
            // there is no grade cap, so a grade 2 shop needs a grade 3 record.
            foreach (var rec in BlueprintStorage.Instance.Tables.Shop.Records)
            {
                if (shop.ShopType == rec.Value.ShopType && rec.Value.Grade == shop.Grade + 1)
                {
                    SetActionActive();
                    break;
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
        // An open upgrade view makes a repeated tap do nothing.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Upgrade Widget"))
            return;

        var shopData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as ShopData;

        ManagerBase<UIManager>.Instance.ChangeToGUIView<BuildingUpgradeWidget>("Building Upgrade Widget", GUIViewOption.Default,
            a =>
            {
                a.SetTargetInfo(shopData.BuildingId.idType, shopData.BuildingId.id, shopData.ShopRef.ID);
            }
        );
    }
}
