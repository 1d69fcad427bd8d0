/*
 * Declares the UI's fixed vocabulary: small enums for a widget's action, its screen anchor, layer
 * mode, waiting message and the overall UI mode, plus WidgetID, a static class of string
 * constants, and a letter-type enum. None of it holds state or runs code; callers compare against
 * these values. Every enum here relies on implicit numbering from 0 in declaration order, so the
 * order of members is part of each value.
 */
using UnityEngine;


/// <summary>
/// Members take implicit values 0 to 3; None is 0, so a default WidgetAction field or an unset
/// array element reads as None. PendingHide (3) is distinct from Hide (2), so a comparison against
/// Hide does not match a pending one.
/// </summary>
public enum WidgetAction
{
	None,
	Show,
	Hide,
	PendingHide,
}

/// <summary>
/// The first nine members run row by row, left to right, across a 3 by 3 grid, so for values 0 to 8
/// the row is value / 3 and the column is value % 3: Right is 5, giving row 1 and column 2. None is
/// 9, outside the grid, and has to be checked before that arithmetic, since 9 / 3 would give a
/// fourth row.
/// </summary>
public enum WidgetAnchor
{
    TopLeft,
    Top,
    TopRight,
    Left,
    Center,
    Right,
    BottomLeft,
    Bottom,
    BottomRight,
    None,
}

/// <summary>
/// None is 0, the default for an unset value; SingleLayerStackable is 1.
/// </summary>
public enum WidgetLayerMode
{
	None,
	SingleLayerStackable,
}

/// <summary>
/// None is 0; the Wait_ members follow from 1 (Wait_Load) to 5 (Wait_OpenHouse).
/// </summary>
public enum WaitingMessage
{
	None,
	Wait_Load,
	Wait_EnterBuilding,
	Wait_LeaveBuilding,
	Wait_VisitTown,
	Wait_OpenHouse,
}

/// <summary>
/// Values are implicit, from Idle at 0 to WaterTank at 38, so adding a member anywhere but the end
/// shifts the integer of every member after it, and any value saved or compared as an int would
/// then point at a different state.
/// </summary>
public enum UIState
{
	Idle,
	/// <summary>
	/// The three transition members are 1, 2 and 3 and consecutive, so a range test from Transition
	/// to TransitionPost catches all of them.
	/// </summary>
	Transition,
	TransitionPre,
	TransitionPost,
	/// <summary>
	/// Normal is 4, not 0; Idle holds the zero default, so an unset UIState reads as Idle.
	/// </summary>
	Normal,
	Cinematic,
	Tutorial,
	TownLeave,
	GUIView,
	FullScreenView,
	Dialog,
	Emotion,
	SelectMultiTarget,
	FocusTargetAndMoveTo,
	ChangeAvatar,
	MyCostume,
	TryOn,
	BeautyShop,
	/// <summary>
	/// PlaceOutdoorReady through PlaceIndoorSelect are 18 to 23, the outdoor three first (18 to
	/// 20), then the indoor three (21 to 23).
	/// </summary>
	PlaceOutdoorReady,
	PlaceOutdoor,
	PlaceOutdoorSelect,
	PlaceIndoorReadey,
	PlaceIndoor,
	PlaceIndoorSelect,
	/// <summary>
	/// TreeHarvest (24) through WaterTank (38) close the enum; members appended after WaterTank
	/// leave every existing value unchanged.
	/// </summary>
	TreeHarvest,
	TreeCut,
	CropSeed,
	CropHarvest,
	LivestockFeed,
	LivestockGather,
	WildGather,
	FishingFloatThrow,
	FishingResult,
	PondFishing,
	DisplayFurnitre,
	KickAnimal,
	FarmWater,
	ScreenShot,
	WaterTank,
}

