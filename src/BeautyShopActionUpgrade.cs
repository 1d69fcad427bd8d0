/*
 * Offers the upgrade button for a beauty shop in the player's own town and opens the upgrade view
 * for it. UpdateTarget makes the button active only when the shop is neither under construction
 * nor locked, its blueprint row is not flagged Dummy, and a row with the same GroupID and the next
 * Grade exists. Otherwise the button stays Unavailable. Run finds the shop's controller and passes
 * its type, ID and blueprint ID to the upgrade widget.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class BeautyShopActionUpgrade : TargetActionBase
{
    public BeautyShopActionUpgrade()
        : base(ActionButtonID.BuildingUpgrade)
    {
    }

    public override ITargetAction New()
    {
        return new BeautyShopActionUpgrade();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.BeautyShop)
        {
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                BeautyShopData beautyShopData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as BeautyShopData;
                if (beautyShopData != null)
                {
                    // Locked shops, such as one whose completion has just been sent, are skipped
                    // as well.
                    if (beautyShopData.BuildingState == BuildingStateType.BUILDPREPARE || beautyShopData.IsLocked())
                    {
                        return state;
                    }
                }

                // 현재 건물이 불완전 상태인 경우 업그레이드 허용하지 않는다. 
                QuavaRix.Blueprint.BeautyShop beautyShopDataRef = BlueprintStorage.Instance.Tables.BeautyShop[inputTarget.identity.refID];
                if (beautyShopDataRef.Dummy == true)
                {
                    return state;
                }

                // 다음 레벨의 빌딩이 있으면 업그레이드 가능.
                foreach (KeyValuePair<int, QuavaRix.Blueprint.BeautyShop> element in BlueprintStorage.Instance.Tables.BeautyShop.Records)
                {
                    // The first matching next-grade row is enough to activate the button; its
                    // fields are not read here.
                    if (beautyShopDataRef.GroupID == element.Value.GroupID && element.Value.Grade == (beautyShopDataRef.Grade + 1))
                    {
                        SetActionActive();
                        break;
                    }
                }
            }
        }

        if (state != ActionState.Unavailable)
            context = new UIContextActionButton(inputTarget);

        return state;
    }

    public override void Run()
    {
        // Return if the upgrade view is already shown, so it is not opened twice.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Upgrade Widget"))
            return;

        // The controller is found before the view opens, and its data is read inside the callback.
        BeautyShopController beautyShopCtrl = ManagerBase<BuildingManager>.Instance.FindController(context.identity.instanceID) as BeautyShopController;

        ManagerBase<UIManager>.Instance.ChangeToGUIView("Building Upgrade Widget", GUIViewOption.Default, delegate(BuildingUpgradeWidget a)
        {
            BeautyShopData beautyShopData = beautyShopCtrl.GetData();
            a.SetTargetInfo(beautyShopCtrl.ID.idType, beautyShopCtrl.ID.id, beautyShopData.BeautyShopRef.ID);
        });
    }
}
