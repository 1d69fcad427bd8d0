/*
 * Routes decoded server and peer messages to client-side work. Initialize fills
 * NetworkManager.Instance.MessageHandlers, keyed by message type, with handlers for an error ack,
 * for change notifications and for routes relayed between peers. Every registered handler takes
 * (payload, userData) and casts payload to its own type. Ack handling turns a result enum into a
 * SystemResult and gives it to UIManager through SysJobManager's queue. Notification and route
 * handlers only wrap their work in a job through JobHelper, so any scene lookup happens when that
 * job runs, not when the message arrives.
 */
using UnityEngine;

using QuavaRix;

/// <summary>
/// The class is static and has no fields. The only shared state its handlers touch is singletons
/// reached through Instance properties, plus GameManager.CurrentTownScenePhase.
/// </summary>
public static class PayloadJobDispatcher
{
    #region Initialize

    /// <summary>
    /// Call this only once NetworkManager.Instance exists, because each step dereferences it
    /// straight away. The three steps write disjoint sets of type keys into the same
    /// MessageHandlers table: one ack type, thirty-eight notification or update types and sixteen
    /// route types. Because of this, the order of the calls does not decide which handler a type
    /// ends up with.
    /// </summary>
    public static void Initialize()
    {
        InitializeAckHandlers();
        InitializeNotifyHandlers();
        InitializeP2PHandlers();
    }

    #endregion

    #region Ack

    /// <summary>
    /// ErrorAck is the only ack type entered in the table. The public typed methods below it
    /// (OnDSAccountAuthAck and the rest) are not registered here, and callers pass them an already
    /// typed ack.
    /// </summary>
    static void InitializeAckHandlers()
    {
        NetworkManager networkManager = NetworkManager.Instance;

        networkManager.MessageHandlers[typeof(ErrorAck)] = OnError;
    }

    /// <summary>
    /// Maps the server's ErrorCode to a client SystemResultCode and queues it for the UI. Any code
    /// without its own case reaches default and is reported as UnknownResult. Unlike the typed ack
    /// methods, this default branch does not log the raw code.
    /// </summary>
    static void OnError(object payload, object userData)
    {
        // This is a direct cast, so a payload of another type throws InvalidCastException here,
        // before anything is queued.
        ErrorAck po = (ErrorAck)payload;
        // Every branch of the switch assigns this variable, so the null start value never reaches
        // the queued job.
        SystemResult systemResult = null;

        // For example, po.Code == ErrorCode.NotLoggedin produces
        // SystemResult(SystemResultCode.Server_NotLoggedIn). The job at the end of the method then
        // passes that result to UIManager.Instance.ProcessSystemResult.
        switch (po.Code)
        {
            case ErrorCode.UnknownMessage:
                systemResult = new SystemResult(SystemResultCode.Server_UnknownMessage);
                break;
            case ErrorCode.DeserialzationFailed:
                systemResult = new SystemResult(SystemResultCode.Server_DeserializationFailed);
                break;
            case ErrorCode.NotAuthenticated:
                systemResult = new SystemResult(SystemResultCode.Server_NotAuthenticated);
                break;
            case ErrorCode.NotLoggedin:
                systemResult = new SystemResult(SystemResultCode.Server_NotLoggedIn);
                break;
            case ErrorCode.HandlerException:
                // Only this case queues a second job. It hands the server's Message and
                // RequestType to EventLogManager, and it is enqueued before the UI job below in
                // the same call. The lambda captures po, so Message and RequestType are read when
                // that job runs, not when the ack arrives.
                SysJobManager.Instance.Enqueue(() => { EventLogManager.Instance.OnServerException(po.Message, po.RequestType); });
                systemResult = new SystemResult(SystemResultCode.Server_HandleException);
                break;
            default:
                systemResult = new SystemResult(SystemResultCode.UnknownResult);
                break;
        }

        // The UI is reached only through SysJobManager's queue, never directly from this handler.
        // The lambda captures systemResult, which is not reassigned after the switch, so the
        // queued job sees the value chosen above.
        SysJobManager.Instance.Enqueue(() => { UIManager.Instance.ProcessSystemResult(systemResult); });
    }

