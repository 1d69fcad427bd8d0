/*
 * Declares named integer codes as plain enums with explicit numbers, two of them bit flags. Since
 * every member has a written value, moving or inserting members never renumbers the others, but
 * changing a number changes what an existing integer converts to. Several enums share member names
 * yet give them different numbers, so values must be mapped by name, not by casting the integer
 * from one enum type to another. Most start with a zero member named None, Undefined or Unknown,
 * which is what default values and zero-filled fields read as.
 */
namespace QuavaRix.Blueprint
{
	/// <summary>
	/// Shares several names with BingoAction and MainQuestActionType but not their numbers:
	/// RaftClose is 3 here, 12 in BingoAction and 21 in MainQuestActionType. Livestock collection
	/// is split into one member per animal, 6 to 8, where BingoAction has a single
	/// LivestockProductCollect at 2.
	/// </summary>
	public enum AchievementAction
	{
		None = 0,
		BoardOrderItemSupply = 1,
		FactoryComplete = 2,
		RaftClose = 3,
		FactoryProductCollect = 4,
		SiteOpen = 5,
		LivestockProductCollectCow = 6,
		LivestockProductCollectChicken = 7,
		LivestockProductCollectPig = 8,
		FarmCropCollect = 9,
		TreeFruitCollect = 10,
		RoadShopItemIncomeCollect = 11,
		WildObjectCollectShellfish = 12,
		GachaPickCount = 13,
		WildAnimalKick = 14,
		FishingRiver = 15,
		FishingSea = 16,
		FishFillet = 17,
		PondFishingContestJoin = 18,
		PondFishingContestOpen = 19,
		WildObjectCollectTree = 20,
		WildObjectCollectFlower = 21,
		BoatClose = 22,
	}

	/// <summary>
	/// Inside this namespace the simple name Action binds to this enum ahead of System.Action, even
	/// with a using System directive, so code here that needs the delegate must write
	/// System.Action.
	/// </summary>
	public enum Action
	{
		Undefined = 0,
		Talk = 1,
		Buy = 2,
		Sell = 3,
		TradeStuff = 4,
		SupplyStuff = 5,
		BuildProp = 6,
		VisitTown = 7,
		BackToMyTown = 8,
		ObjRefresh = 9,
		Makeover = 10,
		AskPondFishing = 11,
		TicketShop = 12,
	}

	/// <summary>
	/// Has no zero sentinel, so default(AdvertType) and any zero-filled field read as BoardOrder.
	/// </summary>
	public enum AdvertType
	{
		BoardOrder = 0,
		RoadShop = 1,
		Letter = 2,
	}

	/// <summary>
	/// Same names and numbers as SpecialtyAssemblyType, so an integer cast between the two keeps
	/// its meaning: 2 is Piece in both.
	/// </summary>
	public enum ArtifactAssemblyType
	{
		None = 0,
		Complete = 1,
		Piece = 2,
	}

	public enum ArtifactType
	{
		None = 0,
		Prop = 1,
		FloorTile = 2,
		Fence = 3,
		Deco = 4,
		Plant = 5,
		Building = 6,
		Waterway = 7,
		NamePlate = 8,
	}

	/// <summary>
	/// Even is 0 and Odd is 1, matching n % 2 for a non-negative n; for example
	/// (AttendanceBasicMonthSet)(7 % 2) is Odd.
	/// </summary>
	public enum AttendanceBasicMonthSet
	{
		Even = 0,
		Odd = 1,
	}

	/// <summary>
	/// Matches PushStringType name for number at 0 to 4 and 7 to 9, but 5 and 6 differ:
	/// OneToOneChatPropose and ShopItemBuy here against EquipmentShopItemBuy and
	/// FurnitureShopItemBuy there, and PushStringType adds BoatHelp at 10.
	/// </summary>
	public enum AvatarPreferenceType
	{
		Undefined = 0,
		LetterAdd = 1,
		RoadShopBuy = 2,
		FriendAdd = 3,
		RaftHelp = 4,
		OneToOneChatPropose = 5,
		ShopItemBuy = 6,
		PackageAdd = 7,
		PosyAdd = 8,
		SpecialtyMakerHand = 9,
	}

