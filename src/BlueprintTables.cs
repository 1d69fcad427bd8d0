/*
 * Declares the typed containers that BlueprintStorage.Load passes to TableReader.LoadTables.
 * BlueprintTables receives the base tables read from "Blueprints". L10NBlueprintTables, reached
 * through the L10N property, receives the current language's tables. The public fields have no
 * initializers here, so each holds its default unless loading assigns it. Field names are the
 * handles the rest of the program reads, such as Tables.Constant or Tables.L10N.UIString, and some
 * differ from their table type's name.
 */
using Core.Utility;
using QuavaRix;
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

/// <summary>
/// Root target of the first LoadTables call in BlueprintStorage.Load.
/// </summary>
public class BlueprintTables
{
    public AchievementTable Achievement;
    public ActionPermitTable ActionPermit;
    public AdvertTable Advert;
    public AnimalTable Animal;
    public AquariumTable Aquarium;
    public ArtifactTable Artifact;
    public AvatarMakeItemTable AvatarMakeItem;
    public AvatarPreferenceTable AvatarPreference;
    public BeautyShopTable BeautyShop;
    /// <summary>
    /// The field name differs from its type; the localized counterpart is named BingoMission.
    /// </summary>
    public BingoMissionTable BingoMissionReward;
    /// <summary>
    /// Holds BoardOrderCostTable records; MakeBoardCostValue copies them into the list returned by
    /// GetBoardCostList.
    /// </summary>
    public BoardOrderCostTable BoardCost;
    public BoatTable Boat;
    public BoatOrderRewardTable BoatOrderReward;
    public ChanceShopTable ChanceShop;
    public ChatChannelTable ChatChannel;
    public ClothBagTable ClothBag;
    public ClothCollectionTable ClothCollection;
    public CoinPackTable CoinPack;
    /// <summary>
    /// Indexed by ConstantType in the GetConstant* methods, which parse each record's Value text.
    /// </summary>
    public ConstantTable Constant;
    public CropTable Crop;
    public DeviceCapOptOutTable DeviceCapOptOut;
    public DwellerTable Dweller;
    public DwellerMissionTable DwellerMission;
    public DwellerActionSlotTable DwellerActionSlot;
    public DwellerOrderTable DwellerOrder;
    public DwellerOrderRewardTable DwellerOrderReward;
    public EmotionTable Emotion;
    public EquipmentTable Equipment;
    public FacebookFriendRewardTable FacebookFriendReward;
    /// <summary>
    /// Grouped by ExprID and Name in MakeFacialExprMap, and scanned again by the ReferenceID 0
    /// fallback in GetFacialExpr.
    /// </summary>
    public FacialExprTable FacialExpr;
    public FacilityTable Facility;
    public FactoryRecipeTable FactoryRecipe;
    /// <summary>
    /// Read through LevLimit1/2 and Price1/2 when building the factory unlock tiers.
    /// </summary>
    public FactoryTable Factory;
    public FameTable Fame;
    public FamePaymentBonusTable FamePaymentBonus;
    public FAQTable FAQ;
    public FarmTable Farm;
    public FarmQtyTable FarmQty;
    public FieldSlotTable FieldSlot;
    public FishingFloatTable FishingFloat;
    public FishTable Fish;
    public FishGradeTable FishGrade;
    public FurnitureTable Furniture;
    public FurnitureCollectionTable FurnitureCollection;
    public GachaCostTable GachaCost;
    public TutorialTable Tutorial;
    public HairColorTable HairColor;
    public HouseTable House;
    public MoneyTable Money;
    public LaboratoryTable Laboratory;
    public LevelChanceShopTable LevelChanceShop;
    public LivestockTable Livestock;
    public LocalPushTable LocalPush;
    public NpcTable Npc;
    public QuestGuideTable QuestGuide;
    public QuestShortCutTable QuestShortCut;
    public QuestShortCutEventOrderTable QuestShortCutEventOrder;
    public MailTable Mail;
    public MainQuestTable MainQuest;
    public EventQuestTable EventQuest;
    /// <summary>
    /// Each record supplies an Apple or a Google product code to RequestPaymentData.
    /// </summary>
    public PaymentTable Payment;
    public FishingGradeTable FishingGrade;
    public PondFishingRewardTable PondFishingReward;
    public PresetTable Preset;
    public RaftOrderTable RaftOrder;
    public RaftOrderLevelTable RaftOrderLevel;
    /// <summary>
    /// Read through LevLimit1 to LevLimit3 and matching prices when building the ranch unlock
    /// tiers.
    /// </summary>
    public RanchTable Ranch;
    public RandomBoxTable RandomBox;
    public RoseShopTable RoseShop;
    public ShellfishTable Shellfish;
    public ShopScheduleTable ShopSchedule;
    public ShopTable Shop;
    public SiteTable Site;
    public SideQuestTable SideQuest;
    public SkillTable Skill;
    public SkillTicketExchangeTable SkillTicketExchange;
    public SkinColorTable SkinColor;
    public SlotBuildingTable SlotBuilding;
    /// <summary>
    /// Searched by GroupID and Grade in GetNextSpecialty.
    /// </summary>
    public SpecialtyTable Specialty;
    public StuffTable Stuff;
    public TargetActionTable TargetAction;
    public ThemeShopTable ThemeShop;
    public ThemeShopPickTable ThemeShopPick;
    public ThemeShopPickSetTable ThemeShopPickSet;
    public ThemeShopExchangeTable ThemeShopExchange;
    public TicketTable Ticket;
    public TicketShopItemTable TicketShopItem;
    /// <summary>
    /// Copied in enumeration order into the list returned by GetTimeCostList.
    /// </summary>
    public TimeCostTable TimeCost;
    public TimeOrderTable TimeOrder;
    public TreeTable Tree;
    public UIEventTable UIEvent;
    public UserLevelTable UserLevel;
    /// <summary>
    /// Searched by Type (Silo or Barn) and Grade in GetNextWarehouse.
    /// </summary>
    public WareHouseTable WareHouse;
    public WeatherTable Weather;

