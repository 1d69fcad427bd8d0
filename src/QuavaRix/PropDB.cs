/*
 * Defines the numeric vocabulary shared across the QuavaRix namespace. Most enums here are
 * result-code enums, one per feature area. Each lists Success as 0 followed by failure reasons
 * numbered consecutively from 1. The rest are small state, type and direction enums. Every member
 * has an explicit value, so the number defines each code, not its position in the declaration.
 * Names repeat across enums with different numbers, so an integer only has meaning together with
 * the enum it came from. Two enums are bit flags, and several give one value two or three names.
 */
using System;

namespace QuavaRix
{
    /// <summary>
    /// Outcome codes 0 to 21. BadTownId is 9 here, 2 in FishingGradeResult and 1 in FriendResult,
    /// so never compare codes from different result enums by their integer value.
    /// </summary>
    public enum FishResult
    {
        /// <summary>
        /// Zero is also what default(FishResult) and an unassigned field of this type hold. An
        /// uninitialised result therefore reads as Success rather than as a failure. The same holds
        /// for every result enum below that puts Success at 0.
        /// </summary>
        Success = 0,
        AlreadyFeed = 1,
        BadAquariumId = 2,
        BadAvatarLevel = 3,
        BadFishGrade = 4,
        BadFishNo = 5,
        BadFishRef = 6,
        BadFloatFishRatio = 7,
        BadFishingFloatRef = 8,
        BadTownId = 9,
        BadTownPermit = 10,
        NoFishInKeepnet = 11,
        NoFishReward = 12,
        OverflowFreshWaterFishTank = 13,
        OverflowKeepnet = 14,
        OverflowSeaFishTank = 15,
        OverflowStorage = 16,
        UnderflowKeepnet = 17,
        UnderflowFishingFloat = 18,
        BadFishGradeRef = 19,
        BadFishSize = 20,
        /// <summary>
        /// Casting an integer outside 0 to 21 to FishResult compiles and runs without error and
        /// yields a value with no name. For example, (FishResult)22 prints as "22". Enum.IsDefined
        /// is the check that rejects it.
        /// </summary>
        OverflowStuffCapacity = 21,
    }

    /// <summary>
    /// Only three codes exist here. BadTownId is 2, not the 1 used by most other result enums.
    /// </summary>
    public enum FishingGradeResult
    {
        Success = 0,
        BadReward = 1,
        BadTownId = 2,
    }