	public enum BingoAction
	{
		None = 0,
		FarmCropCollect = 1,
		LivestockProductCollect = 2,
		FactoryProductCollect = 3,
		TreeFruitCollect = 4,
		RoadShopItemSell = 5,
		RoadShopItemBuy = 6,
		BoardOrderComplete = 7,
		WildTreeCollect = 8,
		WildRockCollect = 9,
		WildFlowerCollect = 10,
		WildShellfishCollect = 11,
		RaftClose = 12,
		RaftBoxAssist = 13,
		Fishing = 14,
		FriendTownVisit = 15,
		WildAnimalKick = 16,
		PondFishingJoin = 17,
		FarmCropWater = 18,
		LetterAdd = 19,
		Roulette = 20,
	}

	public enum BingoActionBasis
	{
		None = 0,
		FarmCount = 1,
		LivestockCount = 2,
		FactoryCount = 3,
	}

	/// <summary>
	/// Stuff is 3 here, 4 in DwellerOrderRewardType and 1 in BoatRewardItemType, so reward kinds
	/// can't be cast between these enums.
	/// </summary>
	public enum BingoLineRewardType
	{
		None = 0,
		Coin = 1,
		Crystal = 2,
		Stuff = 3,
		Ticket = 4,
	}

	public enum BoatRewardItemType
	{
		None = 0,
		Stuff = 1,
	}

	public enum ChanceShopAction
	{
		BarnCapacityIncrease = 0,
		SiloCapacityIncrease = 1,
		SiteOpen = 2,
		HouseUpgrade = 3,
	}

	/// <summary>
	/// Shares HeadAcc, BodyAcc and Body with the Socket flags but numbers them 1, 2 and 3 where
	/// Socket uses 8, 16 and 4; a value of 3 here is Body, while Socket 3 is Hair | Face.
	/// </summary>
	public enum ClothBagType
	{
		Undefined = 0,
		HeadAcc = 1,
		BodyAcc = 2,
		Body = 3,
	}