    /// <summary>
    /// Turns a DSAccountAuthAck result into a DS_ SystemResultCode and queues it for the UI. It
    /// takes the typed ack instead of an object payload, so it cannot sit in MessageHandlers as it
    /// stands.
    /// </summary>
    public static void OnDSAccountAuthAck(DSAccountAuthAck po)
    {
        SystemResult systemResult = null;

        // Each listed result maps to the DS_ code of the same name. For example, BadClientVersion
        // maps to DS_BadClientVer and BannedAccount to DS_BannedAccount. There are fourteen cases,
        // and the same fourteen names appear in OnTSAccountAuth under the TS_ prefix.
        switch(po.Result)
        {
            case DSAccountAuthResult.UnderMaintenance:
                systemResult = new SystemResult(SystemResultCode.DS_UnderMaintenance);
                break;
            case DSAccountAuthResult.BadMarketType:
                systemResult = new SystemResult(SystemResultCode.DS_BadMarketType);
                break;
            case DSAccountAuthResult.BadClientVersion:
                systemResult = new SystemResult(SystemResultCode.DS_BadClientVer);
                break;
            case DSAccountAuthResult.BadProtocolVersion:
                systemResult = new SystemResult(SystemResultCode.DS_BadProtocolVersion);
                break;
            case DSAccountAuthResult.BadAssetBundleVersion:
                systemResult = new SystemResult(SystemResultCode.DS_BadAssetBundleVersion);
                break;
            case DSAccountAuthResult.BadRevision:
                systemResult = new SystemResult(SystemResultCode.DS_BadRevision);
                break;
            case DSAccountAuthResult.BadClientInfo:
                systemResult = new SystemResult(SystemResultCode.DS_BadClientInfo);
                break;
            case DSAccountAuthResult.BadAvatarId:
                systemResult = new SystemResult(SystemResultCode.DS_BadAvatarId);
                break;
            case DSAccountAuthResult.DuplicatedSession:
                systemResult = new SystemResult(SystemResultCode.DS_DuplicatedSession);
                break;
            case DSAccountAuthResult.BannedAccount:
                systemResult = new SystemResult(SystemResultCode.DS_BannedAccount);
                break;
            case DSAccountAuthResult.BadDeviceCountryCode:
                systemResult = new SystemResult(SystemResultCode.DS_BadDeviceCountryCode);
                break;
            case DSAccountAuthResult.BadMccCountryCode:
                systemResult = new SystemResult(SystemResultCode.DS_BadMccCountryCode);
                break;
            case DSAccountAuthResult.BadIpCountryCode:
                systemResult = new SystemResult(SystemResultCode.DS_BadIpCountryCode);
                break;
            case DSAccountAuthResult.BadDeviceLangCode:
                systemResult = new SystemResult(SystemResultCode.DS_BadDeviceLangCode);
                break;
            // Any result without a case, whatever its value, is written to the Unity log through
            // Debug.Log and reported as UnknownResult. The UI then shows a generic result, while
            // the log keeps the actual enum value.
            default:
                Debug.Log(po.Result);
                systemResult = new SystemResult(SystemResultCode.UnknownResult);
                break;
        }

        // The deferral is the same as in OnError: the UI changes only when SysJobManager runs the
        // queued job.
        SysJobManager.Instance.Enqueue(() => { UIManager.Instance.ProcessSystemResult(systemResult); });
    }

    /// <summary>
    /// Maps DSTownBookingAck results onto DS_ codes in the same pattern as the auth ack. Like the
    /// other typed ack methods, it is not registered in this class.
    /// </summary>
    public static void OnDSTownBooking(DSTownBookingAck po)
    {
        SystemResult systemResult = null;

        // For example, DSTownBookingResult.OverflowBooking becomes DS_OverflowBooking. Only five
        // results are listed, so every other value lands in the default branch and is logged.
        switch(po.Result)
        {
            case DSTownBookingResult.CannotFindTownServer:
                systemResult = new SystemResult(SystemResultCode.DS_CannotFindTownServer);
                break;
            case DSTownBookingResult.BadTownId:
                systemResult = new SystemResult(SystemResultCode.DS_BadTownId);
                break;
            case DSTownBookingResult.OverflowBooking:
                systemResult = new SystemResult(SystemResultCode.DS_OverflowBooking);
                break;
            case DSTownBookingResult.DuplicatedBooking:
                systemResult = new SystemResult(SystemResultCode.DS_DuplicatedBooking);
                break;
            case DSTownBookingResult.BannedBooking:
                systemResult = new SystemResult(SystemResultCode.DS_BannedBooking);
                break;
            default:
                Debug.Log(po.Result);
                systemResult = new SystemResult(SystemResultCode.UnknownResult);
                break;
        }

        SysJobManager.Instance.Enqueue(() => { UIManager.Instance.ProcessSystemResult(systemResult); });
    }

    /// <summary>
    /// Gives TSAccountAuthAck the same treatment and produces TS_ codes. Its cases name the same
    /// results as OnDSAccountAuthAck, although BadClientVersion and BadMarketType are listed in the
    /// other order. A switch does not depend on case order, so this changes nothing. A change to
    /// one auth mapping should be checked against the other.
    /// </summary>
    public static void OnTSAccountAuth(TSAccountAuthAck po)
    {
        SystemResult systemResult = null;
        // For example, TSAccountAuthResult.BadDeviceLangCode yields TS_BadDeviceLangCode. An
        // unlisted value is logged and yields UnknownResult, just as in the DS version.
        switch (po.Result)
        {
            case TSAccountAuthResult.UnderMaintenance:
                systemResult = new SystemResult(SystemResultCode.TS_UnderMaintenance);
                break;
            case TSAccountAuthResult.BadClientVersion:
                systemResult = new SystemResult(SystemResultCode.TS_BadClientVer);
                break;
            case TSAccountAuthResult.BadMarketType:
                systemResult = new SystemResult(SystemResultCode.TS_BadMarketType);
                break;
            case TSAccountAuthResult.BadProtocolVersion:
                systemResult = new SystemResult(SystemResultCode.TS_BadProtocolVersion);
                break;
            case TSAccountAuthResult.BadAssetBundleVersion:
                systemResult = new SystemResult(SystemResultCode.TS_BadAssetBundleVersion);
                break;
            case TSAccountAuthResult.BadRevision:
                systemResult = new SystemResult(SystemResultCode.TS_BadRevision);
                break;
            case TSAccountAuthResult.BadClientInfo:
                systemResult = new SystemResult(SystemResultCode.TS_BadClientInfo);
                break;
            case TSAccountAuthResult.BadAvatarId:
                systemResult = new SystemResult(SystemResultCode.TS_BadAvatarId);
                break;
            case TSAccountAuthResult.DuplicatedSession:
                systemResult = new SystemResult(SystemResultCode.TS_DuplicatedSession);
                break;
            case TSAccountAuthResult.BannedAccount:
                systemResult = new SystemResult(SystemResultCode.TS_BannedAccount);
                break;
            case TSAccountAuthResult.BadDeviceCountryCode:
                systemResult = new SystemResult(SystemResultCode.TS_BadDeviceCountryCode);
                break;
            case TSAccountAuthResult.BadMccCountryCode:
                systemResult = new SystemResult(SystemResultCode.TS_BadMccCountryCode);
                break;
            case TSAccountAuthResult.BadIpCountryCode:
                systemResult = new SystemResult(SystemResultCode.TS_BadIpCountryCode);
                break;
            case TSAccountAuthResult.BadDeviceLangCode:
                systemResult = new SystemResult(SystemResultCode.TS_BadDeviceLangCode);
                break;
            default:
                Debug.Log(po.Result);
                systemResult = new SystemResult(SystemResultCode.UnknownResult);
                break;
        }

        SysJobManager.Instance.Enqueue(() => { UIManager.Instance.ProcessSystemResult(systemResult); });
    }