    /// <summary>
    /// Codes run from 0 to 17. Nickname length is split into OverflowNicknameLength (9) and
    /// UnderflowNicknameLength (10), so the code tells the caller which bound was crossed.
    /// </summary>
    public enum FriendResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadFriendId = 3,
        DuplicatedFriend = 4,
        OverflowGameFriendCount = 5,
        BadPageNo = 6,
        BadAvatarLevel = 7,
        BadNickname = 8,
        OverflowNicknameLength = 9,
        UnderflowNicknameLength = 10,
        BadExipreAt = 11,
        BadBannedId = 12,
        OverflowFriendBannedCount = 13,
        BadFacebookFriendRewardData = 14,
        BadFacebookFriendRewardRef = 15,
        CannotCollectFacebookFriendReward = 16,
        BadAvatarId = 17,
    }
    /// <summary>
    /// Because of [Flags], values combine with |. The declared bits are 2, 4 and 16, leaving 1 and
    /// 8 unnamed. For example, RaftHelp | BoatHelp is 18 and its ToString is "RaftHelp, BoatHelp".
    /// All three together give 22.
    /// </summary>
    [System.Flags]
    public enum FriendState
    {
        /// <summary>
        /// None is 0, so HasFlag(FriendState.None) is true for every value. Test for "no flags set"
        /// with == None. Test one flag with (state &amp; FriendState.BoatHelp) != 0 or
        /// HasFlag(FriendState.BoatHelp).
        /// </summary>
        None = 0,
        RaftHelp = 2,
        SpecialtyMakerHand = 4,
        BoatHelp = 16,
    }

    /// <summary>
    /// NotCollectedAll (6) and AlreadyClosed (4) are separate codes, so a caller can tell an
    /// incomplete collection from one that was already finished.
    /// </summary>
    public enum FurnitureCollectionResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadCollectionRef = 3,
        AlreadyClosed = 4,
        BadCollectionItem = 5,
        NotCollectedAll = 6,
    }

    /// <summary>
    /// Codes 0 to 10. Crystal, furniture and money shortfalls each have their own Underflow code
    /// (5, 6, 8) rather than one shared code.
    /// </summary>
    public enum FurnitureResult
    {
        Success = 0,
        BadCrystalCost = 1,
        BadFurnitureItemId = 2,
        BadTownId = 3,
        BadTownPermit = 4,
        UnderflowCrystal = 5,
        UnderflowFurniture = 6,
        BadFurnitureRef = 7,
        UnderflowMoney = 8,
        BadHouseId = 9,
        OverflowMannequinCost = 10,
    }

    /// <summary>
    /// Opened is 0 here and in MissionBoxState, MissionState, RaftBoxState, RandomBoxState and
    /// TimeOrderBoxState. A newly defaulted value of any of these types is therefore Opened, not
    /// Closed.
    /// </summary>
    public enum GachaBoxState
    {
        Opened = 0,
        Closed = 1,
    }

    /// <summary>
    /// Two codes each name two possible causes: BadPickCountOrExpireDate (1) and
    /// UnderflowCrystalOrHeart (6). The number alone does not say which of the two applied.
    /// </summary>
    public enum GachaResult
    {
        Success = 0,
        BadPickCountOrExpireDate = 1,
        BadBoxNo = 2,
        BadGacha = 3,
        BadTownId = 4,
        BadTownPermit = 5,
        UnderflowCrystalOrHeart = 6,
        OverflowPickCount = 7,
        BadAvatarLevel = 8,
        BadGachaCostData = 9,
        BadTutorialPermit = 10,
        BadCostTicket = 11,
        UnderflowTicket = 12,
    }

    /// <summary>
    /// Codes 0 to 10. The numbering differs from GoalItemEventResult even where names match. For
    /// example, BadStep is 8 here and 7 there, and UnderflowGoalValue is 10 here and 8 there.
    /// </summary>
    public enum GoalAchieveEventResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        AlreadyBuyGoalAchieveEvent = 3,
        BadEventPeriod = 4,
        BadGoalAchieveEventRef = 5,
        BadGoalAchieveEventStep = 6,
        BadGoalAchieveEventObj = 7,
        BadStep = 8,
        ExpiredGoalAchieveEvent = 9,
        UnderflowGoalValue = 10,
    }

    public enum GoalItemEventResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadGoalItemEventId = 3,
        BadGoalItemEventRef = 4,
        BadGoalItemEventStep = 5,
        BadGoalItemEventObj = 6,
        BadStep = 7,
        UnderflowGoalValue = 8,
        BadEventPeriod = 9,
        AlreadyBuyGoalItemEvent = 10,
        BadCostMoney = 11,
        BadCostTicket = 12,
        BadSaleItemRef = 13,
    }

    /// <summary>
    /// Codes 0 to 8. HouseNotExist (7) is separate from BadHouseRef (4) and BadHouseGrade (5).
    /// </summary>
    public enum HouseResult
    {
        Success = 0,
        BadAvatarLevel = 1,
        BadTownId = 2,
        BadTownPermit = 3,
        BadHouseRef = 4,
        BadHouseGrade = 5,
        BadMaterialItem = 6,
        HouseNotExist = 7,
        UnderflowMaterial = 8,
    }

    /// <summary>
    /// LaboratoryResult gives 0 two names, and the failure codes run from 1 to 13.
    /// </summary>
    public enum LaboratoryResult
    {
        Success = 0,
        /// <summary>
        /// Ok is the same value as Success, and the two compare equal. Which of the two names
        /// Enum.ToString or a debugger shows for 0 is not fixed, so never branch on the name
        /// string. The alias is spelled Ok in LaboratoryResult, LivestockResult,
        /// NpcTownRoadShopResult, RoadShopResult and SkillResult, and OK in the other enums that
        /// have it.
        /// </summary>
        Ok = 0,
        BadLaboratoryGrade = 1,
        BadLaboratoryGroupRef = 2,
        BadLaboratoryRef = 3,
        BadAvatarLevel = 4,
        BadBuildingState = 5,
        BadBuildTime = 6,
        BadCrystalCost = 7,
        BadTownId = 8,
        BadTownPermit = 9,
        UnderflowCoin = 10,
        UnderflowCrystal = 11,
        UnderflowFieldPoint = 12,
        LaboratoryNotExsist = 13,
    }

    /// <summary>
    /// WaitForBuild is 0 and Normal is 1. RanchState and SlotBuildingState use the same layout, so
    /// a defaulted value of any of the three is WaitForBuild.
    /// </summary>
    public enum LaboratoryState
    {
        WaitForBuild = 0,
        Normal = 1,
    }

    /// <summary>
    /// Codes 0 to 13. Text problems are split into BadText (4), OverflowText (5) and
    /// BadUnicodeLength (13).
    /// </summary>
    public enum LetterResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadLetterNo = 3,
        BadText = 4,
        OverflowText = 5,
        UnderflowLetterPaper = 6,
        OverflowTownLetter = 7,
        UnderflowCrystal = 8,
        BadLetterState = 9,
        BadLetterPaperCount = 10,
        BadCrystalCost = 11,
        BadCrystalMatch = 12,
        BadUnicodeLength = 13,
    }

    /// <summary>
    /// Unread is 0, so a default LetterState is Unread. PackageState uses the same two names and
    /// numbers.
    /// </summary>
    public enum LetterState
    {
        Unread = 0,
        Read = 1,
    }

    public enum LevelChanceShopResult
    {
        Success = 0,
        BadPaymentRef = 1,
        BadTownId = 2,
        BadTownPermit = 3,
        AlreadyExpired = 4,
        AlreadyBuyLevelChanceShop = 5,
        BadAvatarLevel = 6,
        BadLevelChanceShopRef = 7,
        BadCostMoney = 8,
        BadCostTicket = 9,
        BadSaleItemRef = 10,
    }

    /// <summary>
    /// LinoleumResult, PartitionResult and WallPaperResult share names and numbers for codes 0 to
    /// 9. Only code 10 differs: BadLinoleumList, BadPartitionList or BadWallPaperList.
    /// </summary>
    public enum LinoleumResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadHouseState = 3,
        BadHouseId = 4,
        BadHouseRef = 5,
        BadSlotNo = 6,
        BadFurnitureRef = 7,
        BadFurnitureType = 8,
        UnderflowFurnitureItem = 9,
        BadLinoleumList = 10,
    }

    /// <summary>
    /// Codes 0 to 20, with Ok as a second name for 0. NotHungry, NotProduced and NotProducing (11
    /// to 13) are three distinct state rejections.
    /// </summary>
    public enum LivestockResult
    {
        Success = 0,
        Ok = 0,
        BadAvatarLevel = 1,
        BadCrystalCost = 2,
        BadItemRef = 3,
        BadLivestockNo = 4,
        BadLivestockType = 5,
        BadLivestockRef = 6,
        BadRanchNo = 7,
        BadRanchRef = 8,
        BadTownId = 9,
        BadTownPermit = 10,
        NotHungry = 11,
        NotProduced = 12,
        NotProducing = 13,
        OverflowLivestock = 14,
        OverflowStorage = 15,
        UnderflowCrystal = 16,
        UnderflowMoney = 17,
        UnderflowStorage = 18,
        BadRanchLivestockList = 19,
        BadSkillType = 20,
    }
    /// <summary>
    /// Normal is 0 and is the default, so a value that was never set reads as Normal rather than
    /// Rarely.
    /// </summary>
    public enum LoginFreq
    {
        Normal = 0,
        Rarely = 1,
    }

    public enum MailResult
    {
        Success = 0,
        BadMailNo = 1,
        BadTownId = 2,
        BadTownPermit = 3,
        MailExpired = 4,
    }

    /// <summary>
    /// OK shares value 0 with Success. The failure codes run from 1 to 11, and InvalidMainQuestRef
    /// (8) is distinct from BadMainQuestRef (1).
    /// </summary>
    public enum MainQuestResult
    {
        Success = 0,
        OK = 0,
        BadMainQuestRef = 1,
        BadMainQuestState = 2,
        BadTownId = 3,
        BadTownPermit = 4,
        BadParam = 5,
        BadNpcRef = 6,
        UnderflowMaterial = 7,
        InvalidMainQuestRef = 8,
        BadMainQuestAction = 9,
        BadFacilityNo = 10,
        BadAvatarLevel = 11,
    }

    /// <summary>
    /// Add, Opened, WaitForClose and Closed are 0 to 3, identical to SideQuestState, so casting
    /// between those two through int keeps the name. TutorialState uses the same four names at 1 to
    /// 4, with Undefined at 0. MainQuestState.Closed (3) cast to TutorialState becomes
    /// WaitForClose, so convert by name, not by number.
    /// </summary>
    public enum MainQuestState
    {
        Add = 0,
        Opened = 1,
        WaitForClose = 2,
        Closed = 3, // 닫힌 상태
    }

    /// <summary>
    /// Undefined is 0, so an unset option type is Undefined rather than any real option.
    /// </summary>
    public enum MarketOptionType
    {
        Undefined = 0,
        ReviewReward = 1,
        Coupon = 2,
        Payment = 3,
    }

    /// <summary>
    /// Codes 0 to 3. BadMarketType (2) refers to values of MarketType.
    /// </summary>
    public enum MarketReviewResult
    {
        Success = 0,
        BadRewardCount = 1,
        BadMarketType = 2,
        BadState = 3,
    }

    /// <summary>
    /// Undefined is 0 and is the default. Each fake member is the negation of its matching store:
    /// GooglePlayStore is 1 and FakeGooglePlayStore is -1, AppleAppStore is 2 and FakeAppleAppStore
    /// is -2. Among the declared members, only the fake ones are negative, and Math.Abs of a fake
    /// value gives the number of its matching store.
    /// </summary>
    public enum MarketType
    {
        Undefined = 0,
        GooglePlayStore = 1,
        AppleAppStore = 2,
        FakeAppleAppStore = -2,
        FakeGooglePlayStore = -1,
    }

    public enum MissionBoxState
    {
        Opened = 0,
        Closed = 1,
    }

    public enum MissionState
    {
        Opened = 0,
        Closed = 1,
    }

    /// <summary>
    /// Codes 0 to 8. The failure codes are split by which piece of data was rejected: event
    /// parameters (3), step number (4), period (5), event data (6), step data (7) and value (8).
    /// </summary>
    public enum MoneyAccumulationEventResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadEventParam = 3,
        BadStepNo = 4,
        BadEventPeriod = 5,
        BadMoneyAccumulationEventData = 6,
        BadMoneyAccumulationEventStepData = 7,
        UnderflowValue = 8,
    }

    /// <summary>
    /// MoneyResult has no BadTownPermit code. BadCrystal (3) and BadCostCrystal (5) are separate
    /// codes from UnderflowCrystal (6).
    /// </summary>
    public enum MoneyResult
    {
        Success = 0,
        BadTownId = 1,
        BadCoin = 2,
        BadCrystal = 3,
        BadHeart = 4,
        BadCostCrystal = 5,
        UnderflowCrystal = 6,
    }

    /// <summary>
    /// Codes 0 to 9. BadText (7) and BadUnicodeLength (8) are separate checks on the plate text.
    /// </summary>
    public enum NamePlateResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadArtifactRef = 3,
        BadArtifactType = 4,
        BadLevLimit = 5,
        BadNamePlateNo = 6,
        BadText = 7,
        BadUnicodeLength = 8,
        UnderflowMaterial = 9,
    }

    /// <summary>
    /// NotReachable is 0 and the default. The two reachable members are 1 and 2, so "any
    /// connection" can be tested as value != NotReachable.
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    /// <summary>
    /// Codes 0 to 7. DuplicatedNickname (5) is separate from BadNickname (2) and BadUnicodeLength
    /// (7).
    /// </summary>
    public enum NicknameResult
    {
        Success = 0,
        BadGreeting = 1,
        BadNickname = 2,
        BadTownId = 3,
        BadTownPermit = 4,
        DuplicatedNickname = 5,
        UnderflowCrystal = 6,
        BadUnicodeLength = 7,
    }

    /// <summary>
    /// Coin is 0, so a defaulted money type means Coin, not Crystal.
    /// </summary>
    public enum NpcTownRoadShopItemMoneyType
    {
        Coin = 0,
        Crystal = 1,
    }

    public enum NpcTownRoadShopItemState
    {
        Selling = 0,
        SoldOut = 1,
    }
    /// <summary>
    /// None is 0 and the default. The six item categories are 1 to 6, so any value above 0 names a
    /// category.
    /// </summary>
    public enum NpcTownRoadShopItemType
    {
        None = 0,
        Artifact = 1,
        Equipment = 2,
        Furniture = 3,
        Stuff = 4,
        Ticket = 5,
        Specialty = 6,
    }

    /// <summary>
    /// Ok is a second name for 0. AlreadyHasFurniture (3) and AlreadySoldOut (4) appear here with
    /// the same numbers as in ShopResult, but the two enums diverge from code 5 on.
    /// </summary>
    public enum NpcTownRoadShopResult
    {
        Success = 0,
        Ok = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        AlreadyHasFurniture = 3,
        AlreadySoldOut = 4,
        BadAvatarLevel = 5,
        BadItemRef = 6,
        BadItemType = 7,
        BadSlotNo = 8,
        OverflowStuff = 9,
        UnderflowMoney = 10,
        UnderflowStorage = 11,
    }

    /// <summary>
    /// Accept is 0, so default(OneToOneChatReplyType) and any unassigned field of this type read as
    /// Accept, not Deny.
    /// </summary>
    public enum OneToOneChatReplyType
    {
        Accept = 0,
        Deny = 1,
    }

    /// <summary>
    /// Codes 0 to 15. The Source and Target pairs (9 and 10, 13 and 14) tell which side of the chat
    /// was already busy.
    /// </summary>
    public enum OneToOneChatResult
    {
        Success = 0,
        BadAvatarId = 1,
        BadProposerId = 2,
        BadTargetAvatarId = 3,
        BadTownId = 4,
        CannotSendMessage = 5,
        EmtpyMessage = 6,
        NotProposeState = 7,
        OverflowMessageLength = 8,
        SourceAlreadyOnChat = 9,
        SourceAlreadyProposeOrProposed = 10,
        TargetNotConnected = 11,
        TargetPreferenceNotActive = 12,
        TargetAlreadyOnChat = 13,
        TargetAlreadyProposeOrProposed = 14,
        BadUnicodeLength = 15,
    }

    /// <summary>
    /// None is 0, Proposed is 1 and Accept is 2. Accept here is 2, while
    /// OneToOneChatReplyType.Accept is 0, so the two Accept members do not share a number.
    /// </summary>
    public enum OnetoOneChatState
    {
        None = 0,
        Proposed = 1,
        Accept = 2,
    }

    /// <summary>
    /// Codes 0 to 18. UnderflowCrystalHeart (12) and UnderflowCrystal (17) are distinct shortfall
    /// codes.
    /// </summary>
    public enum OutfitResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadItemRef = 3,
        BadAvatarLevel = 4,
        BadAvatarGender = 5,
        BadHairRef = 6,
        BadHairColorRef = 7,
        BadFaceRef = 8,
        NotChange = 9,
        UnderflowCoin = 10,
        BadSkinColorRef = 11,
        UnderflowCrystalHeart = 12,
        AlreadyOutfitReplaced = 13,
        BadHairGender = 14,
        BadAvatarMaker = 15,
        BadFaceGender = 16,
        UnderflowCrystal = 17,
        RemainFreeOutfitReplace = 18,
    }

    /// <summary>
    /// Uncollected is 0, so a defaulted package item state is Uncollected.
    /// </summary>
    public enum PackageItemState
    {
        Uncollected = 0,
        Collected = 1,
    }

    /// <summary>
    /// Codes 0 to 16. OverflowTownPackage (6), OverflowItemCount (10) and OverflowStuffCapacity
    /// (13) are three different capacity limits.
    /// </summary>
    public enum PackageResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadPackageNo = 3,
        BadText = 4,
        OverflowText = 5,
        OverflowTownPackage = 6,
        BadPackageState = 7,
        BadTicket = 8,
        BadAvatarLevel = 9,
        OverflowItemCount = 10,
        UnderflowMaterial = 11,
        UnderflowTicket = 12,
        OverflowStuffCapacity = 13,
        BadItemState = 14,
        BadResidentLevel = 15,
        BadUnicodeLength = 16,
    }

    public enum PackageState
    {
        Unread = 0,
        Read = 1,
    }

    public enum PartitionResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadHouseState = 3,
        BadHouseId = 4,
        BadHouseRef = 5,
        BadSlotNo = 6,
        BadFurnitureRef = 7,
        BadFurnitureType = 8,
        UnderflowFurnitureItem = 9,
        BadPartitionList = 10,
    }

    /// <summary>
    /// Success and OK are both 0. The failure codes run from 1 to 22, the largest being NotClosed
    /// (22).
    /// </summary>
    public enum PondFishingContestResult
    {
        Success = 0,
        OK = 0,
        BadAvatarLevel = 1,
        BadTownId = 2,
        BadTownPermit = 3,
        AlreadyJoined = 4,
        AlreadyOpened = 5,
        Waiting = 6,
        NotJoined = 7,
        NotOpened = 8,
        UnderflowFloat = 9,
        OverflowPlayer = 10,
        BadPondFishData = 11,
        BadReward = 12,
        BadPlayFish = 13,
        BadPlayTime = 14,
        UnderflowToken = 15,
        AlreadyRewardMaxGrade = 16,
        BadAvatarPondFishing = 17,
        BadTokenCount = 18,
        BadTicketRef = 19,
        UnderflowTicket = 20,
        AlreadyRewardExpired = 21,
        NotClosed = 22,
    }

    /// <summary>
    /// This enum is not a success-or-failure code. Miss is 0 and Catch is 1, so the usual "== 0
    /// means success" test reads a Miss as success.
    /// </summary>
    public enum PondFishingPlayResult
    {
        Miss = 0,
        Catch = 1,
    }

    /// <summary>
    /// Codes 0 to 8. BadCrystalCost (3) and BadCrystalMatch (4) are separate from UnderflowCrystal
    /// (8).
    /// </summary>
    public enum PondFishingResult
    {
        Success = 0,
        BadAvatarLevel = 1,
        BadAvatarPondFishing = 2,
        BadCrystalCost = 3,
        BadCrystalMatch = 4,
        BadTokenCount = 5,
        BadTownId = 6,
        BadTownPermit = 7,
        UnderflowCrystal = 8,
    }

    /// <summary>
    /// OK shares 0 with Success. The failure codes run from 1 to 17, with BadRoseBuy (1) and
    /// BadRoseSell (2) separated by direction.
    /// </summary>
    public enum PosyResult
    {
        Success = 0,
        OK = 0,
        BadRoseBuy = 1,
        BadRoseSell = 2,
        BadRoseShopData = 3,
        BadRoseTicketShopRef = 4,
        BadPosyNo = 5,
        BadTicketCount = 6,
        BadTicketRef = 7,
        BadTicketType = 8,
        BadTownId = 9,
        BadTownPermit = 10,
        CannotAddPosyTicket = 11,
        OverflowPosyCountMax = 12,
        UnderflowCrystal = 13,
        UnderflowSellTicketCount = 14,
        UnderflowTicket = 15,
        BadPosyData = 16,
        BadRoseType = 17,
    }

    public enum PreviewResult
    {
        Success = 0,
        BadAvatarId = 1,
        BadTownId = 2,
    }
    /// <summary>
    /// Unknown is 0 and the default. Front, Left and Right are 1 to 3.
    /// </summary>
    public enum PropActionPointDirection
    {
        Unknown = 0,
        Front = 1,
        Left = 2,
        Right = 3,
    }

    /// <summary>
    /// None is 0 and NeedHelp is 1, so a defaulted help state means no help is requested.
    /// </summary>
    public enum RaftBoxHelpState
    {
        None = 0,
        NeedHelp = 1,
    }

    public enum RaftBoxState
    {
        Opened = 0,
        Closed = 1,
    }

    /// <summary>
    /// Codes 0 to 19. AlreadyHelpedBox (17), NotHelped (18) and BadBoxHelpState (19) are distinct
    /// help-related codes.
    /// </summary>
    public enum RaftResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadRaftId = 3,
        BadRaftState = 4,
        BadBoxNo = 5,
        BadColumnNo = 6,
        BadBoxState = 7,
        BadItemRef = 8,
        UnderflowStorage = 9,
        BadAvatarLevel = 10,
        BadCrystalCost = 11,
        UnderflowCrystal = 12,
        OverflowNeedHelpCount = 13,
        BadRaftOrderData = 14,
        BadRewardCoin = 15,
        BadRewardRaftPoint = 16,
        AlreadyHelpedBox = 17,
        NotHelped = 18,
        BadBoxHelpState = 19,
    }

    /// <summary>
    /// Waiting is 0, so a defaulted raft state is Waiting, not Playing.
    /// </summary>
    public enum RaftState
    {
        Waiting = 0,
        Playing = 1,
    }

    /// <summary>
    /// Codes 0 to 13. UnderflowCrystal (11), UnderflowCoin (12) and UnderflowMaterial (13) are
    /// separate shortfall codes.
    /// </summary>
    public enum RanchResult
    {
        Success = 0,
        BadBuildTime = 1,
        BadCrystalCost = 2,
        BadLevLimit = 3,
        BadRanchNo = 4,
        BadRanchRef = 5,
        BadRanchPos = 6,
        BadRanchState = 7,
        BadTownId = 8,
        BadTownPermit = 9,
        OverflowRanch = 10,
        UnderflowCrystal = 11,
        UnderflowCoin = 12,
        UnderflowMaterial = 13,
    }

    public enum RanchState
    {
        WaitForBuild = 0,
        Normal = 1,
    }

    /// <summary>
    /// Codes 0 to 16. Most failure names begin with Bad. The three exceptions are the Success code
    /// and the shortfall codes UnderflowCrystal (15) and UnderflowTicket (16).
    /// </summary>
    public enum RandomBoxResult
    {
        Success = 0,
        BadCrystalCost = 1,
        BadCrystalMatch = 2,
        BadRandomBoxRef = 3,
        BadRandomBoxSetRef = 4,
        BadRandomBoxCoolTime = 5,
        BadRandomBoxReward = 6,
        BadRandomBoxSetRewardCount = 7,
        BadRandomBoxState = 8,
        BadRewardBoxCoin = 9,
        BadRewardBoxExp = 10,
        BadTicketRef = 11,
        BadTicketType = 12,
        BadTownId = 13,
        BadTownPermit = 14,
        UnderflowCrystal = 15,
        UnderflowTicket = 16,
    }

    public enum RandomBoxState
    {
        Opened = 0,
        Closed = 1,
    }

    /// <summary>
    /// Pending here is 5, a failure code. RankingRewardCollectState.Pending is 0, so the same name
    /// has different numbers in the two enums.
    /// </summary>
    public enum RankingResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadRankingRef = 3,
        BadRewardCollectState = 4,
        Pending = 5,
    }

    /// <summary>
    /// Pending is 0, so a defaulted collect state is Pending rather than Collected.
    /// </summary>
    public enum RankingRewardCollectState
    {
        Pending = 0,
        Collected = 1,
    }

    /// <summary>
    /// None is 0, so a defaulted advert state is None.
    /// </summary>
    public enum RoadShopItemAdvertState
    {
        None = 0,
        Advert = 1,
    }

    /// <summary>
    /// Selling is 0 and SoldOut is 1, the same as NpcTownRoadShopItemState and ShopItemState, so
    /// those three can be cast to one another through int.
    /// </summary>
    public enum RoadShopItemState
    {
        Selling = 0,
        SoldOut = 1,
    }

    /// <summary>
    /// Ok is a second name for 0. The codes run up to OverflowStorage (28), with OverflowCapacity
    /// (12) and OverflowCapacityMax (13) as two separate limits.
    /// </summary>
    public enum RoadShopResult
    {
        Success = 0,
        Ok = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadSlotNo = 3,
        BadStuffRef = 4,
        BadStuffItemId = 5,
        BadItemPrice = 6,
        BadItemCount = 7,
        UnderflowStuff = 8,
        OverflowStuff = 9,
        UnderflowCoin = 10,
        UnderflowCrystal = 11,
        OverflowCapacity = 12,
        OverflowCapacityMax = 13,
        AlreadySoldOut = 14,
        NotYetSoldOut = 15,
        BadAdvertCoolTime = 16,
        AlreadyAdvert = 17,
        BadAvatarLevel = 18,
        BadAdvertPaperExpireAt = 19,
        BadTraderId = 20,
        BadTradeItemRef = 21,
        BadTradeItemCount = 22,
        CannotAdvertByTraderId = 23,
        BadTraderLevelByItemBuy = 24,
        BadTraderLevelByItemSell = 25,
        BadUnicodeLength = 26,
        BadNotice = 27,
        OverflowStorage = 28,
    }

    /// <summary>
    /// Codes 0 to 32, the widest range in this namespace. Several names repeat from other enums
    /// with different numbers: AlreadyExpired is 16 here but 4 in LevelChanceShopResult.
    /// </summary>
    public enum SaleItemPaymentResult
    {
        Success = 0,
        BadPaymentRef = 1,
        BadMarketType = 2,
        BadMarketCode = 3,
        BadProductCode = 4,
        BadOrderId = 5,
        BadReceiptData = 6,
        BadSignature = 7,
        BadPublicKey = 8,
        BadCoinPack = 9,
        VerificationError = 10,
        BadPaymentInfo = 11,
        DuplicatedOrderId = 12,
        BadTownId = 13,
        BadTownPermit = 14,
        AlreadyBuyChanceShop = 15,
        AlreadyExpired = 16,
        AlreadyBuyGoalItemEvent = 17,
        AlreadyBuyLevelChanceShop = 18,
        AlreadyOpenChanceShop = 19,
        AlreadyBuySpecialItemEvent = 20,
        BadChanceShopRef = 21,
        BadEventPeriod = 22,
        BadGoalItemEventId = 23,
        BadGoalItemEventRef = 24,
        BadGoalItemEventStep = 25,
        BadLevelChanceShopRef = 26,
        BadMoneyRef = 27,
        BadSaleItemCategory = 28,
        BadSaleItemRef = 29,
        BadSpecialItemEventId = 30,
        BadSpecialItemEventParam = 31,
        BadSpecialItemSlot = 32,
    }

    /// <summary>
    /// Codes 0 to 10. NotReadyToCollect (10) is a timing rejection, separate from the data checks
    /// BadShellfishData (6) and BadShellfishNo (7).
    /// </summary>
    public enum ShellfishResult
    {
        Success = 0,
        BadShellfishIdList = 1,
        BadTownId = 2,
        BadTownPermit = 3,
        BadQtyData = 4,
        BadAvatarLevel = 5,
        BadShellfishData = 6,
        BadShellfishNo = 7,
        OverflowStorage = 8,
        BadCreatedAtList = 9,
        NotReadyToCollect = 10,
    }

    public enum ShopItemState
    {
        Selling = 0,
        SoldOut = 1,
    }

    /// <summary>
    /// Codes 0 to 34. NotyetSoldOut (25) keeps its own capitalisation, so match it exactly.
    /// UnderflowCoin, UnderflowCrystal and UnderflowCoinCrystal (28, 29 and 33) are three distinct
    /// shortfall codes.
    /// </summary>
    public enum ShopResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        AlreadyHasFurniture = 3,
        AlreadySoldOut = 4,
        BadAvatarLevel = 5,
        BadBuyerId = 6,
        BadClothBagType = 7,
        BadCrystalCost = 8,
        BadItemCount = 9,
        BadItemRef = 10,
        BadItemState = 11,
        BadMaterialItem = 12,
        BadShopSchedule = 13,
        BadShopNo = 14,
        BadShopRef = 15,
        BadShopGrade = 16,
        BadShopItemRef = 17,
        BadShopType = 18,
        BadSlotNo = 19,
        CannotAddByDummy = 20,
        CannotAddShop = 21,
        EmptyMaterialItem = 22,
        ExpiredShopItem = 23,
        NotInShop = 24,
        NotyetSoldOut = 25,
        OverflowBagItem = 26,
        OverflowStorage = 27,
        UnderflowCoin = 28,
        UnderflowCrystal = 29,
        UnderflowMaterial = 30,
        UnderflowFieldPoint = 31,
        UnderflowCrystalHeart = 32,
        UnderflowCoinCrystal = 33,
        BadAvatarFame = 34,
    }

    /// <summary>
    /// OK shares 0 with Success. InvalidSideQuestRef (6) is separate from BadSideQuestRef (4).
    /// </summary>
    public enum SideQuestResult
    {
        Success = 0,
        OK = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadAvatarLevel = 3,
        BadSideQuestRef = 4,
        BadSideQuestState = 5,
        InvalidSideQuestRef = 6,
    }

    public enum SideQuestState
    {
        Add = 0,
        Opened = 1,
        WaitForClose = 2,
        Closed = 3, // 닫힌 상태
    }

    /// <summary>
    /// Codes 0 to 15. OverflowSiloStorage (2) and UnderflowSiloStorage (5) cover the two bounds of
    /// the same storage.
    /// </summary>
    public enum SiloResult
    {
        Success = 0,
        BadSiloItemId = 1,
        OverflowSiloStorage = 2,
        UnderflowCrystal = 3,
        UnderflowMaterial = 4,
        UnderflowSiloStorage = 5,
        BadTownId = 6,
        BadTownPermit = 7,
        BadSiloWareHouseGrade = 8,
        BadSiloWareHouseRef = 9,
        BadSiloRef = 10,
        BadSiloItemList = 11,
        BadCostCrystal = 12,
        BadSiloItemCount = 13,
        BadSiloPrice = 14,
        BadSiloWareHouseType = 15,
    }

    public enum SiteResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadSlotId = 3,
        BadSlotType = 4,
        BadFieldSlotRef = 5,
        UnderflowMaterial = 6,
        AlreadyOpened = 7,
        UnderflowFieldPoint = 8,
    }

    /// <summary>
    /// Ok shares 0 with Success. AlreadyMaxLevel (14) and BadNextLevel (15) are separate level
    /// checks.
    /// </summary>
    public enum SkillResult
    {
        Success = 0,
        Ok = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadSkillType = 3,
        BadSkillTypeLevel = 4,
        UnderflowTicket = 5,
        BadSkillLevel = 6,
        UnderflowExp = 7,
        UnderflowCoin = 8,
        BadItemCount = 9,
        BadItemRef = 10,
        UnderflowStuff = 11,
        BadTicketRef = 12,
        BadAvatarLevel = 13,
        AlreadyMaxLevel = 14,
        BadNextLevel = 15,
        NeedToBuildLaboratory = 16,
    }

    /// <summary>
    /// Codes 0 to 14. Here BadBuildingState is 2, while LaboratoryResult puts the same name at 5.
    /// </summary>
    public enum SlotBuildingResult
    {
        Success = 0,
        BadAvatarLevel = 1,
        BadBuildingState = 2,
        BadBuildTime = 3,
        BadCrystalCost = 4,
        BadSlotBuildingNo = 5,
        BadSlotBuildingRef = 6,
        BadSlotBuildingGroupRef = 7,
        BadSlotBuildingGrade = 8,
        BadSlotBuildingState = 9,
        BadSlotBuildingType = 10,
        BadTownId = 11,
        BadTownPermit = 12,
        UnderflowCoin = 13,
        UnderflowCrystal = 14,
    }

    public enum SlotBuildingState
    {
        WaitForBuild = 0,
        Normal = 1,
    }

    public enum SpecialItemEventResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadSpecialItemEventId = 3,
        BadEventPeriod = 4,
        BadSlot = 5,
        BadSpecialItemEventParam = 6,
        BadCostMoney = 7,
        BadCostTicket = 8,
        BadSaleItemRef = 9,
    }

    /// <summary>
    /// Because of [Flags], values combine with |. Any and None are both 0, so they are the same
    /// value and compare equal. HasFlag(Any) and HasFlag(None) are true for every value, including
    /// Friend. Friend (1) is the only non-zero bit, so a target of Friend is tested with (value
    /// &amp; Friend) != 0.
    /// </summary>
    [Flags]
    public enum SpecialtyMakerHanderTargetType
    {
        Any = 0,
        None = 0,
        Friend = 1,
    }

    /// <summary>
    /// OK shares 0 with Success. The failure codes run from 1 to 31, ending with NotChanged.
    /// </summary>
    public enum SpecialtyResult
    {
        Success = 0,
        OK = 0,
        AlreadyHand = 1,
        AlreadyHanderAccepted = 2,
        BadCrystalCost = 3,
        BadCrystalMatch = 4,
        BadHanderTarget = 5,
        BadTownId = 6,
        BadTownPermit = 7,
        BadLevLimit = 8,
        BadSpecialtyMakerHandCount = 9,
        BadSpecialtyMakerNo = 10,
        BadSpecialtyRef = 11,
        BadStuff = 12,
        CannotRemoveByHander = 13,
        NeedToCollectItem = 14,
        NotYetFinish = 15,
        UnderflowCrystal = 16,
        UnderflowMoney = 17,
        UnderflowSpecialtyCount = 18,
        UnderflowSpecialtyMakerHandCount = 19,
        BadCost = 20,
        BadAccept = 21,
        OverflowStorage = 22,
        UnderflowTicket = 23,
        BadSpecialtyGroupRef = 24,
        BadSpecialtyGrade = 25,
        BadAvatarLevel = 26,
        UnderflowMaterial = 27,
        BadNextSpecialtyRef = 28,
        BadProduct = 29,
        BadProductData = 30,
        NotChanged = 31,
    }

    /// <summary>
    /// Success, Succeed and OK are three names for 0, and all compare equal. Which name ToString
    /// returns for 0 is not fixed. The failure codes run from 1 to 14.
    /// </summary>
    public enum TSAccountAuthResult
    {
        Success = 0,
        Succeed = 0,
        OK = 0,
        UnderMaintenance = 1,
        BadClientVersion = 2,
        BadMarketType = 3,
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

    /// <summary>
    /// Codes 0 to 18. NotSupportedType (14) and BadAssemblyType (15) are distinct rejections.
    /// </summary>
    public enum ThemeShopResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadThemeShopPickRef = 3,
        BadCostTicket = 4,
        BadTicketRef = 5,
        UnderflowTicket = 6,
        BadCostCrystal = 7,
        UnderflowMoney = 8,
        BadReward = 9,
        BadExchangeRef = 10,
        BadItemRef = 11,
        BadRewardRef = 12,
        UnderflowItem = 13,
        NotSupportedType = 14,
        BadAssemblyType = 15,
        BadThemeShopRef = 16,
        BadThemeShopActivation = 17,
        BadThemeShopPickMatch = 18,
    }

    /// <summary>
    /// Codes 0 to 8. BadTicketCrystal (8) is separate from UnderflowCrystal (7).
    /// </summary>
    public enum TicketResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadAvatarLevel = 3,
        BadTicketRef = 4,
        BadTicketCount = 5,
        UnderflowTicket = 6,
        UnderflowCrystal = 7,
        BadTicketCrystal = 8,
    }

    /// <summary>
    /// Codes 0 to 6. BadTownId is 3 here, not the 1 used by most other result enums.
    /// </summary>
    public enum TicketShopItemResult
    {
        Success = 0,
        BadShopItemRef = 1,
        UnderflowTicket = 2,
        BadTownId = 3,
        BadTownPermit = 4,
        BadCost = 5,
        BadCloseDateTime = 6,
    }

    public enum TimeOrderBoxState
    {
        Opened = 0,
        Closed = 1,
    }

    /// <summary>
    /// OK shares 0 with Success. InvalidMainQuestRef is 16 here but 8 in MainQuestResult.
    /// </summary>
    public enum TimeOrderResult
    {
        Success = 0,
        OK = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        AllBoxNotClosed = 3,
        AlreadyExpired = 4,
        BadAvatarLevel = 5,
        BadBoxNo = 6,
        BadBoxState = 7,
        BadItemRef = 8,
        BadTimeOrderData = 9,
        BadTimeOrderObj = 10,
        BadTimeOrderRef = 11,
        BadTimeOrderState = 12,
        NotYetClosed = 13,
        UnderflowMaterial = 14,
        UnderflowStorage = 15,
        InvalidMainQuestRef = 16,
    }

    /// <summary>
    /// Added, Accepted and Closed are 0 to 2. There is no Opened member, so this enum cannot be
    /// converted from quest or tutorial states by number or by name.
    /// </summary>
    public enum TimeOrderState
    {
        Added = 0,
        Accepted = 1,
        Closed = 2,
    }
    /// <summary>
    /// MyTown is 0, so a defaulted relation reads as MyTown. FriendTown, OtherTown and NpcTown are
    /// 1 to 3.
    /// </summary>
    public enum TownRelation
    {
        MyTown = 0,
        FriendTown = 1,
        OtherTown = 2,
        NpcTown = 3,
    }
    /// <summary>
    /// Codes 0 to 8. BadTownName (6), BadTownNameLength (7) and BadUnicodeLength (8) separate the
    /// checks on a town name.
    /// </summary>
    public enum TownResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadRoomId = 3,
        BadBooking = 4,
        BadAvatarLevel = 5,
        BadTownName = 6,
        BadTownNameLength = 7,
        BadUnicodeLength = 8,
    }

    /// <summary>
    /// Normal is 0 and WaitForDelete is 1, so only an explicitly assigned value marks a town for
    /// deletion.
    /// </summary>
    public enum TownStatus
    {
        Normal = 0,
        WaitForDelete = 1,
    }

    /// <summary>
    /// OK shares 0 with Success. The failure codes run from 1 to 15, ending with OverflowTreeCount.
    /// </summary>
    public enum TreeResult
    {
        Success = 0,
        OK = 0,
        BadCrystalCost = 1,
        BadLevLimit = 2,
        BadTreeNo = 3,
        BadTownId = 4,
        BadTownPermit = 5,
        BadTreeRef = 6,
        OverflowStorage = 7,
        UnderflowCoin = 8,
        UnderflowCrystal = 9,
        BadTreeState = 10,
        BadTreeFruitAt = 11,
        UnderflowStuff = 12,
        BadTreeNoList = 13,
        BadSkillType = 14,
        OverflowTreeCount = 15,
    }

    /// <summary>
    /// Growing is 0, so a defaulted tree state is Growing, not Dead.
    /// </summary>
    public enum TreeState
    {
        Growing = 0,
        Dead = 1,
    }
    /// <summary>
    /// Codes 0 to 5. This enum has no BadTownPermit code.
    /// </summary>
    public enum TutorialResult
    {
        Success = 0,
        BadTownId = 1,
        BadTutorialPhase = 2,
        BadTutorialState = 3,
        BadTutorialRef = 4,
        BadTutorialRefStep = 5,
    }

    /// <summary>
    /// Undefined takes 0, which pushes Add, Opened, WaitForClose and Closed to 1 to 4. A defaulted
    /// TutorialState is Undefined rather than Add.
    /// </summary>
    public enum TutorialState
    {
        Undefined = 0,
        Add = 1,
        Opened = 2,
        WaitForClose = 3,
        Closed = 4,
    }

    /// <summary>
    /// This enum matches LinoleumResult and PartitionResult for codes 0 to 9. BadWallPaperList (10)
    /// is the only code unique to it.
    /// </summary>
    public enum WallPaperResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadHouseState = 3,
        BadHouseId = 4,
        BadHouseRef = 5,
        BadSlotNo = 6,
        BadFurnitureRef = 7,
        BadFurnitureType = 8,
        UnderflowFurnitureItem = 9,
        BadWallPaperList = 10,
    }

    /// <summary>
    /// WareHouseResult has only four codes, 0 to 3. BadWareHouseNo (3) is the only code here that
    /// is not a town check.
    /// </summary>
    public enum WareHouseResult
    {
        Success = 0,
        BadTownId = 1,
        BadTownPermit = 2,
        BadWareHouseNo = 3,
    }
}