	/// <summary>
	/// Numbers run from 0 to 143 without gaps. FriendBannedCountMax_obsolete still holds 76, and
	/// because every member is numbered explicitly, deleting it would leave a gap rather than shift
	/// the later keys.
	/// </summary>
	public enum ConstantType
	{
		Unknown = 0,
		TownNameLengthMax = 1,
		WeatherUpdateCoolTimeMinute = 2,
		AquariumFishFeedCoolTimeHour = 3,
		AquariumFishFeedCountMax = 4,
		AquariumFishFeedHelperRewardHeart = 5,
		AttendanceBasicExtraAttendCost1 = 6,
		AttendanceBasicExtraAttendCost2 = 7,
		AttendanceBasicExtraAttendCost3 = 8,
		AttendanceBasicExtraAttendCountMax = 9,
		BingoPlayTimeMinute = 10,
		ChatTextLengthMax = 11,
		DwellerActiveRewardTimeMax = 12,
		EventQuestOccurCheckCycle = 13,
		FactoryProductQueueMax = 14,
		FarmWaterBucketCoolTimeHour = 15,
		FarmWaterBucketCountMax = 16,
		GachaPickCountMax = 17,
		GachaRenewCoolTimeMinute = 18,
		GachaRewardRenewCountMax = 19,
		GameFriendCountMax = 20,
		GreetingLengthMax = 21,
		LetterCountMax = 22,
		LetterExpireTimeDay = 23,
		LetterPaperCountMax = 24,
		LetterTextLengthMax = 25,
		LocalPushIgnoreTimeMinute = 26,
		LoginFreqRarelyTimeMinute = 27,
		MarketReviewRewardCrystal = 28,
		NicknameLengthMax = 29,
		NicknameLengthMin = 30,
		NpcTownRoadShopCoolMinute = 31,
		OneToOneChatProposeExpireSec = 32,
		PondFishingFishHealth = 33,
		PondFishingFishHealthDecrease = 34,
		PondFishingFishHealthFullTimeOut = 35,
		PondFishingFishHealthIncrease = 36,
		PondFishingFishNonResistTimeMax = 37,
		PondFishingFishNonResistTimeMin = 38,
		PondFishingFishResistTimeMax = 39,
		PondFishingFishResistTimeMin = 40,
		PondFishingFishTensionIncrease = 41,
		PondFishingMaxTime = 42,
		PondFishingNibbleTimeMax = 43,
		PondFishingNibbleTimeMin = 44,
		PondFishingPaperCoolTimeSec = 45,
		PondFishingPaperItemCount = 46,
		PondFishingPlayerCountMax = 47,
		PondFishingPlayTimeMinute = 48,
		PondFishingTokenCountMax = 49,
		PondFishingTokenCoolTimeMinute = 50,
		PondFishingWaitTimeMinute = 51,
		RaftWaitingTimeMinute = 52,
		RaftPlayingTimeMinute = 53,
		RankingRecordListMax = 54,
		RankingTownVisitCoolTimeMinute = 55,
		RoadShopCapacityDefault = 56,
		RoadShopCapacityMax = 57,
		RoadShopCapacityIncrementCostCrystal = 58,
		RoadShopCapacityIncrementFirstCostCrystal = 59,
		RoadShopItemDeleteCostCrystal = 60,
		RoadShopItemSystemBuyTimeMinute = 61,
		RoadShopItemAdvertTimeMinute = 62,
		RoadShopAdvertCoolTimeMinute = 63,
		RoadShopAdvertCoolTimeSkipCostCrystal = 64,
		RoadShopAdvertPaperItemCount = 65,
		RoadShopAdvertPaperCoolTimeSec = 66,
		RoadShopMinPriceRatio = 67,
		RoadShopMaxPriceRatio = 68,
		RoadShopItemBuyPushCoolTimeMinute = 69,
		ShopItemUpdateCoolTimeMinute = 70,
		ShopItemUpdateCostCrystal = 71,
		SocialInfoCacheMinute = 72,
		NicknameChangeCrystal = 73,
		ChatSpecialMegaphoneCostTicketCount = 74,
		ChatChannelSendCoolTimeSec = 75,
		FriendBannedCountMax_obsolete = 76,
		FriendPaperItemCount = 77,
		FriendPaperCacheTimeSec = 78,
		FriendFollowerPaperItemCount = 79,
		FriendFollowerPaperCacheTimeSec = 80,
		FriendHelperPaperItemCount = 81,
		FriendHelperPaperCacheTimeSec = 82,
		FriendSupplyHelpNeederPaperItemCount = 83,
		FriendSupplyHelpNeederPaperCacheTimeSec = 84,
		FriendHandHelpNeederPaperItemCount = 85,
		FriendHandHelpNeederPaperCacheTimeSec = 86,
		FriendRecommendationPaperItemCount = 87,
		FriendRecommendationPaperRecentLoginMinute = 88,
		FriendSearchPaperItemCount = 89,
		PackageCountMax = 90,
		PackageItemCountMax = 91,
		PackageExpireTimeDay = 92,
		PackageTextLengthMax = 93,
		SpecialBoardOrderCountMax = 94,
		LetterPaperCoolTime = 95,
		LightningTicketFactorySkipTimeMinute = 96,
		DwellerTicketExchangeRatio = 97,
		FacebookFriendPaperItemCount = 98,
		FacebookFriendPaperCacheTimeSec = 99,
		SpecialtyMakerHandCoolTimeMinute = 100,
		SpecialtyMakerHandCountMax = 101,
		PosyCountMax = 102,
		DwellerOrderSupplyTimeMinute = 103,
		DisplayShopOwnerRewardCoinRatio = 104,
		DisplayShopOwnerRewardCrystalRatio = 105,
		DisplayShopOwnerRewardHeartRatio = 106,
		RoadShopNoticeLengthMax = 107,
		AttendanceComebackEventPeriodDay = 108,
		FishingGradeSizeRatio = 109,
		OutfitOriginReplaceCostCrystal = 110,
		NpcTownRoadShopCoinCapacityDefault = 111,
		NpcTownRoadShopCrystalCapacityDefault = 112,
		RoadShopItemSellCountMax = 113,
		NamePlateTextLengthMax = 114,
		RoadShopItemTradeExtraCapacity = 115,
		BoatBoxCountMin = 116,
		BoatBoxCountMax = 117,
		TimeOrderAceeptableTimeMinute = 118,
		TimeOrderPlayTimeMinute = 119,
		TimeOrderBoxCountMax = 120,
		GoalAchieveEventIntervalMinute = 121,
		RankingAllUpdateIntervalSec = 122,
		RankingDailyTurnIntervalMinute = 123,
		RankingDailyUpdateIntervalSec = 124,
		FameRankingRecordListMax = 125,
		FameHallNoMax = 126,
		FameHallCommentMax = 127,
		FameHallCommentTextLengthMax = 128,
		FameHallCommentCacheTimeSec = 129,
		FameHallCommentAddCoolTimeSec = 130,
		FameRankingTurnIntervalMinute = 131,
		FameRankingUpdateIntervalSec = 132,
		PondFishingRewardExpireMinute = 133,
		SeasonShopCloseDateTime = 134,
		LocalPushTotalCount = 135,
		PosySpecialCount = 136,
		DayNightCoolTimeMinute = 137,
		CoinToCrystalRatio = 138,
		EventShopOpen = 139,
		FreePlayFactoryCompleteNowLevel = 140,
		FreePlayFactoryProductFinishNowLevel = 141,
		FreePlayLivestockProductFinishNowLevel = 142,
		TownVisitLevelLimitMin = 143,
	}