/// <summary>
/// Each value is exact text: string == in C# compares ordinally, so spaces, case and wording such
/// as Widget, Button, Hudtip or Magnet must match character for character. Being const, every value
/// is copied into the code that uses it at compile time, so an edit takes effect only where that
/// code is rebuilt.
/// </summary>
public static class WidgetID
{
	/// <summary>
	/// Constants are listed roughly alphabetically by name, but their order here does not affect
	/// any value.
	/// </summary>
	public const string Account = "Account Widget";
	public const string AccountSelect = "Account Select Widget";
	public const string Achieve = "Achieve Widget";
	public const string AdPaper = "AdPaper Widget";
	public const string AllCategory = "All Category Widget";
	public const string Aquarium = "Aquarium Widget";
	public const string AvatarEquip = "Avatar Equip Widget";
	public const string AvatarChange = "Avatar Change Widget";
	/// <summary>
	/// BackscreenL1's value has no L1 suffix, unlike BackscreenL2, and none of the three backscreen
	/// values ends in Widget.
	/// </summary>
	public const string BackscreenL1 = "Backscreen";
	public const string BackscreenL2 = "BackscreenL2";
	public const string BackscreenEmpty = "BackscreenEmpty";
	public const string BeautyShop = "Beauty Shop Widget";
	public const string BuildingOpen = "Building Open Widget";
	public const string BuildingRepair = "Building Repair Widget";
	public const string BuildingTerms = "Building Terms Widget";
	public const string BuildingUpgrade = "Building Upgrade Widget";
	public const string Bingo = "Bingo Widget";
	public const string BoardOrder = "Board Order Widget";
	public const string Bubble = "Bubble Widget";
	public const string ButtonExitMode = "Exit Mode Button";
	public const string ChanceShop = "ChanceShop Widget";
	public const string ClosetCabinetWidget = "Closet Cabinet Widget";
	public const string Chat = "Chat Widget";
	public const string CoinShop = "Coin Shop Widget";
	public const string Coupon = "Coupon Widget";
	public const string CropInfo = "Crop Info Widget";
	public const string CropSeed = "Crop Seed Widget";
	public const string CropSeedConfirm = "Crop Seed Confirm Widget";
	public const string CrystalConfirm = "CrystalUseConfirm Widget";
	public const string CrystalPay = "CrystalPayment Widget";
	public const string DeveloperSetting = "Developer Setting Widget";
	public const string DragonBoat = "DragonBoat Widget";
	public const string Dialog = "Dialog Widget";
	public const string DiamondShop = "Diamond Shop Widget";
	public const string DisplayFurniture = "DisplayFurniture Widget";
	public const string Doddle = "Doddle Widget";
	public const string Dweller = "Dweller Widget";
	public const string DwellerDetail = "Dweller Detail Widget";
	public const string DwellerMission = "Dweller Mission Widget";
	public const string DwellerSupply = "Dweller Supply Widget";
	public const string DwellerTicketChange = "Dweller Ticket Change Widget";
	public const string DwellerOrder = "Dweller Order Widget";
	public const string DwellerOrderSupply = "Dweller Order Supply Widget";
	public const string DwellerOrderReward = "Dweller Order Reward Widget";
	public const string Effect = "Effect Widget";
	public const string Emotion = "Emotion Widget";
	public const string EquipmentCategory = "Equipment Category Widget";
	public const string EquipmentPreview = "Equipment Preview Widget";
	public const string EventBanner = "EventBanner Widget";
	public const string EventShop = "Event Shop Widget";
	public const string ExitPlace = "Exit Place Button";
	public const string Facility = "Facility Widget";
	public const string FactoryComplete = "FactoryComplete Widget";
	public const string FactoryWidget = "Factory Widget";
	public const string FameEffect = "Fame Effect Widget";
	public const string FameRewardInfo = "Fame Reward Info Widget";
	public const string FameInfo = "Fame Info Widget";
	public const string FAQ = "FAQ Widget";
	public const string FieldPointLock = "Field Point Lock Widget";
	public const string Finger = "Finger Widget";
	public const string FishGuidebook = "Fish Guidebook Widget";
	public const string FishingRod = "Fishing Rod Widget";
	public const string FishingMessage = "Fishing Message Widget";
	public const string FishingResult = "Fishing Result Widget";
	/// <summary>
	/// FloatingMessage and FloatingPondMessage end in Message, not Widget.
	/// </summary>
	public const string FloatingMessage = "Floating Message";
	public const string FloatingPondMessage = "Floating Pond Message";
	public const string Friend = "Friend Widget";
	public const string FriendRecommend = "Friend Recommend Widget";
	public const string FurintureCategory = "Furniture Category Widget";
	public const string FurnitureOnOff = "Furniture OnOff Button";
	public const string FurnitureMode = "Furniture Mode Button";
	public const string Gacha = "Gacha Widget";
	public const string GuideMessage = "Guide Message";
	/// <summary>
	/// The Hudtip entries have no Widget suffix; each value starts with Hudtip and a space.
	/// </summary>
	public const string HudtipFieldPoint = "Hudtip Field Point";
	public const string HudtipHeart = "Hudtip Heart";
	public const string HudtipInteriorPoint = "Hudtip Interior Point";
	public const string HudtipWatering = "Hudtip Watering";
	public const string HudtipFishFeed = "Hudtip Fish Feed";
	public const string HudtipLetter = "Hudtip Letter";
	public const string HudtipPackage = "Hudtip Package";
	public const string HudtipRose = "Hudtip Rose";
	public const string HudtipSpecialty = "Hudtip Specialty";
	public const string InputBlockScreen = "InputBlockScreen";
	public const string InteriorUpgrade = "Interior Upgrade Widget";
	public const string Package = "Package Widget";
	public const string Letter = "Letter Widget";
	public const string LetterGuide = "Letter Guide Widget";
	public const string LetterAdvert = "Letter Advert Widget";
	public const string LevelChanceShop = "LevelChanceShop Widget";
	public const string LevelLock = "LevelLock Widget";
	public const string LevelUp = "Level Up Widget";
	public const string LineNotiGacha = "Line Noti Gacha Widget";
	public const string LineNotiChat = "Line Noti Chat Widget";
	public const string LineNotiPosy = "Line Noti Posy Widget";
	public const string LineNotiSpecialty = "Line Noti Specialty Widget";
	public const string LineSpecialNotiChat = "Line Special Noti Chat Widget";
	public const string LocatorAvatar = "Avatar Locator Widget";
	public const string LocatorDragonBoat = "DragonBoat Locator Widget";
	public const string LocatorFriend = "Friend Locator Widget";
	public const string LocatorObject = "Object Locator Widget";
	public const string LocatorSpecialty = "Specialty Locator Widget";
	public const string LocatorRaft = "Raft Locator Widget";
	public const string LocatorTalkTree = "TalkTree Locator Widget";
	public const string LoginEvent = "Login Event Widget";
	public const string LongPress = "LongPress Widget";
	/// <summary>
	/// Magnet entries also drop the Widget suffix, and MagnetMail's value ends in MailBox rather
	/// than Mail.
	/// </summary>
	public const string MagnetCoin = "Magnet Coin";
	public const string MagnetCrystal = "Magnet Crystal";
	public const string MagnetSkillExp = "Magnet Skill Exp";
	public const string MagnetTicket = "Magnet Ticket";
	public const string MagnetHeart = "Magnet Heart";
	public const string MagnetEquipment = "Magnet Equipment";
	public const string MagnetExp = "Magnet Exp";
	public const string MagnetFame = "Magnet Fame";
	public const string MagnetFavor = "Magnet Favor";
	public const string MagnetFieldDeco = "Magnet FieldDeco";
	public const string MagnetFieldPoint = "Magnet FieldPoint";
	public const string MagnetFurniture = "Magnet Furniture";
	public const string MagnetItem = "Magnet Item";
	public const string MagnetFish = "Magnet Fish";
	public const string MagnetMail = "Magnet MailBox";
	public const string MagnetRaftLine = "Magnet RaftLine";
	public const string MailBox = "MailBox Widget";
	public const string MailBoxMulti = "MailBox Multi Widget";
	public const string MailBoxGift = "MailBox Gift Widget";
	public const string MainHUD = "Main HUD Widget";
	public const string Megaphone = "Megaphone Widget";
	public const string Message = "Message Widget";
	public const string ModelessDialog = "Dialog Widget";
	public const string MoveOutdoor = "MoveOutdoor Widget";
	public const string MoveIndoor = "MoveIndoor Widget";
	public const string MySocialInfo = "MySocialInfo Widget";
	public const string NamePlate = "NamePlate Widget";
	public const string NetworkAlert = "Network Alert Widget";
	public const string Notice = "Notice Widget";
	public const string Notice2 = "Notice2 Widget";
	public const string OneToOneChat = "OneToOneChat Widget";
	public const string OneToOneNoti = "OneToOneNoti Widget";
	public const string OneToOneWait = "OneToOneWait Widget";
	public const string PlaceIndoor = "Place Indoor Widget";
	public const string PondFishing = "Pond Fishing Widget";
	public const string PondFishingHP = "Pond Fishing HP Widget";
	public const string PondFishingReel = "Pond Fishing Reel Widget";
	public const string PondFishingRankBoard = "Pond Fishing Rank Board Widget";
	public const string PondFishingRankToast = "Pond Fishing Rank Toast Widget";
	public const string PondFishingBest = "Pond Fishing Best Widget";
	public const string PropSelect = "PropSelect Widget";
	public const string PropStore = "Prop Store Widget";
	public const string PropThemePick = "Prop Theme Pick Widget";
	public const string Quest = "Quest Widget";
	public const string QuestInfo = "Quest Info Widget";
	public const string QuestReward = "Quest Reward Widget";
	public const string Question = "Question Widget";
	public const string Raft = "Raft Widget";
	public const string RaftWait = "Raft Wait Widget";
	public const string RandomBox = "RandomBox Widget";
	public const string RandomBoxReward = "RandomBox Reward Widget";
	public const string Ranking = "Ranking Widget";
	public const string RankingReward = "RankingReward Widget";
	public const string RankingResult = "RankingResult Widget";
	public const string RoadShopItemInfo = "RoadShopItem Widget";
	public const string RoadShopSell = "RoadShopSell Widget";
	public const string RoadShop = "RoadShop Widget";
	public const string Roulette = "Roulette Widget";
	public const string RoseExchange = "Rose Exchange Widget";
	public const string RoseGift = "Rose Gift Widget";
	public const string RoseInfo = "Rose Info Widget";
	public const string RoseShop = "Rose Shop Widget";
	public const string ScreenEffect = "Screen Effect Widget";
	public const string ScreenShot = "Screen Shot Widget";
	public const string Setting = "Setting Widget";
	/// <summary>
	/// The value is Sink Item, with neither Widget nor Button.
	/// </summary>
	public const string SinkItem = "Sink Item";
	public const string Site = "Site Widget";
	public const string Skill = "Skill Widget";
	public const string SocialInfo = "SocialInfo Widget";
	public const string Specialty = "Specialty Widget";
	public const string SpecialtyHand = "SpecialtyHand Widget";
	public const string SpecialtyRose = "Specialty Rose Widget";
	public const string SpecialtyUpgrade = "Specialty Upgrade Widget";
	public const string SpecialtyUpgradeFloating = "Specialty Upgrade Floating";
	public const string Storage = "Storage Widget";
	public const string StorageInfo = "Storage Info Widget";
	public const string StorageFull = "Storage Full Widget";
	public const string StringInput = "String Input Widget";
	public const string Survey = "Survey Widget";
	public const string SysMessage = "System Message Widget";
	public const string TargetAction = "Target Action Widget";
	public const string TimeOrderSupply = "TimeOrder Supply Widget";
	public const string TicketShop = "Ticket Shop Widget";
	/// <summary>
	/// Tooltip entries omit Widget too; each begins with Tooltip and a space.
	/// </summary>
	public const string TooltipActionButton = "Tooltip Action Button";
	public const string TooltipCollection = "Tooltip Collection";
	public const string TooltipDweller = "Tooltip Dweller";
	public const string TooltipEquipment = "Tooltip Equipment";
	public const string TooltipFurnitureItem = "Tooltip Furniture Item";
	public const string TooltipGacha = "Tooltip Gacha";
	public const string TooltipHouse = "Tooltip House";
	public const string TooltipInteriorLack = "Tooltip Interior Lack";
	public const string TooltipMessage = "Tooltip Message";
	public const string TooltipOutdoorProp = "Tooltip Outdoor Prop";
	public const string TooltipPointLack = "Tooltip Point Lack";
	public const string TooltipPropAction = "Tooltip Prop Action";
	public const string TooltipRoseItem = "Tooltip Rose Item";
	public const string TooltipStorageItem = "Tooltip Storage Item";
	public const string TownName = "TownName Widget";
	public const string Trade = "Trade Widget";
	public const string TryOn = "TryOn Widget";
	public const string TouchArrowBack = "Touch Arrow Back Widget";
	public const string TouchArrowSurface = "Touch Arrow Surface Widget";
	public const string UnderConstruction = "UnderConstruction Widget";
}

/// <summary>
/// Letter is 0, Package 1 and Posy 2, implicit and in declaration order.
/// </summary>
public enum UILetterType
{
	Letter,
	Package,
	Posy,
}
