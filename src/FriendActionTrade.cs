/*
 * Offers trading with another avatar only while the player is in their own town, and opens the
 * trade view with a free road shop slot. Run finds the lowest empty slot number and shows an alert
 * if none is free. Otherwise it queues the view change as a job, carrying the visitor and the
 * slot.
 */
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class FriendActionTrade : TargetActionBase
{
    public FriendActionTrade()
        : base(ActionButtonID.AvatarTrade)
    {
    }

    public override ITargetAction New()
    {
        return new FriendActionTrade();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Avatar)
        {
            if (inputTarget.identity.instanceID.id != ManagerBase<DataManager>.Instance.GetMyAvatarID()
                && ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                SetActionActive();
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
        // If the avatar manager no longer knows the visitor, Run does nothing.
        AvatarData selectedVisitor = ManagerBase<AvatarManager>.Instance.GetAvatar(context.identity.instanceID.id);
        if (selectedVisitor != null)
        {
            short slotNo = -1;

            QuavaRix.RoadShop roadShopData = ManagerBase<DataManager>.Instance.GetTown().RoadShop;

            // Slots are numbered from 1 to Capacity. Example: with capacity 4 and items in slots 1
            // and 2, slot 3 is chosen.
            for (int index = 1; index <= roadShopData.Capacity; ++index)
            {
                if (roadShopData.RoadShopItemList.Exists(delegate(QuavaRix.RoadShopItem obj) { return obj.SlotNo == index; }) == false)
                {
                    slotNo = (short)index;
                    break;
                }
            }

            // The slot stays -1 when every slot is taken or when Capacity is 0.
            if (slotNo == -1)
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Visitor_NoRoadshopSlot");
                return;
            }

            // The view change is pushed as a job rather than run at once; its callback fills the
            // trade widget with the visitor and the chosen slot.
            JobHelper.Push
            (
                delegate
                {
                    ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Trade Widget", GUIViewOption.Default,
                    delegate(WidgetBase obj)
                    {
                        TradeWidget tradeWidget = obj as TradeWidget;
                        tradeWidget.visitorInfo = selectedVisitor;
                        tradeWidget.slotNo = slotNo;
                    }));
                }
            );
        }
    }
}