	/// <summary>
	/// Its only member is 0, so default(DeviceCapabilityType) is VertexTextureFetch.
	/// </summary>
	public enum DeviceCapabilityType
	{
		VertexTextureFetch = 0,
	}

	/// <summary>
	/// Bit flags: each side is its own power of two, so sides combine with |, e.g. South | West is
	/// 1 + 8 = 9 and all four sides make 15. Undefined is the empty set;
	/// Enum.HasFlag(Direction.Undefined) returns true for any value, so test for it with ==
	/// instead.
	/// </summary>
	[System.Flags]
	public enum Direction
	{
		Undefined = 0,
		South = 1,
		East = 2,
		North = 4,
		West = 8,
	}

	public enum DwellerBoostType
	{
		Undefined = 0,
		BoardOrderCoin = 1,
		BoardOrderExp = 2,
	}

	public enum DwellerFavoriteType
	{
		Undefined = 0,
		Factory = 1,
		NPC = 2,
	}

	/// <summary>
	/// Same numbers as TicketGrade, B at 1 through SS at 4, so the two convert into each other by
	/// value; EquipmentGrade differs, with B at 2 and a C grade at 1.
	/// </summary>
	public enum DwellerGradeType
	{
		Undefined = 0,
		B = 1,
		A = 2,
		S = 3,
		SS = 4,
	}

	public enum DwellerOrderRewardType
	{
		None = 0,
		Artifact = 1,
		Equipment = 2,
		Furniture = 3,
		Stuff = 4,
		Ticket = 5,
	}

