/*
 * Declares result codes and state values as plain enums, where value 0 is usually the success or
 * starting case. Several result enums give two names to 0, for example Succeed, Success and OK, so
 * those names compare equal. For duplicated values, Enum.ToString may return either name. Because
 * default(T) of any enum is 0, an unset field of one of these types reads as its first member.
 */
namespace QuavaRix
{
    public enum AchievementResult
    {
        Success = 0,
    }

    /// <summary>
    /// A default-initialized AchievementState is Complete, not some "none" value, because Complete
    /// has the number 0.
    /// </summary>
    public enum AchievementState
    {
        Complete = 0,
        Closed = 1,
    }

    public enum AdvertResult
    {
        Success = 0,
    }

    public enum AnimalResult
    {
        Success = 0,
    }

    /// <summary>
    /// Failure codes start at 1, so any nonzero value means the request did not succeed.
    /// </summary>
    public enum AquariumResult
    {
        Success = 0,
        OverflowRiverFishTank = 1,
        OverflowSeaFishTank = 2,
        UnderflowCrystal = 3,
    }

    /// <summary>
    /// A field that was never set reads as Build, which is the 0 member.
    /// </summary>
    public enum AquariumState
    {
        Build = 0,
        Normal = 1,
        Abandoned = 2,
    }

    public enum ArtifactResult
    {
        Success = 0,
    }

    public enum AttendanceResult
    {
        OK = 0,
    }

    public enum AvatarGreetingChangeResult
    {
        Success = 0,
    }

    public enum AvatarPreferenceUpdateResult
    {
        Success = 0,
    }

    /// <summary>
    /// None is 0, so the default means no random choice of type.
    /// </summary>
    public enum AvatarRegisterRandomType
    {
        None = 0,
        Outfit = 1,
    }

    /// <summary>
    /// Succeed and Success are both 0. The comparison AvatarRegisterResult.Succeed ==
    /// AvatarRegisterResult.Success is true.
    /// </summary>
    public enum AvatarRegisterResult
    {
        Succeed = 0,
        Success = 0,
        BadAvatarId = 1,
        BadAvatarMaker = 2,
        BadBodyGender = 3,
        BadBodyRef = 4,
        BadFaceGender = 5,
        BadFaceRef = 6,
        BadHairColorRef = 7,
        BadHairGender = 8,
        BadHairRef = 9,
        BadOutfit = 10,
        BadSkinColorRef = 11,
        BadUiLangCode = 12,
        DuplicatedAvatarId = 13,
    }

    public enum AvatarRelation
    {
        None = 0,
        Friend = 1,
        Follower = 2,
    }

    /// <summary>
    /// Here OK and Succeed share 0. The failure codes run from 1 to 8 with no gaps.
    /// </summary>
    public enum AvatarTownLoginVisitResult
    {
        Succeed = 0,
        OK = 0,
        BadAvatarId = 1,
        BadTownId = 2,
        BadTownPermit = 3,
        BadBooking = 4,
        BadAvatarLevel = 5,
        BadChatChannelRef = 6,
        BadUiLangCode = 7,
        BadTownVisitLevelLimit = 8,
    }

    public enum AvatarUnregisterResult
    {
        Succeed = 0,
    }

    public enum BarnResult
    {
        Success = 0,
        UnderflowCrystal = 1,
    }

    public enum BeautyShopResult
    {
        Success = 0,
    }

    /// <summary>
    /// WAIT_FOR_BUILD is 0, so a default value means waiting for build, not Normal.
    /// </summary>
    public enum BeautyShopState
    {
        WAIT_FOR_BUILD = 0,
        Normal = 1,
    }

    public enum BingoBoxState
    {
        Closed = 0,
        Opened = 1,
        Rewarded = 2,
    }

    public enum BingoResult
    {
        Success = 0,
    }

    public enum BoardOrderItemState
    {
        Requested = 0,
        WaitForCollectReward = 1,
    }

    public enum BoardOrderResult
    {
        Success = 0,
        UnderflowCrystal = 1,
    }

    public enum BoatBoxHelpState
    {
        None = 0,
        NeedHelp = 1,
    }

    /// <summary>
    /// The default, 0, is Opened. BingoBoxState uses the opposite numbering, with Closed as 0.
    /// </summary>
    public enum BoatBoxState
    {
        Opened = 0,
        Closed = 1,
    }

    /// <summary>
    /// OK and Success are aliases for 0. UnderflowMoney is the only failure code.
    /// </summary>
    public enum BoatResult
    {
        Success = 0,
        OK = 0,
        UnderflowMoney = 1,
    }

    public enum BoatState
    {
        Supplying = 0,
        SupplyDone = 1,
    }

    public enum ChanceShopResult
    {
        Success = 0,
        AlreadyBuyChanceShop = 1,
        AlreadyExpired = 2,
        AlreadyOpenChanceShop = 3,
        AlreadyOpenOtherChanceShop = 4,
    }

    public enum ChatGroupState
    {
        Off = 0,
        On = 1,
    }

