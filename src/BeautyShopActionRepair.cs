/*
 * Offers the repair button for a beauty shop in the player's own town and, when pressed, opens
 * either a restriction view or the building-open view for the shop's next grade. UpdateTarget sets
 * the button state from the building's saved data and its blueprint row. Run looks up the
 * next-grade row again and picks the widget to show. Both methods find the next grade the same
 * way: the first blueprint row with the same GroupID and a Grade one higher. UpdateTarget must run
 * first, because Run reads the context it stores.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class BeautyShopActionRepair : TargetActionBase
{
    public BeautyShopActionRepair()
        : base(ActionButtonID.BuildingRepair)
    {
    }

    public override ITargetAction New()
    {
        return new BeautyShopActionRepair();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        // Start from Unavailable so that every early return below reports that state and skips
        // building a context.
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.BeautyShop)
        {
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                BeautyShopData beautyShopData = ManagerBase<DataManager>.Instance.GetBuilding(inputTarget.identity.instanceID) as BeautyShopData;
                if (beautyShopData != null)
                {
                    // A shop still in BUILDPREPARE is under construction, so repair is not
                    // offered.
                    if (beautyShopData.BuildingState == BuildingStateType.BUILDPREPARE)
                    {
                        return state;
                    }
                }

                QuavaRix.Blueprint.BeautyShop beautyShopData2 = BlueprintStorage.Instance.Tables.BeautyShop[inputTarget.identity.refID];

                // 현재 건물이 완전한 상태의 경우 업그레이드를 허용하지 않는다. 
                if (beautyShopData2.Dummy == false)
                {
                    return state;
                }

                // Below the current row's LevLimit the button is still shown as the default action
                // rather than hidden.
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < beautyShopData.BeautyShopRef.LevLimit)
                {
                    SetActionRunAsDefault();
                }
                else
                {
                    // 다음 레벨의 빌딩이 있으면 업그레이드.
                    QuavaRix.Blueprint.BeautyShop nextBeautyShopRef = null;
                    // Linear scan over every row that stops at the first match; for a Grade 1 shop
                    // it finds the Grade 2 row with the same GroupID.
                    foreach (KeyValuePair<int, QuavaRix.Blueprint.BeautyShop> element in BlueprintStorage.Instance.Tables.BeautyShop.Records)
                    {
                        if (beautyShopData2.GroupID == element.Value.GroupID && element.Value.Grade == (beautyShopData2.Grade + 1))
                        {
                            nextBeautyShopRef = element.Value;
                            break;
                        }
                    }

                    // A next grade gated by a quest keeps the default-run state, and a next grade
                    // with no quest gate makes the button fully active. With no next grade the
                    // state stays Unavailable.
                    if (nextBeautyShopRef != null && nextBeautyShopRef.QuestLimit > 0)
                    {
                        SetActionRunAsDefault();
                    }
                    else if (nextBeautyShopRef != null)
                    {
                        SetActionActive();
                    }
                }
            }
        }

        // A context is built only for a shown button, and Run depends on it.
        if (state != ActionState.Unavailable)
            context = new UIContextActionButton(inputTarget);

        return state;
    }

    public override void Run()
    {
        // Run takes the next grade from the saved building's blueprint row, not from the input's
        // refID.
        BeautyShopData beautyShopData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as BeautyShopData;

        QuavaRix.Blueprint.BeautyShop nextBeautyShopRef = null;
        foreach (KeyValuePair<int, QuavaRix.Blueprint.BeautyShop> element in BlueprintStorage.Instance.Tables.BeautyShop.Records)
        {
            if (beautyShopData.BeautyShopRef.GroupID == element.Value.GroupID && element.Value.Grade == (beautyShopData.BeautyShopRef.Grade + 1))
            {
                nextBeautyShopRef = element.Value;
                break;
            }
        }

        MainQuestData currentMainQuest = ManagerBase<QuestManager>.Instance.MainQuestData;

        // Restriction branch: the avatar is below the next grade's LevLimit, or the next grade has
        // a quest gate and the main quest is missing or its refId is at or below that gate.
        // Example: with QuestLimit 30, a main quest refId of 30 still blocks and 31 passes.
        if (nextBeautyShopRef != null
            && (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < nextBeautyShopRef.LevLimit
            || (nextBeautyShopRef.QuestLimit > 0 && (currentMainQuest == null || currentMainQuest.refId <= nextBeautyShopRef.QuestLimit))))
        {
            // Return if the terms widget is already open, so it is not opened twice.
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Terms Widget"))
                return;

            SceneHelper.SelectVFX.PlayOnce(context.target);

            // 레벨제한 혹은 퀘스트 제한으로 빌딩 건설이 제한된 경우
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= 5)
            {
                // Avatars at level 5 or lower get the compact level-lock popup anchored on the
                // shop, and higher levels get the full terms view for the next grade.
                LevelLockWidget lockWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget;
                lockWidget.SetUseLevelLimit(nextBeautyShopRef.LevLimit, nextBeautyShopRef.L10N().ExtName);
            }
            else
            {
                ManagerBase<UIManager>.Instance.ChangeToGUIView("Building Terms Widget",
                            GUIViewOption.HUD,
                            delegate(BuildingTermsWidget a)
                            {
                                a.SetTargetRef(nextBeautyShopRef.ID);
                            }
                        );
            }

            return;
        }

        // No restriction applies, so the building-open view is shown for the shop's instance ID
        // and blueprint ID, again guarded against opening twice.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Building Open Widget"))
            return;

        ManagerBase<UIManager>.Instance.ChangeToGUIView("Building Open Widget",
                                        GUIViewOption.HUD,
                                        delegate(BuildingOpenWidget a)
                                        {
                                            a.SetTargetInfo(beautyShopData.BuildingId.id, beautyShopData.BeautyShopRef.ID, IdentifierType.BeautyShop);
                                        }
                                    );
    }
}