	/// <summary>
	/// Lists the same names as FacialExpressions from Yes to Follow in the same order, but seven
	/// lower: Smile is 3 here and 10 there, so a nonzero value n here corresponds to
	/// FacialExpressions n + 7. FacialExpressions 1 to 7, Doubt through Murmur, have no counterpart
	/// here.
	/// </summary>
	public enum EmotionState
	{
		Undefined = 0,
		Yes = 1,
		No = 2,
		Smile = 3,
		Joy = 4,
		Angry = 5,
		Sad = 6,
		Confuse = 7,
		Question = 8,
		Boring = 9,
		Pain = 10,
		Lonely = 11,
		Laugh = 12,
		Roll = 13,
		Kiss = 14,
		HandKiss = 15,
		Pretty = 16,
		Greet = 17,
		Bow = 18,
		Frustrate = 19,
		Shy = 20,
		Think = 21,
		Tease = 22,
		Scare = 23,
		Surprise = 24,
		Cough = 25,
		Applaud = 26,
		Apology = 27,
		Love = 28,
		Twinkle = 29,
		Serious = 30,
		Follow = 31,
	}

	public enum EquipmentGrade
	{
		Undefined = 0,
		C = 1,
		B = 2,
		A = 3,
		S = 4,
	}

	public enum EventQuestActionType
	{
		Undefined = 0,
		NpcOrderSupply = 1,
	}

	public enum EventType
	{
		Undefined = 0,
		Attendance = 1,
		PaymentEvent = 2,
		WebLink = 3,
	}

	public enum FacialExpressions
	{
		Undefined = 0,
		Doubt = 1,
		Exhausted = 2,
		RollingEyes = 3,
		Scorn = 4,
		Sleepy = 5,
		Upset = 6,
		Murmur = 7,
		Yes = 8,
		No = 9,
		Smile = 10,
		Joy = 11,
		Angry = 12,
		Sad = 13,
		Confuse = 14,
		Question = 15,
		Boring = 16,
		Pain = 17,
		Lonely = 18,
		Laugh = 19,
		Roll = 20,
		Kiss = 21,
		HandKiss = 22,
		Pretty = 23,
		Greet = 24,
		Bow = 25,
		Frustrate = 26,
		Shy = 27,
		Think = 28,
		Tease = 29,
		Scare = 30,
		Surprise = 31,
		Cough = 32,
		Applaud = 33,
		Apology = 34,
		Love = 35,
		Twinkle = 36,
		Serious = 37,
		Follow = 38,
	}

	/// <summary>
	/// No zero sentinel: default(FactoryType) is CanningMachine, so an unset field can't be told
	/// apart from a real CanningMachine by value alone.
	/// </summary>
	public enum FactoryType
	{
		CanningMachine = 0,
		Dairy = 1,
		EspressoMachine = 2,
		FloatMaker = 3,
		FoodDryer = 4,
		ForageMixer = 5,
		Forge = 6,
		Frier = 7,
		GasStove = 8,
		Grill = 9,
		Grinder = 10,
		IcecreamMaker = 11,
		JamMaker = 12,
		Juicer = 13,
		PastaMaker = 14,
		Oven = 15,
		PierreWorkshop = 16,
		PizzaOven = 17,
		RoasterMachine = 18,
		Slicer = 19,
		Steamer = 20,
		SugarMill = 21,
		PastaKitchen = 22,
		PuzzleBlockMaker = 23,
	}

	public enum FieldSlotType
	{
		Undefined = 0,
		WildTree = 1,
		WildRock = 2,
		WildFlower = 3,
		WildShellfish = 4,
		Site = 5,
		Building = 6,
		WildAnimal = 7,
	}

	public enum FishHabitat
	{
		River = 0,
		Sea = 1,
	}

	public enum FishTimeType
	{
		AllDay = 0,
		DayTime = 1,
		NightTime = 2,
		Event = 3,
	}

	/// <summary>
	/// Repeats FurnitureType's members with the same numbers for 0 to 4 and adds WallFurniture and
	/// Window, so any FurnitureType casts into this enum unchanged, while 5 and 6 have no
	/// FurnitureType member.
	/// </summary>
	public enum FurnitureFillterType
	{
		None = 0,
		Furniture = 1,
		Linoleum = 2,
		Wallpaper = 3,
		Partition = 4,
		WallFurniture = 5,
		Window = 6,
	}