    /// <summary>
    /// The setter is private, so the instance created in the constructor is the one Load fills for
    /// the current language.
    /// </summary>
    public L10NBlueprintTables L10N { get; private set; }

    public BlueprintTables()
    {
        // Must exist before loading, because Load passes this object as the target of the language
        // LoadTables call.
        L10N = new L10NBlueprintTables();
    }
}

/// <summary>
/// Target of the second LoadTables call, read from the language subfolder of "Blueprints".
/// </summary>
public class L10NBlueprintTables
{
    public L10N.AchievementTable Achievement;
    public L10N.AnimalTable Animal;
    public L10N.AquariumTable Aquarium;
    public L10N.ArtifactTable Artifact;
    public L10N.BeautyShopTable BeautyShop;
    public L10N.BingoMissionTable BingoMission;
    public L10N.ChanceShopTable ChanceShop;
    public L10N.ChatChannelTable ChatChannel;
    public L10N.ClothCollectionTable ClothCollection;
    public L10N.CropTable Crop;
    public L10N.DialogTable Dialog;
    public L10N.DwellerTable Dweller;
    public L10N.EmotionTable Emotion;
    public L10N.EquipmentTable Equipment;
    public L10N.FacebookFriendRewardTable FacebookFriendReward;
    public L10N.FacilityTable Facility;
    public L10N.FactoryTable Factory;
    public L10N.FameTable Fame;
    public L10N.FAQTable FAQ;
    public L10N.FarmTable Farm;
    public L10N.FishTable Fish;
    public L10N.FurnitureTable Furniture;
    public L10N.FurnitureCollectionTable FurnitureCollection;
    public L10N.HouseTable House;
    public L10N.LaboratoryTable Laboratory;
    public L10N.LevelChanceShopTable LevelChanceShop;
    public L10N.LivestockTable Livestock;
    /// <summary>
    /// Named LocalPushString, unlike LocalPush in BlueprintTables.
    /// </summary>
    public L10N.LocalPushStringTable LocalPushString;
    public L10N.MailTable Mail;
    public L10N.MainQuestStringTable MainQuestString;
    public L10N.EventQuestStringTable EventQuestString;
    public L10N.NpcTable Npc;        
    public L10N.PosyTable Posy;
    public L10N.QuestGuideTable QuestGuide;
    public L10N.RanchTable Ranch;
    public L10N.RandomBoxTable RandomBox;
    public L10N.ShellfishTable Shellfish;
    public L10N.ShopTable Shop;
    public L10N.SideQuestStringTable SideQuestString;
    public L10N.SiteTable Site;
    public L10N.SlotBuildingTable SlotBuilding;
    public L10N.SpecialtyTable Specialty;
    public L10N.StuffTable Stuff;
    public L10N.TargetActionTable TargetAction;
    public L10N.ThemeShopTable ThemeShop;
    public L10N.TicketTable Ticket;
    public L10N.TimeOrderTable TimeOrder;
    public L10N.TimeOrderStringTable TimeOrderString;
    public L10N.TreeTable Tree;
    /// <summary>
    /// GetUIString reads the T text of the record found by id here.
    /// </summary>
    public L10N.UIStringTable UIString;
    public L10N.WareHouseTable WareHouse;
}