    /// <summary>
    /// Maps AvatarTownLoginVisitAck results onto TS_ codes and queues them for the UI. It uses the
    /// same shape as the other typed ack methods: one case per result, a logged default, then a
    /// single UI job.
    /// </summary>
    public static void OnAvatarTownLoginVisit(AvatarTownLoginVisitAck po)
    {
        SystemResult systemResult = null;
        switch (po.Result)
        {
            // BadAvatarId here becomes TS_BadLoginAvatarId, not TS_BadAvatarId. So this ack and
            // OnTSAccountAuth produce different codes for results that share the same name.
            case AvatarTownLoginVisitResult.BadAvatarId:
                systemResult = new SystemResult(SystemResultCode.TS_BadLoginAvatarId);
                break;
            // TS_BadTownId is a separate code from the DS_BadTownId that OnDSTownBooking produces
            // for its own BadTownId result.
            case AvatarTownLoginVisitResult.BadTownId:
                systemResult = new SystemResult(SystemResultCode.TS_BadTownId);
                break;
            case AvatarTownLoginVisitResult.BadTownPermit:
                systemResult = new SystemResult(SystemResultCode.TS_BadTownPermit);
                break;
            case AvatarTownLoginVisitResult.BadBooking:
                systemResult = new SystemResult(SystemResultCode.TS_BadBooking);
                break;
            case AvatarTownLoginVisitResult.BadAvatarLevel:
                systemResult = new SystemResult(SystemResultCode.TS_BadAvatarLevel);
                break;
            case AvatarTownLoginVisitResult.BadChatChannelRef:
                systemResult = new SystemResult(SystemResultCode.TS_BadChatChannelRef);
                break;
            case AvatarTownLoginVisitResult.BadUiLangCode:
                systemResult = new SystemResult(SystemResultCode.TS_BadUiLangCode);
                break;
            case AvatarTownLoginVisitResult.BadTownVisitLevelLimit:
                systemResult = new SystemResult(SystemResultCode.TS_BadTownVisitLevelLimit);
                break;

            default:
                Debug.Log(po.Result);
                systemResult = new SystemResult(SystemResultCode.UnknownResult);
                break;
        }

        SysJobManager.Instance.Enqueue(() => { UIManager.Instance.ProcessSystemResult(systemResult); });
    }