	public enum FurnitureType
	{
		None = 0,
		Furniture = 1,
		Linoleum = 2,
		Wallpaper = 3,
		Partition = 4,
	}

	/// <summary>
	/// Agrees with RandomBoxSetType for 2 to 6 but swaps the last two: Ticket is 7 and Artifact 8
	/// here, Artifact 7 and Ticket 8 there; RandomBoxSetType also names 1 BoxCoin and adds BoxExp
	/// at 9.
	/// </summary>
	public enum GachaItemType
	{
		None = 0,
		Coin = 1,
		Crystal = 2,
		Heart = 3,
		Stuff = 4,
		Equipment = 5,
		Furniture = 6,
		Ticket = 7,
		Artifact = 8,
	}

	public enum Gender
	{
		Undefined = 0,
		Male = 1,
		Female = 2,
		Both = 3,
	}

	/// <summary>
	/// Has no zero sentinel, and shares names with GoalItemEventAction at other numbers: GachaPick
	/// is 2 here and 3 there, BoatClose 5 here and 4 there. The two rose members exist only here.
	/// </summary>
	public enum GoalAchieveEventAction
	{
		BoardOrderItemSupply = 0,
		RaftCloseAllBoxClose = 1,
		GachaPick = 2,
		PinkRoseAdd = 3,
		RedRoseAdd = 4,
		BoatClose = 5,
		ThemeShopBuyTicket = 6,
	}

	public enum GoalItemEventAction
	{
		LevelUp = 0,
		BoardOrderItemSupply = 1,
		RaftCloseAllBoxClose = 2,
		GachaPick = 3,
		BoatClose = 4,
		ThemeShopBuyTicket = 5,
	}

	public enum GuideIconType
	{
		Unknown = 0,
		Npc = 1,
		Stuff = 2,
		Farm = 3,
		Factory = 4,
		Facility = 5,
		Livestock = 6,
		Ranch = 7,
	}

	public enum MailType
	{
		StorageFull = 0,
		Coupon = 1,
		PaymentFirstEvent = 2,
		PeriodItemEvent = 3,
		SpecialtyMakerHanderReward = 4,
		FameReward = 5,
	}

	/// <summary>
	/// Overlaps SideQuestActionType by name only: FactoryCompletePossess is 6 here and 1 there,
	/// LivestockPossess 14 here and 5 there.
	/// </summary>
	public enum MainQuestActionType
	{
		Undefined = 0,
		AquariumFishAdd = 1,
		WildAnimalKick = 2,
		FixedNpcOrderSupply = 3,
		NpcTalk = 4,
		BoardOrderComplete = 5,
		FactoryCompletePossess = 6,
		FactoryProductCollect = 7,
		FarmPossess = 8,
		FarmCropCollect = 9,
		FieldPointPossess = 10,
		RoadShopItemSell = 11,
		ShopPossess = 12,
		RanchCompletePossess = 13,
		LivestockPossess = 14,
		FriendPossess = 15,
		LivestockFeedPut = 16,
		FriendTownVisit = 17,
		TreeFruitCollect = 18,
		LivestockProductCollect = 19,
		RoadShopItemBuy = 20,
		RaftClose = 21,
		FriendRaftBoxSupply = 22,
		Fishing = 23,
		PondFishingJoin = 24,
		FarmCropWater = 25,
		LetterAdd = 26,
		WildShellfishCollect = 27,
		EquipmentBuy = 28,
		FurnitureBuy = 29,
		InteriorPointPossess = 30,
		WildTreeCollect = 31,
		WildFlowerCollect = 32,
		SpecialtyMakerHand = 33,
		BoatOrderSupplyDone = 34,
		FacilityAction = 35,
		FacilityCompletePossess = 36,
		FacilityMove = 37,
	}

	/// <summary>
	/// Zero is Equals, not a sentinel, so an unset operation reads as Equals.
	/// </summary>
	public enum MatchOperation
	{
		Equals = 0,
		Contains = 1,
		StartsWith = 2,
		Greater = 3,
		GreaterOrEquals = 4,
		Less = 5,
		LessOrEquals = 6,
	}