    public enum ChatResult
    {
        Success = 0,
    }

    public enum ClothBagResult
    {
        Success = 0,
    }

    public enum ClothCabinetResult
    {
        Success = 0,
    }

    public enum ClothCollectionRewardCollectResult
    {
        Success = 0,
    }

    /// <summary>
    /// Unknown is 0, so an unassigned mode reads as Unknown rather than GameStart.
    /// </summary>
    public enum ConnectionMode
    {
        Unknown = 0,
        GameStart = 1,
        AfterRegister = 2,
        ForTownVisit = 3,
        ConnectionLoss = 4,
    }

    public enum CouponResult
    {
        Success = 0,
        BadCode = 1,
        ExpiredCode = 2,
        AlreadyRewardedPack = 3,
        UnderflowRemainCount = 4,
    }

    /// <summary>
    /// Codes that share names with ESEntryPointResult do not share numbers. BadMarketType is 2 here
    /// but 3 there. Convert between the two enums by name, not by casting the number.
    /// </summary>
    public enum DSAccountAuthResult
    {
        Succeed = 0,
        OK = 0,
        UnderMaintenance = 1,
        BadMarketType = 2,
        BadClientVersion = 3,
        BadProtocolVersion = 4,
        BadAssetBundleVersion = 5,
        BadRevision = 6,
        BadClientInfo = 7,
        BadAvatarId = 8,
        DuplicatedSession = 9,
        BannedAccount = 10,
        BadDeviceCountryCode = 11,
        BadMccCountryCode = 12,
        BadIpCountryCode = 13,
        BadDeviceLangCode = 14,
    }

    public enum DSTownBookingResult
    {
        Succeed = 0,
        OK = 0,
        CannotFindTownServer = 1,
        BadTownId = 2,
        OverflowBooking = 3,
        DuplicatedBooking = 4,
        BannedBooking = 5,
    }

    /// <summary>
    /// This enum has no named members. Only casts, such as (DeviceType)0, produce values of it.
    /// </summary>
    public enum DeviceType
    {
    }

    public enum DwellerActionResult
    {
        OK = 0,
        BadDwellerOrderState = 1,
    }

    public enum DwellerActionState
    {
        Idle = 0,
        Running = 1,
    }

    public enum DwellerDwellerOrderResult
    {
        OK = 0,
    }

    public enum DwellerMissionResult
    {
        OK = 0,
        UnderflowStuff = 1,
    }

    public enum DwellerOrderResult
    {
        Success = 0,
    }

    public enum DwellerResult
    {
        Success = 0,
        OK = 0,
    }

    public enum ESEntryPointResult
    {
        OK = 0,
        UnderMaintenance = 1,
        CannotFindServer = 2,
        BadMarketType = 3,
        BadClientVersion = 4,
        BadProtocolVersion = 5,
        BadAssetBundleVersion = 6,
        BadRevision = 7,
        BadClientInfo = 8,
        BadAvatarId = 9,
        BadDeviceCountryCode = 10,
        BadMccCountryCode = 11,
        BadIpCountryCode = 12,
        BadDeviceLangCode = 13,
    }

    public enum EventQuestResult
    {
        OK = 0,
        BadEventQuestRef = 1,
        BadEventQuestState = 2,
        EventQuestTimeUp = 3,
    }

    /// <summary>
    /// Add is 0, so a default value reads as Add.
    /// </summary>
    public enum EventQuestState
    {
        Add = 0,
        Opened = 1,
        WaitForClose = 2,
        Closed = 3,
    }

    public enum FacebookResult
    {
        Success = 0,
    }

    public enum FacilityResult
    {
        Success = 0,
        UnderflowCrystal = 1,
    }

    /// <summary>
    /// Building is 1 here but 2 in FactoryState, which puts NONE at 0. The two cannot be cast into
    /// each other by number.
    /// </summary>
    public enum FacilityState
    {
        Wait_For_Build = 0,
        Building = 1,
        Normal = 2,
    }

    public enum FactoryProductState
    {
        Hold = 0,
    }

    public enum FactoryResult
    {
        Success = 0,
        AlreadyFinishProduct = 1,
        UnderflowCrystal = 2,
    }

    public enum FactoryState
    {
        NONE = 0,
        PreBuild = 1,
        Building = 2,
        Normal = 3,
    }

    public enum FameHallResult
    {
        Success = 0,
    }

    public enum FameResult
    {
        Success = 0,
    }

    public enum FarmResult
    {
        Success = 0,
        OverflowStorage = 1,
        UnderflowCrystal = 2,
    }

    public enum FishBookResult
    {
        Success = 0,
    }

    public enum LevelRewardCollectResult
    {
        Success = 0,
    }

    public enum OutfitBeautyReplaceResult
    {
        Success = 0,
    }

    /// <summary>
    /// Success, at 0, is the only named value.
    /// </summary>
    public enum Result
    {
        Success = 0,
    }

    public enum SiteOpenResult
    {
        Success = 0,
    }
}