    /// <summary>
    /// Maps AvatarRegisterAck results onto the TS_New_ family of codes, which is kept apart from
    /// the other TS_ results. For example, BadUiLangCode here becomes TS_New_BadUiLangCode, whereas
    /// OnAvatarTownLoginVisit turns its BadUiLangCode into TS_BadUiLangCode.
    /// </summary>
    public static void OnAvatarRegister(AvatarRegisterAck po)
    {
        SystemResult systemResult = null;
        switch (po.Result)
        {
            case AvatarRegisterResult.BadAvatarId:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadAvatarId);
                break;
            case AvatarRegisterResult.BadAvatarMaker:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadAvatarMaker);
                break;
            case AvatarRegisterResult.BadHairColorRef:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadHairColorRef);
                break;
            case AvatarRegisterResult.BadHairRef:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadHairRef);
                break;
            case AvatarRegisterResult.BadOutfit:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadOutfit);
                break;
            case AvatarRegisterResult.DuplicatedAvatarId:
                systemResult = new SystemResult(SystemResultCode.TS_New_DuplicatedAvatarId);
                break;
            case AvatarRegisterResult.BadSkinColorRef:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadSkinColorRef);
                break;
            case AvatarRegisterResult.BadBodyRef:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadBodyRef);
                break;
            case AvatarRegisterResult.BadFaceRef:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadFaceRef);
                break;
            case AvatarRegisterResult.BadBodyGender:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadBodyGender);
                break;
            case AvatarRegisterResult.BadFaceGender:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadFaceGender);
                break;
            case AvatarRegisterResult.BadHairGender:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadHairGender);
                break;
            case AvatarRegisterResult.BadUiLangCode:
                systemResult = new SystemResult(SystemResultCode.TS_New_BadUiLangCode);
                break;

            // As in the other typed ack methods, an unlisted value is logged with Debug.Log and
            // mapped to UnknownResult.
            default:
                Debug.Log(po.Result);
                systemResult = new SystemResult(SystemResultCode.UnknownResult);
                break;
        }

        // This is the same single UI job as the other ack handlers, with systemResult captured
        // after the switch has set it.
        SysJobManager.Instance.Enqueue(() => { UIManager.Instance.ProcessSystemResult(systemResult); });
    }
    #endregion

    #region Notify

    /// <summary>
    /// Registers each change-notification handler. Every handler casts payload to its type and
    /// pushes work through JobHelper rather than touching the scene itself. Most of them use
    /// PushTownIf, with a list from the notification as the guard value.
    /// </summary>
    static void InitializeNotifyHandlers()
    {
        NetworkManager networkManager = NetworkManager.Instance;

        networkManager.MessageHandlers[typeof(PondFishingNoti)] = OnPondFishing;
        networkManager.MessageHandlers[typeof(ShopChangeNoti)] = OnShopChange;
        networkManager.MessageHandlers[typeof(SlotBuildingChangeNoti)] = OnSlotBuildingChange;
        networkManager.MessageHandlers[typeof(WareHouseChangeNoti)] = OnWareHouseChange;
        networkManager.MessageHandlers[typeof(RaftChangeNoti)] = OnRaftChange;
        networkManager.MessageHandlers[typeof(OutfitChangeNoti)] = OnOutfitChange;
        networkManager.MessageHandlers[typeof(RoadShopChangeNoti)] = OnRoadShopChange;
        networkManager.MessageHandlers[typeof(LivestockChangeNoti)] = OnLivestockChange;
        networkManager.MessageHandlers[typeof(SiteChangeNoti)] = OnSiteChange;
        networkManager.MessageHandlers[typeof(FarmChangeNoti)] = OnFarmChange;
        networkManager.MessageHandlers[typeof(RanchChangeNoti)] = OnRanchChange;
        networkManager.MessageHandlers[typeof(HouseChangeNoti)] = OnHouseChange;
        networkManager.MessageHandlers[typeof(LinoleumChangeNoti)] = OnLinoleumChange;
        networkManager.MessageHandlers[typeof(WallPaperChangeNoti)] = OnWallpaperChange;
        networkManager.MessageHandlers[typeof(PartitionChangeNoti)] = OnPartitionChange;
        networkManager.MessageHandlers[typeof(FieldDecoChangeNoti)] = OnFieldDecoChange;
        // ShopChangeItemUpdate is keyed by its own type in the same table. Its handler guards on
        // ItemList instead of a change list.
        networkManager.MessageHandlers[typeof(ShopChangeItemUpdate)] = OnShopChangeItemUpdate;
        networkManager.MessageHandlers[typeof(TreeChangeNoti)] = OnTreeChange;
        networkManager.MessageHandlers[typeof(LetterChangeNoti)] = OnLetterChange;
        networkManager.MessageHandlers[typeof(FactoryChangeNoti)] = OnFactoryChange;
        networkManager.MessageHandlers[typeof(TimeCheckNoti)] = OnTimeCheck;
        networkManager.MessageHandlers[typeof(DwellerChangeNoti)] = OnDwellerChange;
        networkManager.MessageHandlers[typeof(DecoItemChangeNoti)] = OnDecoItemChange;
        networkManager.MessageHandlers[typeof(ChatChangeNoti)] = OnChatChange;
        networkManager.MessageHandlers[typeof(GachaChangeNoti)] = OnGachaChange;
        networkManager.MessageHandlers[typeof(AquariumChangeNoti)] = OnAquariumChange;
        networkManager.MessageHandlers[typeof(BeautyShopChangeNoti)] = OnBeautyShopChange;
        networkManager.MessageHandlers[typeof(DwellerActionChangeNoti)] = OnDwellerActionChange;
        networkManager.MessageHandlers[typeof(OneToOneChatChangeNoti)] = OnOneToOneChatChange;
        // The handlers for RealTimeNoticeChangeNoti and MaintenanceChangeNoti do not use
        // PushTownIf. Each checks its list for null itself and then calls JobHelper.Push.
        networkManager.MessageHandlers[typeof(RealTimeNoticeChangeNoti)] = OnRealTimeNoticeChange;
        networkManager.MessageHandlers[typeof(TownChangeNoti)] = OnTownChangeChange;
        networkManager.MessageHandlers[typeof(MaintenanceChangeNoti)] = OnMaintenanceChange;
        networkManager.MessageHandlers[typeof(PackageChangeNoti)] = OnPackageChange;

        networkManager.MessageHandlers[typeof(PosyChangeNoti)] = OnPosyChange;
        networkManager.MessageHandlers[typeof(SpecialtyMakerChangeNoti)] = OnSpecialtyMakerChange;
        networkManager.MessageHandlers[typeof(NamePlateChangeNoti)] = OnNamePlateChange;
        networkManager.MessageHandlers[typeof(FacilityChangeNoti)] = OnFacilityChange;
        networkManager.MessageHandlers[typeof(BoatChangeNoti)] = OnBoatChange;
    }

    /// <summary>
    /// This is the pattern most notification handlers follow: cast the payload, then call
    /// JobHelper.PushTownIf with the change list first and a job built by Jobs from that list
    /// second. C# evaluates both arguments before PushTownIf runs. So whatever PushTownIf decides
    /// from the list, the Jobs call has already been made.
    /// </summary>
    static void OnPondFishing(object payload, object userData)
    {
        PondFishingNoti po = (PondFishingNoti)payload;
        // The extra true argument is passed through as given. OnDecoItemChange passes the same
        // literal to its own Jobs call.
        JobHelper.PushTownIf(po.PondFishingContestChangeList, Jobs.ApplyPondFishingContestChange(po.PondFishingContestChangeList, true));
    }

    static void OnShopChange(object payload, object userData)
    {
        ShopChangeNoti po = (ShopChangeNoti)payload;
        JobHelper.PushTownIf(po.ShopChangeList, Jobs.ApplyShopChange(po.ShopChangeList));
    }

    static void OnSlotBuildingChange(object payload, object userData)
    {
        SlotBuildingChangeNoti po = (SlotBuildingChangeNoti)payload;
        JobHelper.PushTownIf(po.SlotBuildingChangeList, Jobs.ApplySlotBuildingChange(po.SlotBuildingChangeList));
    }

    static void OnWareHouseChange(object payload, object userData)
    {
        WareHouseChangeNoti po = (WareHouseChangeNoti)payload;
        JobHelper.PushTownIf(po.WareHouseChangeList, Jobs.ApplyWareHouseChange(po.WareHouseChangeList));
    }

    static void OnRaftChange(object payload, object userData)
    {
        RaftChangeNoti po = (RaftChangeNoti)payload;
        JobHelper.PushTownIf(po.RaftChangeList, Jobs.ApplyRaftChange(po.RaftChangeList));
    }

    static void OnOutfitChange(object payload, object userData)
    {
        OutfitChangeNoti po = (OutfitChangeNoti)payload;
        // Outfit changes also pass po.AvatarId into the job. The guard still looks only at
        // OutfitChangeList.
        JobHelper.PushTownIf(po.OutfitChangeList, Jobs.SyncOutfitChange(po.AvatarId, po.OutfitChangeList));
    }

    static void OnRoadShopChange(object payload, object userData)
    {
        RoadShopChangeNoti po = (RoadShopChangeNoti)payload;
        JobHelper.PushTownIf(po.RoadShopChangeList, Jobs.ApplyRoadShopChange(po.RoadShopChangeList));
    }

    static void OnLivestockChange(object payload, object userData)
    {
        LivestockChangeNoti po = (LivestockChangeNoti)payload;
        JobHelper.PushTownIf(po.LivestockChangeList, Jobs.ApplyLivestockChanges(po.LivestockChangeList));
    }

    static void OnSiteChange(object payload, object userData)
    {
        SiteChangeNoti po = (SiteChangeNoti)payload;
        JobHelper.PushTownIf(po.SiteChangeList, Jobs.ApplySiteChange(po.SiteChangeList));
    }

    static void OnFarmChange(object payload, object userData)
    {
        FarmChangeNoti po = (FarmChangeNoti)payload;
        JobHelper.PushTownIf(po.FarmChangeList, Jobs.ApplyFarmChange(po.FarmChangeList));
    }

    static void OnRanchChange(object payload, object userData)
    {
        RanchChangeNoti po = (RanchChangeNoti)payload;
        JobHelper.PushTownIf(po.RanchChangeList, Jobs.ApplyRanchChange(po.RanchChangeList));
    }

    static void OnHouseChange(object payload, object userData)
    {
        HouseChangeNoti po = (HouseChangeNoti)payload;
        JobHelper.PushTownIf(po.HouseChangeList, Jobs.ApplyHouseChange(po.HouseChangeList));
    }

    static void OnLinoleumChange(object payload, object userData)
    {
        LinoleumChangeNoti po = (LinoleumChangeNoti)payload;
        JobHelper.PushTownIf(po.LinoleumChangeList, Jobs.ApplyLinoleumChange(po.LinoleumChangeList));
    }

    static void OnWallpaperChange(object payload, object userData)
    {
        WallPaperChangeNoti po = (WallPaperChangeNoti)payload;
        JobHelper.PushTownIf(po.WallPaperChangeList, Jobs.ApplyWallpaperChange(po.WallPaperChangeList));
    }

    static void OnPartitionChange(object payload, object userData)
    {
        PartitionChangeNoti po = (PartitionChangeNoti)payload;
        JobHelper.PushTownIf(po.PartitionChangeList, Jobs.ApplyPartitionChange(po.PartitionChangeList));
    }

    /// <summary>
    /// Unlike its neighbours, the job built here takes three values from the notification: ShopNo,
    /// ItemList and ItemExpireAt.
    /// </summary>
    static void OnShopChangeItemUpdate(object payload, object userData)
    {
        ShopChangeItemUpdate po = (ShopChangeItemUpdate)payload;
        // The guard checks ItemList, but ShopNo and ItemExpireAt are passed along with it. A
        // missing item list therefore also drops any expiry update.
        JobHelper.PushTownIf(po.ItemList, Jobs.ApplyMarketDisplayItems(po.ShopNo, po.ItemList, po.ItemExpireAt));
    }

    static void OnFieldDecoChange(object payload, object userData)
    {
        FieldDecoChangeNoti po = (FieldDecoChangeNoti)payload;
        JobHelper.PushTownIf(po.FieldDecoChangeList, Jobs.ApplyFieldDecoChange(po.FieldDecoChangeList));
    }

    static void OnTreeChange(object payload, object userData)
    {
        TreeChangeNoti po = (TreeChangeNoti)payload;
        JobHelper.PushTownIf(po.TreeChangeList, Jobs.ApplyTreeChange(po.TreeChangeList));
    }

    static void OnLetterChange(object payload, object userData)
    {
        LetterChangeNoti po = (LetterChangeNoti)payload;
        JobHelper.PushTownIf(po.LetterChangeList, Jobs.ApplyLetterChange(po.LetterChangeList));
    }

    static void OnFactoryChange(object payload, object userData)
    {
        FactoryChangeNoti po = (FactoryChangeNoti)payload;
        JobHelper.PushTownIf(po.FactoryChangeList, Jobs.ApplyFactoryChange(po.FactoryChangeList));
    }

    static void OnTimeCheck(object payload, object userData)
    {
        TimeCheckNoti po = (TimeCheckNoti)payload;

        JobHelper.Push(() =>
        {
        });
    }

    static void OnDwellerChange(object payload, object userData)
    {
        DwellerChangeNoti po = (DwellerChangeNoti)payload;
        JobHelper.PushTownIf(po.DwellerChangeList, Jobs.ApplyDwellerChanges(po.DwellerChangeList));
    }

    static void OnDecoItemChange(object payload, object userData)
    {
        DecoItemChangeNoti po = (DecoItemChangeNoti)payload;
        JobHelper.PushTownIf(po.DecoItemChangeList, Jobs.ApplyDecoItemChange(po.DecoItemChangeList, true));
    }

    static void OnChatChange(object payload, object userData)
    {
        ChatChangeNoti po = (ChatChangeNoti)payload;
        // GameManager.CurrentTownScenePhase is read as the handler runs, while the argument is
        // evaluated, and not when the job runs. If the phase changes in between, the job works
        // with the value seen here.
        JobHelper.PushTownIf(po.ChatChangeList, Jobs.ApplyChatChanges(GameManager.CurrentTownScenePhase, po.ChatChangeList));
    }

    static void OnGachaChange(object payload, object userData)
    {
        GachaChangeNoti po = (GachaChangeNoti)payload;
        // Gacha passes the whole notification as the guard value instead of one of its lists. The
        // guard therefore sees only po itself, and po comes from casting payload directly, so it
        // is null only when payload was null. The scene phase is captured when the handler runs,
        // as in OnChatChange.
        JobHelper.PushTownIf(po, Jobs.ApplyGachaChangeNoti(GameManager.CurrentTownScenePhase, po));
    }

    static void OnAquariumChange(object payload, object userData)
    {
        AquariumChangeNoti po = (AquariumChangeNoti)payload;
        JobHelper.PushTownIf(po.AquariumChangeList, Jobs.ApplyAquariumChange(po.AquariumChangeList));
    }

    static void OnBeautyShopChange(object payload, object userData)
    {
        BeautyShopChangeNoti po = (BeautyShopChangeNoti)payload;
        JobHelper.PushTownIf(po.BeautyShopChangeList, Jobs.ApplyBeautyShopChange(po.BeautyShopChangeList));
    }

    static void OnDwellerActionChange(object payload, object userData)
    {
        DwellerActionChangeNoti po = (DwellerActionChangeNoti)payload;
        JobHelper.PushTownIf(po.DwellerActionChangeList, Jobs.ApplyDwellerActionChanges(po.DwellerActionChangeList));
    }

    static void OnOneToOneChatChange(object payload, object userData)
    {
        OneToOneChatChangeNoti po = (OneToOneChatChangeNoti)payload;
        JobHelper.PushTownIf(po.OneToOneChatChangeList, Jobs.ApplyOneToOneChatChanges(po.OneToOneChatChangeList));
    }

    static void OnRealTimeNoticeChange(object payload, object userData)
    {
        RealTimeNoticeChangeNoti po = (RealTimeNoticeChangeNoti)payload;
        // Here the Jobs call is made only inside the if. So, unlike the PushTownIf handlers, a
        // null list builds no job at all, and the job goes through JobHelper.Push instead of the
        // Town variant.
        if (po.RealTimeNoticeChangeList != null)
        {
            JobHelper.Push(Jobs.ApplyRealTimeNoticeChanges(po.RealTimeNoticeChangeList));
        }
    }

    static void OnTownChangeChange(object payload, object userData)
    {
        TownChangeNoti po = (TownChangeNoti)payload;
        JobHelper.PushTownIf(po.TownChangeList, Jobs.ApplyTownNameChange(po.TownChangeList));
    }

    static void OnMaintenanceChange(object payload, object userData)
    {
        MaintenanceChangeNoti po = (MaintenanceChangeNoti)payload;
        // Maintenance changes follow the same explicit null check and plain JobHelper.Push as
        // real-time notices. A null MaintenanceChangeList therefore creates no job.
        if (po.MaintenanceChangeList != null)
        {
            JobHelper.Push(Jobs.ApplyMaintenanceChange(po.MaintenanceChangeList));
        }
    }

    static void OnPackageChange(object payload, object userData)
    {
        PackageChangeNoti po = (PackageChangeNoti)payload;
        JobHelper.PushTownIf(po.PackageChangeList, Jobs.ApplyPackageChange(po.PackageChangeList));
    }

    static void OnPosyChange(object payload, object userData)
    {
        PosyChangeNoti po = (PosyChangeNoti)payload;
        // Posy changes also capture the current town scene phase while the arguments are
        // evaluated, like chat and gacha.
        JobHelper.PushTownIf(po.PosyChangeList, Jobs.ApplyPosyChange(GameManager.CurrentTownScenePhase, po.PosyChangeList));
    }

    static void OnSpecialtyMakerChange(object payload, object userData)
    {
        SpecialtyMakerChangeNoti po = (SpecialtyMakerChangeNoti)payload;
        JobHelper.PushTownIf(po.SpecialtyMakerChangeList, Jobs.ApplySpecialtyMakerChange(po.SpecialtyMakerChangeList));
    }

    static void OnNamePlateChange(object payload, object userData)
    {
        NamePlateChangeNoti po = (NamePlateChangeNoti)payload;
        JobHelper.PushTownIf(po.NamePlateChangeList, Jobs.ApplyNamePlateChange(po.NamePlateChangeList));
    }

    static void OnFacilityChange(object payload, object userData)
    {
        FacilityChangeNoti po = (FacilityChangeNoti)payload;
        JobHelper.PushTownIf(po.FacilityChangeList, Jobs.ApplyFacilityChange(po.FacilityChangeList));
    }

    static void OnBoatChange(object payload, object userData)
    {
        BoatChangeNoti po = (BoatChangeNoti)payload;
        // BoatChangeList goes to Jobs.ApplyTownBoatChange, and the guard is the same list.
        JobHelper.PushTownIf(po.BoatChangeList, Jobs.ApplyTownBoatChange(po.BoatChangeList));
    }


    #endregion

    #region P2P

    /// <summary>
    /// Registers handlers for routed peer messages. The two position handlers read a
    /// Nettention.Proud.HostID from userData. The emotion handler and the actor-based handlers find
    /// an avatar through AvatarManager, and the two dice handlers find a prop controller. All of
    /// them defer that work into a JobHelper job.
    /// </summary>
    static void InitializeP2PHandlers()
    {
        NetworkManager networkManager = NetworkManager.Instance;

        networkManager.MessageHandlers[typeof(PositionSpawnRoute)] = OnRoutePositionSpawn;
        networkManager.MessageHandlers[typeof(PositionMoveRoute)] = OnRoutePositionMove;
        networkManager.MessageHandlers[typeof(EmotionRoute)] = OnRouteEmotion;

        networkManager.MessageHandlers[typeof(FurnitureSitRoute)] = OnRouteFurnitureSit;
        networkManager.MessageHandlers[typeof(FieldDecoSitRoute)] = OnRouteFieldDecoSit;
        networkManager.MessageHandlers[typeof(UnsitRoute)] = OnRouteUnsit;
        networkManager.MessageHandlers[typeof(FurnitureLieRoute)] = OnRouteFurnitureLie;
        networkManager.MessageHandlers[typeof(FieldDecoLieRoute)] = OnRouteFieldDecoLie;
        networkManager.MessageHandlers[typeof(UnlieRoute)] = OnRouteUnlie;
        networkManager.MessageHandlers[typeof(FurniturePlayRoute)] = OnRouteFurniturePlay;
        networkManager.MessageHandlers[typeof(FieldDecoPlayRoute)] = OnRouteFieldDecoPlay;
        networkManager.MessageHandlers[typeof(UnplayRoute)] = OnRouteUnplay;

        networkManager.MessageHandlers[typeof(FurnitureDiceRoute)] = OnRouteFurnitureDice;
        networkManager.MessageHandlers[typeof(FieldDecoDiceRoute)] = OnRouteFieldDecoDice;
        networkManager.MessageHandlers[typeof(PondFishingRoute)] = OnRoutePondFishing;
        networkManager.MessageHandlers[typeof(UpdateStateRoute)] = OnRouteUpdateState;
    }

    /// <summary>
    /// userData is cast to Nettention.Proud.HostID. This handler therefore needs the network layer
    /// to pass a HostID as userData for this message type; any other object there throws
    /// InvalidCastException.
    /// </summary>
    static void OnRoutePositionSpawn(object payload, object userData)
    {
        PositionSpawnRoute po = (PositionSpawnRoute)payload;
        Nettention.Proud.HostID hostId = (Nettention.Proud.HostID)userData;

        // Jobs.SyncAvatarSpawn is called here with hostId and the route, and its result is pushed.
        // Any avatar work inside it belongs to the job JobHelper runs later.
        JobHelper.Push(Jobs.SyncAvatarSpawn(hostId, po));
    }

    static void OnRoutePositionMove(object payload, object userData)
    {
        PositionMoveRoute po = (PositionMoveRoute)payload;
        Nettention.Proud.HostID hostId = (Nettention.Proud.HostID)userData;

        // Moves take the same path as spawns, with the same HostID requirement on userData.
        JobHelper.Push(Jobs.SyncAvatarMove(hostId, po));
    }

    /// <summary>
    /// Every check happens inside the pushed job, so the local avatar id and the avatar lookup
    /// reflect state when the job runs, not when the route arrived.
    /// </summary>
    static void OnRouteEmotion(object payload, object userData)
    {
        EmotionRoute po = (EmotionRoute)payload;

        JobHelper.Push(() =>
        {
            // The route is ignored when its ActorId equals DataManager.Instance.GetMyAvatarID().
            // Only emotions from other actors reach SyncEmotion here.
            if (po.ActorId != DataManager.Instance.GetMyAvatarID())
            {
                AvatarData data;
                // This stays null when no avatar is found for ActeeID. SyncEmotion is then still
                // called, with a null character, rather than being skipped.
                CharacterBase character = null;
                if (AvatarManager.Instance.TryGetAvatar(po.ActeeID, out data))
                {
                    character = data.Character;
                }

                // JobHelper.Run is called from inside the already pushed job, rather than pushing
                // a further job. The emotion row is looked up by po.EmotionRef in
                // BlueprintStorage.Instance.Tables.Emotion, and ActeePos is converted with
                // ToUnityVector2 before the call.
                JobHelper.Run(Jobs.SyncEmotion(po.ActorId, BlueprintStorage.Instance.Tables.Emotion[po.EmotionRef], po.Angle, character, po.ActeePos.ToUnityVector2(), true));
            }
        });
    }

    /// <summary>
    /// Sit, lie and play, their Unsit, Unlie and Unplay counterparts, pond fishing and state
    /// updates all share this body. Inside the job it looks up the actor and, if the actor has a
    /// Character, adds the route to that character's CharacterNetSyncPlayback under po.SyncId. A
    /// route for an unknown avatar, or for one without a Character, does nothing.
    /// </summary>
    static void OnRouteFurnitureSit(object payload, object userData)
    {
        FurnitureSitRoute po = payload as FurnitureSitRoute;

        JobHelper.Push(() =>
        {
            // The lookup runs inside the job, so it sees the avatars present when the job runs,
            // not those present when the message arrived.
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                // The route is handed over together with its SyncId. This class never reads the
                // route's other fields; the playback component receives the whole route object.
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    /// <summary>
    /// Field-deco sitting takes the same path as furniture sitting; only the route type differs.
    /// </summary>
    static void OnRouteFieldDecoSit(object payload, object userData)
    {
        FieldDecoSitRoute po = payload as FieldDecoSitRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    /// <summary>
    /// Unsit routes go to the same playback component as the sit routes.
    /// </summary>
    static void OnRouteUnsit(object payload, object userData)
    {
        UnsitRoute po = payload as UnsitRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    /// <summary>
    /// Furniture lying uses the shared actor lookup and playback handoff described for furniture
    /// sitting.
    /// </summary>
    static void OnRouteFurnitureLie(object payload, object userData)
    {
        FurnitureLieRoute po = payload as FurnitureLieRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    static void OnRouteFieldDecoLie(object payload, object userData)
    {
        FieldDecoLieRoute po = payload as FieldDecoLieRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
   }

    /// <summary>
    /// Unlie is handed over the same way, keyed by its own SyncId.
    /// </summary>
    static void OnRouteUnlie(object payload, object userData)
    {
        UnlieRoute po = payload as UnlieRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    /// <summary>
    /// Furniture play, field-deco play and unplay repeat the shared actor lookup and playback
    /// handoff.
    /// </summary>
    static void OnRouteFurniturePlay(object payload, object userData)
    {
        FurniturePlayRoute po = payload as FurniturePlayRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    static void OnRouteFieldDecoPlay(object payload, object userData)
    {
        FieldDecoPlayRoute po = payload as FieldDecoPlayRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    static void OnRouteUnplay(object payload, object userData)
    {
        UnplayRoute po = payload as UnplayRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    /// <summary>
    /// Dice routes target a prop instead of an avatar, so there is no actor lookup. The job finds
    /// the prop's controller and plays the number carried by the route.
    /// </summary>
    static void OnRouteFurnitureDice(object payload, object userData)
    {
        FurnitureDiceRoute po = payload as FurnitureDiceRoute;

        JobHelper.Push(() =>
        {
            // Furniture is found through an InstanceID built from IdentifierType.Furniture and
            // po.FurnitureId. The field-deco dice handler passes po.FieldDecoId straight to
            // FindController instead.
            FurnitureController controller = FurnitureManager.Instance.FindController(new InstanceID(IdentifierType.Furniture, po.FurnitureId));
            if (controller != null)
            {
                // Unity's GetComponentInChildren also checks the controller's own GameObject, and
                // only active objects. A missing controller or a missing TraitPropFXDice skips the
                // roll with no other effect.
                TraitPropFXDice prop = controller.GetGameObject().GetComponentInChildren<TraitPropFXDice>();
                if (prop != null)
                {
                    // The number comes from the route as sent, so the roll is played with
                    // po.Number instead of a number chosen on this client.
                    prop.Play(po.Number);
                }
            }
        });
    }

    static void OnRouteFieldDecoDice(object payload, object userData)
    {
        FieldDecoDiceRoute po = payload as FieldDecoDiceRoute;

        JobHelper.Push(() =>
       {
            // Field decorations are looked up by their raw id. From here on, the steps match the
            // furniture dice handler: check the controller, check the dice component, then play.
            FieldDecoController controller = FieldDecoManager.Instance.FindController(po.FieldDecoId);
            if (controller != null)
            {
                TraitPropFXDice prop = controller.GetGameObject().GetComponentInChildren<TraitPropFXDice>();
                if (prop != null)
                {
                    prop.Play(po.Number);
                }
            }
        });
    }

    /// <summary>
    /// Pond fishing by a peer uses the same actor lookup and CharacterNetSyncPlayback handoff as
    /// sitting and lying. It is not handled through the PondFishingNoti path.
    /// </summary>
    static void OnRoutePondFishing(object payload, object userData)
    {
        PondFishingRoute po = payload as PondFishingRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }

    /// <summary>
    /// State updates are also given to the playback component under their SyncId. A route for an
    /// actor that is missing when the job runs does nothing.
    /// </summary>
    static void OnRouteUpdateState(object payload, object userData)
    {
        UpdateStateRoute po = payload as UpdateStateRoute;

        JobHelper.Push(() =>
        {
            var data = AvatarManager.Instance.GetAvatar(po.ActorId);
            if (data != null && data.Character != null)
            {
                CharacterNetSyncPlayback syncPlayback = data.Character.GetComponent<CharacterNetSyncPlayback>();
                syncPlayback.Add(po.SyncId, po);
            }
        });
    }
    #endregion
}