	public enum MatchTarget
	{
		None = 0,
		OperatingSystem = 1,
		DeviceModel = 2,
		GraphicDeviceName = 3,
		GraphicShaderLevel = 4,
	}

	public enum MoneyAccumulationEventCategory
	{
		Incoming = 0,
	}

	public enum MoneyAccumulationEventMoney
	{
		Coin = 0,
		Crystal = 1,
		Heart = 2,
	}

	/// <summary>
	/// Same members and numbers as RankingPeriod, so a cast between the two keeps its meaning.
	/// </summary>
	public enum MoneyAccumulationEventPeriod
	{
		All = 0,
		Daily = 1,
	}

	public enum PermitActionType
	{
		Undefined = 0,
		TownTrip = 1,
		RoadShop = 2,
		BoardOrder = 3,
		Fishing = 4,
		Roulette = 5,
		Bingo = 6,
		PondFishing = 7,
		Bridge = 8,
		RailroadCrossing = 9,
		DwellerInvitation = 10,
		Gacha = 11,
		HouseEnter = 12,
		AdLetter = 13,
		AdRoadShop = 14,
		AdBoardOrder = 15,
		Chat = 16,
		BoatOrder = 17,
		TimeOrder = 18,
		RoadShopAdvertPaper = 19,
		LuckyShop = 20,
		FacilityTab = 21,
		SpecialBuildingTab = 22,
		FieldPropTab = 23,
		ClothCollection = 24,
		FurnitureCollection = 25,
		ContentsCollection = 26,
		Rose = 27,
		Mail = 28,
		Ranking = 29,
	}

	public enum PresetCategory
	{
		Unknown = 0,
		Preset = 1,
		Tutorial = 2,
	}

	public enum PresetType
	{
		Unknown = 0,
		House = 1,
		WareHouse = 2,
		Farm = 3,
		Factory = 4,
		Ranch = 5,
		FieldDeco = 6,
		Shop = 7,
		SlotBuilding = 8,
		BeautyShop = 9,
	}

	public enum PushStringType
	{
		Undefined = 0,
		LetterAdd = 1,
		RoadShopBuy = 2,
		FriendAdd = 3,
		RaftHelp = 4,
		EquipmentShopItemBuy = 5,
		FurnitureShopItemBuy = 6,
		PackageAdd = 7,
		PosyAdd = 8,
		SpecialtyMakerHand = 9,
		BoatHelp = 10,
	}

	public enum QuestShortCutType
	{
		Undefined = 0,
		NPC = 1,
		Factory = 2,
		UI_Factory = 3,
		UI_Social = 4,
		Site = 5,
		Tree = 6,
		UI_Tree = 7,
		Pond = 8,
		WildObject = 9,
		UI_Popup_Find = 10,
		Farm = 11,
		Crop = 12,
		Animal = 13,
		Ranch = 14,
		UI_Ranch = 15,
		Livestock = 16,
		UI_Livestock = 17,
		Shop = 18,
		BoardOrder = 19,
		RoadShop = 20,
		Fishing = 21,
		Raft = 22,
		House = 23,
		UI_SocialHelp = 24,
		BoatOrder = 25,
		UI_Artifact = 26,
		BuildFacility = 27,
		UseFacility = 28,
		Facility = 29,
		UI_Facility = 30,
	}

	public enum RanchType
	{
		Egg = 0,
		Milk = 1,
		Pork = 2,
	}

	public enum RandomBoxGrade
	{
		Unknown = 0,
		B = 1,
	}

	public enum RandomBoxSetType
	{
		Unknown = 0,
		BoxCoin = 1,
		Crystal = 2,
		Heart = 3,
		Stuff = 4,
		Equipment = 5,
		Furniture = 6,
		Artifact = 7,
		Ticket = 8,
		BoxExp = 9,
	}

