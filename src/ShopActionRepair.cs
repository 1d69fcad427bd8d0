/*
 * Handles dummy shops, which the game offers to repair. The action runs by default when the
 * player's level is below the shop's limit or the next grade is quest-gated, and is active when a
 * next grade simply exists. Run looks up the next grade and either shows what still blocks it or
 * opens the building open view for this shop.
 */
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

/// <summary>
/// 상점 수리 액션
/// </summary>
public class ShopActionRepair : TargetActionBase
{
    public ShopActionRepair() : base(ActionButtonID.BuildingRepair)
    {
    }

    public override ITargetAction New()
    {
        return new ShopActionRepair();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Shop &&
            ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var shopData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as ShopData;
            var shop = BlueprintStorage.Instance.Tables.Shop[inputTarget.identity.refID];
            // Only dummy shops can be repaired; real shops end here with the action unavailable.
            if (!shop.Dummy)
            {
                return state;
            }
            // This level check uses the current shop's LevLimit, while Run checks the next
            // grade's.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < shopData.ShopRef.LevLimit)
            {
                SetActionRunAsDefault();
            }
            else
            {
                Shop nextShop = null;
                nextShop = DataHelper.GetNextGradeShop(shop.ShopType, shop.Grade);

                // A next grade gated by a quest also becomes the default action; a missing next
                // grade leaves it unavailable.
                if (nextShop != null && nextShop.QuestLimit > 0)
                {
                    SetActionRunAsDefault();
                }
                else if (nextShop != null)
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
        var shopData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as ShopData;
        Shop nextShopRef = null;
        foreach (var rec in BlueprintStorage.Instance.Tables.Shop.Records)
        {
            // Only grades below 3 count: for a grade 1 shop the grade 2 record is taken, but for
            // grade 2 no record qualifies and the open view is shown.
            if (shopData.ShopRef.ShopType == rec.Value.ShopType && rec.Value.Grade == shopData.ShopRef.Grade + 1 && rec.Value.Grade < 3 )
            {
                nextShopRef = rec.Value;
                break;
            }
        }

        var mainQuestData = ManagerBase<QuestManager>.Instance.MainQuestData;

        // Blocked when the level is below the next grade's limit, or when that grade has a quest
        // limit and the main quest data is missing or its refId has not passed that limit.
        if (nextShopRef != null && (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < nextShopRef.LevLimit ||
                                    (nextShopRef.QuestLimit > 0 && (mainQuestData == null || mainQuestData.refId <= nextShopRef.QuestLimit))))
        {
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Terms Widget")) return;

            SceneHelper.SelectVFX.PlayOnce(context.target);

            // Players at level 5 or lower get a level-lock popup; others get the building terms
            // view.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= 5)
            {
                var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget;
                widget.SetUseLevelLimit(nextShopRef.LevLimit, nextShopRef.L10N().ExtName);
            }
            else
            {
                ManagerBase<UIManager>.Instance.ChangeToGUIView<BuildingTermsWidget>("Building Terms Widget", GUIViewOption.HUD,
                    a =>
                    {
                        a.SetTargetRef(nextShopRef.ID);
                    }
                );
            }
        }
        else
        {
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Open Widget")) return;

            ManagerBase<UIManager>.Instance.ChangeToGUIView<BuildingOpenWidget>("Building Open Widget", GUIViewOption.HUD,
                a =>
                {
                    a.SetTargetInfo(shopData.BuildingId.id, shopData.ShopRef.ID, IdentifierType.Shop);
                }
            );
        }
    }
}