	public enum RankingCategory
	{
		Undefined = 0,
		TownVisitor = 1,
		RaftPoint = 2,
		PondFishing = 3,
	}

	public enum RankingPeriod
	{
		All = 0,
		Daily = 1,
	}

	public enum RoseShopExchangeType
	{
		Unknown = 0,
		CrystalToTicket = 1,
		TicketToCrystal = 2,
	}

	public enum RoseType
	{
		PinkRoseGift = 0,
		RedRoseGift = 1,
	}

	public enum SaleItemCategory
	{
		None = 0,
		ChanceShop = 1,
		GoalItemEvent = 2,
		LevelChanceShop = 3,
		Money = 4,
		SpecialItemEventSlot = 5,
	}

	public enum ShopType
	{
		EquipmentShop = 0,
		FurnitureShop = 1,
	}

	public enum SideQuestActionType
	{
		Undefined = 0,
		FactoryCompletePossess = 1,
		RanchCompletePossess = 2,
		BoatOrderSupplyDone = 3,
		FacilityCompletePossess = 4,
		LivestockPossess = 5,
	}

	public enum SkillType
	{
		Farm = 0,
		Factory = 1,
		Ranch = 2,
		Tree = 3,
	}

	public enum SlotBuildingType
	{
		Undefined = 0,
		Dock = 1,
	}

	/// <summary>
	/// Bit flags, one power of two per slot, so a mask of all seven slots is 127 and both hands
	/// together are 32 | 64 = 96. Undefined is the empty mask; as with Direction,
	/// HasFlag(Socket.Undefined) is true for every value.
	/// </summary>
	[System.Flags]
	public enum Socket
	{
		Undefined = 0,
		Hair = 1,
		Face = 2,
		Body = 4,
		HeadAcc = 8,
		BodyAcc = 16,
		RightHand = 32,
		LeftHand = 64,
	}

	public enum SpecialItemEventType
	{
		Basic = 0,
		Luxury = 1,
	}

	public enum SpecialtyAssemblyType
	{
		None = 0,
		Complete = 1,
		Piece = 2,
	}

	public enum StuffRare
	{
		Undefined = 0,
		ExpandRare = 1,
		ToolRare = 2,
		AnimalRare = 3,
	}

	public enum StuffType
	{
		Undefined = 0,
		Barn = 1,
		Silo = 2,
		HarvestBuilding = 3,
	}

	public enum SurveyType
	{
		None = 0,
		Survey = 1,
		Feedback = 2,
	}

	public enum ThemeShopItemType
	{
		Undefined = 0,
		Artifact = 1,
		Specialty = 2,
		Ticket = 3,
	}

	public enum TicketGrade
	{
		Undefined = 0,
		B = 1,
		A = 2,
		S = 3,
		SS = 4,
	}

	/// <summary>
	/// Shares names with TicketType at different numbers, e.g. Dweller is 1 in TicketType and 2
	/// here, ThemeShop 8 there and 7 here, so shop types and ticket types need a by-name mapping.
	/// </summary>
	public enum TicketShopType
	{
		Undefined = 0,
		Season = 1,
		Dweller = 2,
		Megaphone = 3,
		Gacha = 4,
		Lightning = 5,
		PondFishingAuto = 6,
		ThemeShop = 7,
		PackageStamp = 8,
	}

	public enum TicketType
	{
		Undefined = 0,
		Dweller = 1,
		Megaphone = 2,
		Gacha = 3,
		RandomBox = 4,
		Event = 5,
		PackageStamp = 6,
		PuzzleCoupon = 7,
		ThemeShop = 8,
		Lightning = 9,
		PondFishingAuto = 10,
		Rose = 11,
		Gem = 12,
		Skill = 13,
		DwellerCard = 14,
		Social = 15,
	}

	/// <summary>
	/// Zero is Clear, so an unset or zero-filled weather field reads as Clear.
	/// </summary>
	public enum TownWeatherType
	{
		Clear = 0,
		Rainy = 1,
		Snowy = 2,
		Sakura = 3,
	}

}
