/*
 * Holds one avatar's full state and converts it to and from a Thrift protocol stream. Each
 * property setter stores its value and raises a matching flag in the private Isset struct. Write
 * checks those flags, along with null, empty-string and empty-list tests, to decide which numbered
 * fields to emit. Read walks incoming fields until the stop marker, matches each by numeric ID and
 * wire type, and assigns through the same setters, so everything it reads is marked as set. Nested
 * structs and list elements serialize themselves on the same protocol, inside the recursion-depth
 * bracket both methods keep.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// Implements TBase through its Read and Write methods. The class keeps no invariants between its
  /// members. Each property is an independent slot paired with one flag in __isset, and the only
  /// coupling is that Read and Write must agree on the numeric field ID and wire type of every
  /// member. If a member is added, it needs a backing field, a property whose setter raises a new
  /// flag, a case in Read's switch and a guarded block in Write, all under one unused ID.
  /// </summary>
  public class AvatarBag : TBase
  {
    /// <summary>
    /// Holds the value behind field 1. It is carried on the wire as a 32-bit integer and cast back
    /// to this type when read, so any int in the stream becomes a value of this type.
    /// </summary>
    private global::QuavaRix.Blueprint.Gender _Gender;
    private AvatarOutfit _Outfit;
    /// <summary>
    /// Nickname and Greeting are the two string slots, fields 3 and 13. An empty or null string is
    /// never written, even if it was set, so a reader of that output leaves the property null.
    /// </summary>
    private string _Nickname;
    private AvatarLevel _AvatarLevel;
    private AvatarMoney _AvatarMoney;
    private Bingo _Bingo;
    private FishKeepnet _FishKeepnet;
    /// <summary>
    /// Field 8 travels as an I16, so the range is -32768 to 32767. Unlike the reference-typed
    /// slots, it is written whenever its flag is set, including when the value is zero.
    /// </summary>
    private short _GameFriendCount;
    private FurnitureInfo _Furniture;
    private ArtifactInfo _Artifact;
    private BarnInfo _Barn;
    private SiloInfo _Silo;
    private string _Greeting;
    /// <summary>
    /// Stored as a DateTime but sent as a 64-bit tick count under field 15. The tick count carries
    /// no DateTimeKind, so Read always rebuilds it with Kind set to Unspecified.
    /// </summary>
    private DateTime _LastEventQuestSyncAt;
    /// <summary>
    /// This and every other List-typed slot except _OutfitBeautyBoughtList holds structs that write
    /// and read themselves. Write sends such a list only when it is non-null, flagged and has at
    /// least one element.
    /// </summary>
    private List<EventQuest> _EventQuestList;
    private List<SaleItem> _SaleItemList;
    /// <summary>
    /// Field 18 is cast to and from int at the protocol boundary, the same way field 1 is.
    /// </summary>
    private LoginFreq _LoginFreq;
    private List<TicketItem> _TicketList;
    /// <summary>
    /// Field 20 is the only plain 64-bit integer slot. It is written whenever its flag is set, with
    /// zero included.
    /// </summary>
    private long _FacebookFriendListChecksum;
    private int _FacebookFriendRewardRef;
    private List<Advert> _AdvertList;
    private LetterPaperInfo _LetterPaperInfo;
    private FarmWaterBucketInfo _FarmWaterBucketInfo;
    private AquariumFishFeedInfo _AquariumFishFeedInfo;
    private List<Achievement> _AchievementList;
    private RandomBox _RandomBox;
    private AttendanceBasic _AttendanceBasic;
    private AvatarAttendanceBasic _AvatarAttendanceBasic;
    private AttendanceEvent _AttendanceEvent;
    private AvatarAttendanceEvent _AvatarAttendanceEvent;
    private PaymentFirstEvent _PaymentFirstEvent;
    /// <summary>
    /// Field 33 is a bool. Once set it is always written, so an explicit false reaches the reader.
    /// A bag that never set it sends nothing, and a fresh reader keeps the default false without
    /// raising the flag.
    /// </summary>
    private bool _PaymentFirst;
    private List<SpecialItemEvent> _SpecialItemEventList;
    private List<AvatarSpecialItemEvent> _AvatarSpecialItemEventList;
    private List<MarketOption> _MarketOptionList;
    private List<MoneyAccumulationEvent> _MoneyAccumulationEventList;
    private List<AvatarMoneyAccumulationEvent> _AvatarMoneyAccumulationEventList;
    private List<AvatarPreference> _AvatarPreferenceList;
    private List<Mail> _MailList;
    private AvatarPondFishing _AvatarPondFishing;
    private List<BannerEvent> _BannerEventList;
    private short _NicknameChangeCount;
    private int _ChatChannelRef;
    private bool _OutfitOriginReplaced;
    private AvatarSpecialBoardOrder _AvatarSpecialBoardOrder;
    private List<SpecialtyItem> _SpecialtyItemList;
    /// <summary>
    /// The property for this slot is named HandInfo, not after its type. Field 48 on the wire.
    /// </summary>
    private AvatarSpecialtyMakerHandInfo _HandInfo;
    private AvatarFame _AvatarFame;
    private List<AvatarChanceShop> _AvatarChanceShopList;
    private List<GoalItemEvent> _GoalItemEventList;
    private List<AvatarGoalItemEvent> _AvatarGoalItemEventList;
    private List<FameChangeBase> _FameChangeList;
    private AttendanceComebackEvent _AttendanceComebackEvent;
    private AvatarAttendanceComebackEvent _AvatarAttendanceComebackEvent;
    private AvatarFishingGrade _AvatarFishingGrade;
    private AvatarLevelChanceShop _AvatarLevelChanceShop;
    private List<GoalAchieveEvent> _GoalAchieveEventList;
    private List<AvatarGoalAchieveEvent> _AvatarGoalAchieveEventList;
    private List<AvatarSkill> _SkillList;
    /// <summary>
    /// This is the only list of primitives in the class. Its elements are written and read as raw
    /// I32 values under field 61, not as nested structs.
    /// </summary>
    private List<int> _OutfitBeautyBoughtList;
    private List<ClothBag> _ClothBagList;
    private ClothRecord _ClothRecord;
    private ClothCollection _ClothCollection;
    private MainQuest _MainQuest;
    private TimeOrder _TimeOrder;
    private FurnitureRecord _FurnitureRecord;
    private ArtifactRecord _ArtifactRecord;
    private List<ClothCabinetItem> _ClothCabinetItemList;
    private List<Survey> _SurveyList;
    private FurnitureCollection _FurnitureCollection;
    private Tutorial _Tutorial;
    private Gacha _Gacha;
    private List<BoardOrderItem> _BoardOrderItemList;
    /// <summary>
    /// Field 75 is the highest ID. IDs 1 through 75 are covered except 14, which Read does not
    /// match.
    /// </summary>
    private SideQuest _SideQuest;

    /// <summary>
    /// Leaves every reference slot null, every value slot at its default and every Isset flag
    /// false. Writing a freshly built bag therefore emits only the struct envelope and the stop
    /// marker.
    /// </summary>
    public AvatarBag()
    {
    }

    /// <summary>
    /// Field 1. Because the flag is the only test Write applies, assigning the default value still
    /// causes it to be sent.
    /// </summary>
    public global::QuavaRix.Blueprint.Gender Gender
    {
      get
      {
        return _Gender;
      }
      // The flag is raised before the store and is never lowered anywhere in the class. Once a
      // property has been assigned, even to the value it already had, it counts as set for the
      // life of this instance.
      set
      {
        __isset.Gender = true;
        this._Gender = value;
      }
    }

    /// <summary>
    /// The getter returns the stored reference as is. Changes made through it are visible to Write
    /// without touching the flag again.
    /// </summary>
    public AvatarOutfit Outfit
    {
      get
      {
        return _Outfit;
      }
      // Assigning null still raises the flag, but Write also requires a non-null reference, so a
      // null Outfit is simply not emitted.
      set
      {
        __isset.Outfit = true;
        this._Outfit = value;
      }
    }

    /// <summary>
    /// Field 3, typed as a Thrift string. Setting it to "" marks it set, but Write skips empty
    /// strings, so such a value never reaches the stream.
    /// </summary>
    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public AvatarLevel AvatarLevel
    {
      get
      {
        return _AvatarLevel;
      }
      set
      {
        __isset.AvatarLevel = true;
        this._AvatarLevel = value;
      }
    }

    public AvatarMoney AvatarMoney
    {
      get
      {
        return _AvatarMoney;
      }
      set
      {
        __isset.AvatarMoney = true;
        this._AvatarMoney = value;
      }
    }

    public Bingo Bingo
    {
      get
      {
        return _Bingo;
      }
      set
      {
        __isset.Bingo = true;
        this._Bingo = value;
      }
    }

    public FishKeepnet FishKeepnet
    {
      get
      {
        return _FishKeepnet;
      }
      set
      {
        __isset.FishKeepnet = true;
        this._FishKeepnet = value;
      }
    }

    /// <summary>
    /// Field 8. For example, assigning 0 sets the flag and Write sends an I16 holding 0, whereas a
    /// bag that never assigned it sends no field 8 at all.
    /// </summary>
    public short GameFriendCount
    {
      get
      {
        return _GameFriendCount;
      }
      set
      {
        __isset.GameFriendCount = true;
        this._GameFriendCount = value;
      }
    }

    /// <summary>
    /// The property names Furniture, Artifact, Barn and Silo differ from their types FurnitureInfo,
    /// ArtifactInfo, BarnInfo and SiloInfo. The wire IDs are 9, 10, 11 and 12.
    /// </summary>
    public FurnitureInfo Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public ArtifactInfo Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        __isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public BarnInfo Barn
    {
      get
      {
        return _Barn;
      }
      set
      {
        __isset.Barn = true;
        this._Barn = value;
      }
    }

    public SiloInfo Silo
    {
      get
      {
        return _Silo;
      }
      set
      {
        __isset.Silo = true;
        this._Silo = value;
      }
    }

    /// <summary>
    /// Field 13, with the same empty-string rule as Nickname.
    /// </summary>
    public string Greeting
    {
      get
      {
        return _Greeting;
      }
      set
      {
        __isset.Greeting = true;
        this._Greeting = value;
      }
    }

    /// <summary>
    /// Field 15. Any two DateTime values with equal Ticks serialize identically, whatever their
    /// Kind.
    /// </summary>
    public DateTime LastEventQuestSyncAt
    {
      get
      {
        return _LastEventQuestSyncAt;
      }
      set
      {
        __isset.LastEventQuestSyncAt = true;
        this._LastEventQuestSyncAt = value;
      }
    }

    /// <summary>
    /// Field 16. The setter stores the caller's list reference directly, so later additions or
    /// removals on that list change what Write sends. A bag that never had a list assigned returns
    /// null here, not an empty list.
    /// </summary>
    public List<EventQuest> EventQuestList
    {
      get
      {
        return _EventQuestList;
      }
      set
      {
        __isset.EventQuestList = true;
        this._EventQuestList = value;
      }
    }

    public List<SaleItem> SaleItemList
    {
      get
      {
        return _SaleItemList;
      }
      set
      {
        __isset.SaleItemList = true;
        this._SaleItemList = value;
      }
    }

    /// <summary>
    /// Field 18, sent as an I32 via an int cast.
    /// </summary>
    public LoginFreq LoginFreq
    {
      get
      {
        return _LoginFreq;
      }
      set
      {
        __isset.LoginFreq = true;
        this._LoginFreq = value;
      }
    }

    /// <summary>
    /// Field 19, a list of TicketItem structs.
    /// </summary>
    public List<TicketItem> TicketList
    {
      get
      {
        return _TicketList;
      }
      set
      {
        __isset.TicketList = true;
        this._TicketList = value;
      }
    }

    /// <summary>
    /// Field 20, sent as an I64 with the full signed range.
    /// </summary>
    public long FacebookFriendListChecksum
    {
      get
      {
        return _FacebookFriendListChecksum;
      }
      set
      {
        __isset.FacebookFriendListChecksum = true;
        this._FacebookFriendListChecksum = value;
      }
    }

    /// <summary>
    /// Field 21, sent as an I32 whenever set.
    /// </summary>
    public int FacebookFriendRewardRef
    {
      get
      {
        return _FacebookFriendRewardRef;
      }
      set
      {
        __isset.FacebookFriendRewardRef = true;
        this._FacebookFriendRewardRef = value;
      }
    }

    public List<Advert> AdvertList
    {
      get
      {
        return _AdvertList;
      }
      set
      {
        __isset.AdvertList = true;
        this._AdvertList = value;
      }
    }

    public LetterPaperInfo LetterPaperInfo
    {
      get
      {
        return _LetterPaperInfo;
      }
      set
      {
        __isset.LetterPaperInfo = true;
        this._LetterPaperInfo = value;
      }
    }

    public FarmWaterBucketInfo FarmWaterBucketInfo
    {
      get
      {
        return _FarmWaterBucketInfo;
      }
      set
      {
        __isset.FarmWaterBucketInfo = true;
        this._FarmWaterBucketInfo = value;
      }
    }

    public AquariumFishFeedInfo AquariumFishFeedInfo
    {
      get
      {
        return _AquariumFishFeedInfo;
      }
      set
      {
        __isset.AquariumFishFeedInfo = true;
        this._AquariumFishFeedInfo = value;
      }
    }

    public List<Achievement> AchievementList
    {
      get
      {
        return _AchievementList;
      }
      set
      {
        __isset.AchievementList = true;
        this._AchievementList = value;
      }
    }

    public RandomBox RandomBox
    {
      get
      {
        return _RandomBox;
      }
      set
      {
        __isset.RandomBox = true;
        this._RandomBox = value;
      }
    }

    public AttendanceBasic AttendanceBasic
    {
      get
      {
        return _AttendanceBasic;
      }
      set
      {
        __isset.AttendanceBasic = true;
        this._AttendanceBasic = value;
      }
    }

    public AvatarAttendanceBasic AvatarAttendanceBasic
    {
      get
      {
        return _AvatarAttendanceBasic;
      }
      set
      {
        __isset.AvatarAttendanceBasic = true;
        this._AvatarAttendanceBasic = value;
      }
    }

    public AttendanceEvent AttendanceEvent
    {
      get
      {
        return _AttendanceEvent;
      }
      set
      {
        __isset.AttendanceEvent = true;
        this._AttendanceEvent = value;
      }
    }

    public AvatarAttendanceEvent AvatarAttendanceEvent
    {
      get
      {
        return _AvatarAttendanceEvent;
      }
      set
      {
        __isset.AvatarAttendanceEvent = true;
        this._AvatarAttendanceEvent = value;
      }
    }

    public PaymentFirstEvent PaymentFirstEvent
    {
      get
      {
        return _PaymentFirstEvent;
      }
      set
      {
        __isset.PaymentFirstEvent = true;
        this._PaymentFirstEvent = value;
      }
    }

    /// <summary>
    /// Field 33. Both true and false are sent once assigned.
    /// </summary>
    public bool PaymentFirst
    {
      get
      {
        return _PaymentFirst;
      }
      set
      {
        __isset.PaymentFirst = true;
        this._PaymentFirst = value;
      }
    }

    public List<SpecialItemEvent> SpecialItemEventList
    {
      get
      {
        return _SpecialItemEventList;
      }
      set
      {
        __isset.SpecialItemEventList = true;
        this._SpecialItemEventList = value;
      }
    }

    public List<AvatarSpecialItemEvent> AvatarSpecialItemEventList
    {
      get
      {
        return _AvatarSpecialItemEventList;
      }
      set
      {
        __isset.AvatarSpecialItemEventList = true;
        this._AvatarSpecialItemEventList = value;
      }
    }

    public List<MarketOption> MarketOptionList
    {
      get
      {
        return _MarketOptionList;
      }
      set
      {
        __isset.MarketOptionList = true;
        this._MarketOptionList = value;
      }
    }

    public List<MoneyAccumulationEvent> MoneyAccumulationEventList
    {
      get
      {
        return _MoneyAccumulationEventList;
      }
      set
      {
        __isset.MoneyAccumulationEventList = true;
        this._MoneyAccumulationEventList = value;
      }
    }

    public List<AvatarMoneyAccumulationEvent> AvatarMoneyAccumulationEventList
    {
      get
      {
        return _AvatarMoneyAccumulationEventList;
      }
      set
      {
        __isset.AvatarMoneyAccumulationEventList = true;
        this._AvatarMoneyAccumulationEventList = value;
      }
    }

    public List<AvatarPreference> AvatarPreferenceList
    {
      get
      {
        return _AvatarPreferenceList;
      }
      set
      {
        __isset.AvatarPreferenceList = true;
        this._AvatarPreferenceList = value;
      }
    }

    /// <summary>
    /// Field 40, a list of Mail structs. An empty list is dropped on write, like every list here.
    /// </summary>
    public List<Mail> MailList
    {
      get
      {
        return _MailList;
      }
      set
      {
        __isset.MailList = true;
        this._MailList = value;
      }
    }

    public AvatarPondFishing AvatarPondFishing
    {
      get
      {
        return _AvatarPondFishing;
      }
      set
      {
        __isset.AvatarPondFishing = true;
        this._AvatarPondFishing = value;
      }
    }

    public List<BannerEvent> BannerEventList
    {
      get
      {
        return _BannerEventList;
      }
      set
      {
        __isset.BannerEventList = true;
        this._BannerEventList = value;
      }
    }

    /// <summary>
    /// Field 43, an I16 like GameFriendCount, so values outside -32768 to 32767 cannot be stored.
    /// </summary>
    public short NicknameChangeCount
    {
      get
      {
        return _NicknameChangeCount;
      }
      set
      {
        __isset.NicknameChangeCount = true;
        this._NicknameChangeCount = value;
      }
    }

    /// <summary>
    /// Field 44, an I32 written whenever set, including zero.
    /// </summary>
    public int ChatChannelRef
    {
      get
      {
        return _ChatChannelRef;
      }
      set
      {
        __isset.ChatChannelRef = true;
        this._ChatChannelRef = value;
      }
    }

    /// <summary>
    /// Field 45, a bool with the same always-written-when-set rule as PaymentFirst.
    /// </summary>
    public bool OutfitOriginReplaced
    {
      get
      {
        return _OutfitOriginReplaced;
      }
      set
      {
        __isset.OutfitOriginReplaced = true;
        this._OutfitOriginReplaced = value;
      }
    }

    public AvatarSpecialBoardOrder AvatarSpecialBoardOrder
    {
      get
      {
        return _AvatarSpecialBoardOrder;
      }
      set
      {
        __isset.AvatarSpecialBoardOrder = true;
        this._AvatarSpecialBoardOrder = value;
      }
    }

    public List<SpecialtyItem> SpecialtyItemList
    {
      get
      {
        return _SpecialtyItemList;
      }
      set
      {
        __isset.SpecialtyItemList = true;
        this._SpecialtyItemList = value;
      }
    }

    /// <summary>
    /// Field 48. Write and Read use the property name HandInfo for this slot.
    /// </summary>
    public AvatarSpecialtyMakerHandInfo HandInfo
    {
      get
      {
        return _HandInfo;
      }
      set
      {
        __isset.HandInfo = true;
        this._HandInfo = value;
      }
    }

    public AvatarFame AvatarFame
    {
      get
      {
        return _AvatarFame;
      }
      set
      {
        __isset.AvatarFame = true;
        this._AvatarFame = value;
      }
    }

    public List<AvatarChanceShop> AvatarChanceShopList
    {
      get
      {
        return _AvatarChanceShopList;
      }
      set
      {
        __isset.AvatarChanceShopList = true;
        this._AvatarChanceShopList = value;
      }
    }

    public List<GoalItemEvent> GoalItemEventList
    {
      get
      {
        return _GoalItemEventList;
      }
      set
      {
        __isset.GoalItemEventList = true;
        this._GoalItemEventList = value;
      }
    }

    public List<AvatarGoalItemEvent> AvatarGoalItemEventList
    {
      get
      {
        return _AvatarGoalItemEventList;
      }
      set
      {
        __isset.AvatarGoalItemEventList = true;
        this._AvatarGoalItemEventList = value;
      }
    }

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return _FameChangeList;
      }
      set
      {
        __isset.FameChangeList = true;
        this._FameChangeList = value;
      }
    }

    public AttendanceComebackEvent AttendanceComebackEvent
    {
      get
      {
        return _AttendanceComebackEvent;
      }
      set
      {
        __isset.AttendanceComebackEvent = true;
        this._AttendanceComebackEvent = value;
      }
    }

    public AvatarAttendanceComebackEvent AvatarAttendanceComebackEvent
    {
      get
      {
        return _AvatarAttendanceComebackEvent;
      }
      set
      {
        __isset.AvatarAttendanceComebackEvent = true;
        this._AvatarAttendanceComebackEvent = value;
      }
    }

    public AvatarFishingGrade AvatarFishingGrade
    {
      get
      {
        return _AvatarFishingGrade;
      }
      set
      {
        __isset.AvatarFishingGrade = true;
        this._AvatarFishingGrade = value;
      }
    }

    public AvatarLevelChanceShop AvatarLevelChanceShop
    {
      get
      {
        return _AvatarLevelChanceShop;
      }
      set
      {
        __isset.AvatarLevelChanceShop = true;
        this._AvatarLevelChanceShop = value;
      }
    }

    public List<GoalAchieveEvent> GoalAchieveEventList
    {
      get
      {
        return _GoalAchieveEventList;
      }
      set
      {
        __isset.GoalAchieveEventList = true;
        this._GoalAchieveEventList = value;
      }
    }

    public List<AvatarGoalAchieveEvent> AvatarGoalAchieveEventList
    {
      get
      {
        return _AvatarGoalAchieveEventList;
      }
      set
      {
        __isset.AvatarGoalAchieveEventList = true;
        this._AvatarGoalAchieveEventList = value;
      }
    }

    public List<AvatarSkill> SkillList
    {
      get
      {
        return _SkillList;
      }
      set
      {
        __isset.SkillList = true;
        this._SkillList = value;
      }
    }

    /// <summary>
    /// Field 61. Element values are sent as they are, and duplicates and order are kept exactly.
    /// </summary>
    public List<int> OutfitBeautyBoughtList
    {
      get
      {
        return _OutfitBeautyBoughtList;
      }
      set
      {
        __isset.OutfitBeautyBoughtList = true;
        this._OutfitBeautyBoughtList = value;
      }
    }

    public List<ClothBag> ClothBagList
    {
      get
      {
        return _ClothBagList;
      }
      set
      {
        __isset.ClothBagList = true;
        this._ClothBagList = value;
      }
    }

    public ClothRecord ClothRecord
    {
      get
      {
        return _ClothRecord;
      }
      set
      {
        __isset.ClothRecord = true;
        this._ClothRecord = value;
      }
    }

    public ClothCollection ClothCollection
    {
      get
      {
        return _ClothCollection;
      }
      set
      {
        __isset.ClothCollection = true;
        this._ClothCollection = value;
      }
    }

    public MainQuest MainQuest
    {
      get
      {
        return _MainQuest;
      }
      set
      {
        __isset.MainQuest = true;
        this._MainQuest = value;
      }
    }

    public TimeOrder TimeOrder
    {
      get
      {
        return _TimeOrder;
      }
      set
      {
        __isset.TimeOrder = true;
        this._TimeOrder = value;
      }
    }

    public FurnitureRecord FurnitureRecord
    {
      get
      {
        return _FurnitureRecord;
      }
      set
      {
        __isset.FurnitureRecord = true;
        this._FurnitureRecord = value;
      }
    }

    public ArtifactRecord ArtifactRecord
    {
      get
      {
        return _ArtifactRecord;
      }
      set
      {
        __isset.ArtifactRecord = true;
        this._ArtifactRecord = value;
      }
    }

    public List<ClothCabinetItem> ClothCabinetItemList
    {
      get
      {
        return _ClothCabinetItemList;
      }
      set
      {
        __isset.ClothCabinetItemList = true;
        this._ClothCabinetItemList = value;
      }
    }

    public List<Survey> SurveyList
    {
      get
      {
        return _SurveyList;
      }
      set
      {
        __isset.SurveyList = true;
        this._SurveyList = value;
      }
    }

    public FurnitureCollection FurnitureCollection
    {
      get
      {
        return _FurnitureCollection;
      }
      set
      {
        __isset.FurnitureCollection = true;
        this._FurnitureCollection = value;
      }
    }

    public Tutorial Tutorial
    {
      get
      {
        return _Tutorial;
      }
      set
      {
        __isset.Tutorial = true;
        this._Tutorial = value;
      }
    }

    public Gacha Gacha
    {
      get
      {
        return _Gacha;
      }
      set
      {
        __isset.Gacha = true;
        this._Gacha = value;
      }
    }

    public List<BoardOrderItem> BoardOrderItemList
    {
      get
      {
        return _BoardOrderItemList;
      }
      set
      {
        __isset.BoardOrderItemList = true;
        this._BoardOrderItemList = value;
      }
    }

    /// <summary>
    /// Field 75, the last field Write emits before the stop marker.
    /// </summary>
    public SideQuest SideQuest
    {
      get
      {
        return _SideQuest;
      }
      set
      {
        __isset.SideQuest = true;
        this._SideQuest = value;
      }
    }


    /// <summary>
    /// One flag per property, all starting false. It is a private value-type field, so copying the
    /// flags elsewhere is not possible through the class's public surface.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// Has exactly one bool per property, with matching names. Write treats a false flag as absent
    /// whatever the backing field holds.
    /// </summary>
    private struct Isset {
      public bool Gender;
      public bool Outfit;
      public bool Nickname;
      public bool AvatarLevel;
      public bool AvatarMoney;
      public bool Bingo;
      public bool FishKeepnet;
      public bool GameFriendCount;
      public bool Furniture;
      public bool Artifact;
      public bool Barn;
      public bool Silo;
      public bool Greeting;
      public bool LastEventQuestSyncAt;
      public bool EventQuestList;
      public bool SaleItemList;
      public bool LoginFreq;
      public bool TicketList;
      public bool FacebookFriendListChecksum;
      public bool FacebookFriendRewardRef;
      public bool AdvertList;
      public bool LetterPaperInfo;
      public bool FarmWaterBucketInfo;
      public bool AquariumFishFeedInfo;
      public bool AchievementList;
      public bool RandomBox;
      public bool AttendanceBasic;
      public bool AvatarAttendanceBasic;
      public bool AttendanceEvent;
      public bool AvatarAttendanceEvent;
      public bool PaymentFirstEvent;
      public bool PaymentFirst;
      public bool SpecialItemEventList;
      public bool AvatarSpecialItemEventList;
      public bool MarketOptionList;
      public bool MoneyAccumulationEventList;
      public bool AvatarMoneyAccumulationEventList;
      public bool AvatarPreferenceList;
      public bool MailList;
      public bool AvatarPondFishing;
      public bool BannerEventList;
      public bool NicknameChangeCount;
      public bool ChatChannelRef;
      public bool OutfitOriginReplaced;
      public bool AvatarSpecialBoardOrder;
      public bool SpecialtyItemList;
      public bool HandInfo;
      public bool AvatarFame;
      public bool AvatarChanceShopList;
      public bool GoalItemEventList;
      public bool AvatarGoalItemEventList;
      public bool FameChangeList;
      public bool AttendanceComebackEvent;
      public bool AvatarAttendanceComebackEvent;
      public bool AvatarFishingGrade;
      public bool AvatarLevelChanceShop;
      public bool GoalAchieveEventList;
      public bool AvatarGoalAchieveEventList;
      public bool SkillList;
      public bool OutfitBeautyBoughtList;
      public bool ClothBagList;
      public bool ClothRecord;
      public bool ClothCollection;
      public bool MainQuest;
      public bool TimeOrder;
      public bool FurnitureRecord;
      public bool ArtifactRecord;
      public bool ClothCabinetItemList;
      public bool SurveyList;
      public bool FurnitureCollection;
      public bool Tutorial;
      public bool Gacha;
      public bool BoardOrderItemList;
      public bool SideQuest;
    }

    /// <summary>
    /// Fills this instance from the protocol's current struct. Fields absent from the stream keep
    /// whatever values and flags the instance already had, so reading into a reused bag can mix old
    /// and new data. A field that appears twice is assigned twice, and the later copy wins. Lists
    /// are rebuilt rather than appended to.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      // Counts one more level of struct nesting on the protocol. Nested Read calls on members and
      // list elements add their own levels, so the count tracks how deep the current struct sits.
      iprot.IncrementRecursionDepth();
      // The finally block restores the depth counter even when a nested read or a DateTime
      // conversion throws, keeping the count balanced for whoever called Read.
      try
      {
        TField field;
        // Opens the struct envelope. Write produces a matching envelope with WriteStructBegin.
        iprot.ReadStructBegin();
        // Field order on the wire is not relied on. Each iteration reads one field header,
        // dispatches on it and closes it, so fields may arrive in any order.
        while (true)
        {
          // The header supplies the numeric ID and wire type. Only these two are used to match a
          // member, and the field name is not consulted.
          field = iprot.ReadFieldBegin();
          // The stop marker corresponds to WriteFieldStop in Write and is the only normal exit
          // from the loop.
          if (field.Type == TType.Stop) { 
            break;
          }
          // A field is accepted only when both its ID and its wire type match what this class
          // expects. Any other combination is skipped without touching the instance.
          switch (field.ID)
          {
            // Field 1 must be I32. The read int is cast to the Gender type and assigned through
            // the property, so __isset.Gender becomes true.
            case 1:
              if (field.Type == TType.I32) {
                Gender = (global::QuavaRix.Blueprint.Gender)iprot.ReadI32();
              } else { 
                // A matching ID with the wrong wire type is stepped over by TProtocolUtil.Skip,
                // which consumes the value so the next header read stays aligned.
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // A fresh AvatarOutfit is created for every occurrence and reads its own fields from
            // the same protocol, so any previous Outfit reference is replaced, not merged.
            case 2:
              if (field.Type == TType.Struct) {
                Outfit = new AvatarOutfit();
                Outfit.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 3 must be a String. An empty string read here is stored and flagged as set,
            // although Write would not send it back out.
            case 3:
              if (field.Type == TType.String) {
                Nickname = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct) {
                AvatarLevel = new AvatarLevel();
                AvatarLevel.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct) {
                AvatarMoney = new AvatarMoney();
                AvatarMoney.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct) {
                Bingo = new Bingo();
                Bingo.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Struct) {
                FishKeepnet = new FishKeepnet();
                FishKeepnet.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 8 must be I16. An I32 carrying the same number would be skipped, not widened.
            case 8:
              if (field.Type == TType.I16) {
                GameFriendCount = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 9 through 12 follow the struct pattern: allocate, assign through the property
            // to raise the flag, then let the new object read itself.
            case 9:
              if (field.Type == TType.Struct) {
                Furniture = new FurnitureInfo();
                Furniture.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.Struct) {
                Artifact = new ArtifactInfo();
                Artifact.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.Struct) {
                Barn = new BarnInfo();
                Barn.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.Struct) {
                Silo = new SiloInfo();
                Silo.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 13, the second string slot.
            case 13:
              if (field.Type == TType.String) {
                Greeting = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // ID 14 has no case, so a field 14 in the stream reaches the default branch and is
            // skipped.
            case 15:
              if (field.Type == TType.I64) {
                // The I64 is taken as a tick count. A value below zero or above
                // DateTime.MaxValue.Ticks makes the DateTime constructor throw
                // ArgumentOutOfRangeException, which ends the read. Zero yields DateTime.MinValue.
                LastEventQuestSyncAt = new DateTime(iprot.ReadI64());
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 16 must arrive as a List. The element type recorded in the list header is not
            // checked, so each element is read as an EventQuest struct regardless.
            case 16:
              if (field.Type == TType.List) {
                {
                  // The property is assigned before any element is read, so the flag is raised and
                  // an empty list is produced even when the header count is zero.
                  EventQuestList = new List<EventQuest>();
                  // The list header gives the element count, and the loop below reads exactly that
                  // many elements.
                  TList _list62 = iprot.ReadListBegin();
                  for( int _i63 = 0; _i63 < _list62.Count; ++_i63)
                  {
                    EventQuest _elem64 = new EventQuest();
                    _elem64 = new EventQuest();
                    // Each element reads itself from the protocol, adding its own recursion level
                    // on top of this struct's level.
                    _elem64.Read(iprot);
                    EventQuestList.Add(_elem64);
                  }
                  // Closes the list, mirroring WriteListEnd in Write.
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 17 follows the same list pattern with SaleItem elements.
            case 17:
              if (field.Type == TType.List) {
                {
                  SaleItemList = new List<SaleItem>();
                  TList _list65 = iprot.ReadListBegin();
                  for( int _i66 = 0; _i66 < _list65.Count; ++_i66)
                  {
                    SaleItem _elem67 = new SaleItem();
                    _elem67 = new SaleItem();
                    _elem67.Read(iprot);
                    SaleItemList.Add(_elem67);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 18 must be I32 and is cast to LoginFreq, just as Write casts it back to int.
            case 18:
              if (field.Type == TType.I32) {
                LoginFreq = (LoginFreq)iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 19 builds a fresh TicketItem list and discards any list held before.
            case 19:
              if (field.Type == TType.List) {
                {
                  TicketList = new List<TicketItem>();
                  TList _list68 = iprot.ReadListBegin();
                  for( int _i69 = 0; _i69 < _list68.Count; ++_i69)
                  {
                    TicketItem _elem70 = new TicketItem();
                    _elem70 = new TicketItem();
                    _elem70.Read(iprot);
                    TicketList.Add(_elem70);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 20 must be I64 and is stored unchanged.
            case 20:
              if (field.Type == TType.I64) {
                FacebookFriendListChecksum = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 21 must be I32.
            case 21:
              if (field.Type == TType.I32) {
                FacebookFriendRewardRef = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 22 builds an Advert list in the same way as field 16.
            case 22:
              if (field.Type == TType.List) {
                {
                  AdvertList = new List<Advert>();
                  TList _list71 = iprot.ReadListBegin();
                  for( int _i72 = 0; _i72 < _list71.Count; ++_i72)
                  {
                    Advert _elem73 = new Advert();
                    _elem73 = new Advert();
                    _elem73.Read(iprot);
                    AdvertList.Add(_elem73);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 23 to 25 are single nested structs, each replaced by a new instance.
            case 23:
              if (field.Type == TType.Struct) {
                LetterPaperInfo = new LetterPaperInfo();
                LetterPaperInfo.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 24:
              if (field.Type == TType.Struct) {
                FarmWaterBucketInfo = new FarmWaterBucketInfo();
                FarmWaterBucketInfo.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 25:
              if (field.Type == TType.Struct) {
                AquariumFishFeedInfo = new AquariumFishFeedInfo();
                AquariumFishFeedInfo.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 26 builds an Achievement list.
            case 26:
              if (field.Type == TType.List) {
                {
                  AchievementList = new List<Achievement>();
                  TList _list74 = iprot.ReadListBegin();
                  for( int _i75 = 0; _i75 < _list74.Count; ++_i75)
                  {
                    Achievement _elem76 = new Achievement();
                    _elem76 = new Achievement();
                    _elem76.Read(iprot);
                    AchievementList.Add(_elem76);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 27 to 32 are each a single nested struct read in place.
            case 27:
              if (field.Type == TType.Struct) {
                RandomBox = new RandomBox();
                RandomBox.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 28:
              if (field.Type == TType.Struct) {
                AttendanceBasic = new AttendanceBasic();
                AttendanceBasic.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 29:
              if (field.Type == TType.Struct) {
                AvatarAttendanceBasic = new AvatarAttendanceBasic();
                AvatarAttendanceBasic.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == TType.Struct) {
                AttendanceEvent = new AttendanceEvent();
                AttendanceEvent.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 31:
              if (field.Type == TType.Struct) {
                AvatarAttendanceEvent = new AvatarAttendanceEvent();
                AvatarAttendanceEvent.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 32:
              if (field.Type == TType.Struct) {
                PaymentFirstEvent = new PaymentFirstEvent();
                PaymentFirstEvent.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 33 must be Bool. Reading false still raises the flag, so Write will send false
            // back.
            case 33:
              if (field.Type == TType.Bool) {
                PaymentFirst = iprot.ReadBool();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 34 to 40 are all lists of structs, each read with the count-driven loop.
            case 34:
              if (field.Type == TType.List) {
                {
                  SpecialItemEventList = new List<SpecialItemEvent>();
                  TList _list77 = iprot.ReadListBegin();
                  for( int _i78 = 0; _i78 < _list77.Count; ++_i78)
                  {
                    SpecialItemEvent _elem79 = new SpecialItemEvent();
                    _elem79 = new SpecialItemEvent();
                    _elem79.Read(iprot);
                    SpecialItemEventList.Add(_elem79);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 35:
              if (field.Type == TType.List) {
                {
                  AvatarSpecialItemEventList = new List<AvatarSpecialItemEvent>();
                  TList _list80 = iprot.ReadListBegin();
                  for( int _i81 = 0; _i81 < _list80.Count; ++_i81)
                  {
                    AvatarSpecialItemEvent _elem82 = new AvatarSpecialItemEvent();
                    _elem82 = new AvatarSpecialItemEvent();
                    _elem82.Read(iprot);
                    AvatarSpecialItemEventList.Add(_elem82);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 36:
              if (field.Type == TType.List) {
                {
                  MarketOptionList = new List<MarketOption>();
                  TList _list83 = iprot.ReadListBegin();
                  for( int _i84 = 0; _i84 < _list83.Count; ++_i84)
                  {
                    MarketOption _elem85 = new MarketOption();
                    _elem85 = new MarketOption();
                    _elem85.Read(iprot);
                    MarketOptionList.Add(_elem85);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 37:
              if (field.Type == TType.List) {
                {
                  MoneyAccumulationEventList = new List<MoneyAccumulationEvent>();
                  TList _list86 = iprot.ReadListBegin();
                  for( int _i87 = 0; _i87 < _list86.Count; ++_i87)
                  {
                    MoneyAccumulationEvent _elem88 = new MoneyAccumulationEvent();
                    _elem88 = new MoneyAccumulationEvent();
                    _elem88.Read(iprot);
                    MoneyAccumulationEventList.Add(_elem88);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 38:
              if (field.Type == TType.List) {
                {
                  AvatarMoneyAccumulationEventList = new List<AvatarMoneyAccumulationEvent>();
                  TList _list89 = iprot.ReadListBegin();
                  for( int _i90 = 0; _i90 < _list89.Count; ++_i90)
                  {
                    AvatarMoneyAccumulationEvent _elem91 = new AvatarMoneyAccumulationEvent();
                    _elem91 = new AvatarMoneyAccumulationEvent();
                    _elem91.Read(iprot);
                    AvatarMoneyAccumulationEventList.Add(_elem91);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 39:
              if (field.Type == TType.List) {
                {
                  AvatarPreferenceList = new List<AvatarPreference>();
                  TList _list92 = iprot.ReadListBegin();
                  for( int _i93 = 0; _i93 < _list92.Count; ++_i93)
                  {
                    AvatarPreference _elem94 = new AvatarPreference();
                    _elem94 = new AvatarPreference();
                    _elem94.Read(iprot);
                    AvatarPreferenceList.Add(_elem94);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == TType.List) {
                {
                  MailList = new List<Mail>();
                  TList _list95 = iprot.ReadListBegin();
                  for( int _i96 = 0; _i96 < _list95.Count; ++_i96)
                  {
                    Mail _elem97 = new Mail();
                    _elem97 = new Mail();
                    _elem97.Read(iprot);
                    MailList.Add(_elem97);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 41 is a single nested struct.
            case 41:
              if (field.Type == TType.Struct) {
                AvatarPondFishing = new AvatarPondFishing();
                AvatarPondFishing.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 42 builds a BannerEvent list.
            case 42:
              if (field.Type == TType.List) {
                {
                  BannerEventList = new List<BannerEvent>();
                  TList _list98 = iprot.ReadListBegin();
                  for( int _i99 = 0; _i99 < _list98.Count; ++_i99)
                  {
                    BannerEvent _elem100 = new BannerEvent();
                    _elem100 = new BannerEvent();
                    _elem100.Read(iprot);
                    BannerEventList.Add(_elem100);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 43 must be I16, like field 8.
            case 43:
              if (field.Type == TType.I16) {
                NicknameChangeCount = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 44 must be I32.
            case 44:
              if (field.Type == TType.I32) {
                ChatChannelRef = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 45 must be Bool.
            case 45:
              if (field.Type == TType.Bool) {
                OutfitOriginReplaced = iprot.ReadBool();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 46 is a single nested struct.
            case 46:
              if (field.Type == TType.Struct) {
                AvatarSpecialBoardOrder = new AvatarSpecialBoardOrder();
                AvatarSpecialBoardOrder.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 47 builds a SpecialtyItem list.
            case 47:
              if (field.Type == TType.List) {
                {
                  SpecialtyItemList = new List<SpecialtyItem>();
                  TList _list101 = iprot.ReadListBegin();
                  for( int _i102 = 0; _i102 < _list101.Count; ++_i102)
                  {
                    SpecialtyItem _elem103 = new SpecialtyItem();
                    _elem103 = new SpecialtyItem();
                    _elem103.Read(iprot);
                    SpecialtyItemList.Add(_elem103);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 48 produces an AvatarSpecialtyMakerHandInfo and stores it in HandInfo.
            case 48:
              if (field.Type == TType.Struct) {
                HandInfo = new AvatarSpecialtyMakerHandInfo();
                HandInfo.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 49:
              if (field.Type == TType.Struct) {
                AvatarFame = new AvatarFame();
                AvatarFame.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 50 to 53 are all lists of structs.
            case 50:
              if (field.Type == TType.List) {
                {
                  AvatarChanceShopList = new List<AvatarChanceShop>();
                  TList _list104 = iprot.ReadListBegin();
                  for( int _i105 = 0; _i105 < _list104.Count; ++_i105)
                  {
                    AvatarChanceShop _elem106 = new AvatarChanceShop();
                    _elem106 = new AvatarChanceShop();
                    _elem106.Read(iprot);
                    AvatarChanceShopList.Add(_elem106);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 51:
              if (field.Type == TType.List) {
                {
                  GoalItemEventList = new List<GoalItemEvent>();
                  TList _list107 = iprot.ReadListBegin();
                  for( int _i108 = 0; _i108 < _list107.Count; ++_i108)
                  {
                    GoalItemEvent _elem109 = new GoalItemEvent();
                    _elem109 = new GoalItemEvent();
                    _elem109.Read(iprot);
                    GoalItemEventList.Add(_elem109);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 52:
              if (field.Type == TType.List) {
                {
                  AvatarGoalItemEventList = new List<AvatarGoalItemEvent>();
                  TList _list110 = iprot.ReadListBegin();
                  for( int _i111 = 0; _i111 < _list110.Count; ++_i111)
                  {
                    AvatarGoalItemEvent _elem112 = new AvatarGoalItemEvent();
                    _elem112 = new AvatarGoalItemEvent();
                    _elem112.Read(iprot);
                    AvatarGoalItemEventList.Add(_elem112);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 53:
              if (field.Type == TType.List) {
                {
                  FameChangeList = new List<FameChangeBase>();
                  TList _list113 = iprot.ReadListBegin();
                  for( int _i114 = 0; _i114 < _list113.Count; ++_i114)
                  {
                    FameChangeBase _elem115 = new FameChangeBase();
                    _elem115 = new FameChangeBase();
                    _elem115.Read(iprot);
                    FameChangeList.Add(_elem115);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 54 to 57 are single nested structs.
            case 54:
              if (field.Type == TType.Struct) {
                AttendanceComebackEvent = new AttendanceComebackEvent();
                AttendanceComebackEvent.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 55:
              if (field.Type == TType.Struct) {
                AvatarAttendanceComebackEvent = new AvatarAttendanceComebackEvent();
                AvatarAttendanceComebackEvent.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 56:
              if (field.Type == TType.Struct) {
                AvatarFishingGrade = new AvatarFishingGrade();
                AvatarFishingGrade.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 57:
              if (field.Type == TType.Struct) {
                AvatarLevelChanceShop = new AvatarLevelChanceShop();
                AvatarLevelChanceShop.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 58 to 60 are lists of structs, and field 60 fills SkillList with AvatarSkill
            // elements.
            case 58:
              if (field.Type == TType.List) {
                {
                  GoalAchieveEventList = new List<GoalAchieveEvent>();
                  TList _list116 = iprot.ReadListBegin();
                  for( int _i117 = 0; _i117 < _list116.Count; ++_i117)
                  {
                    GoalAchieveEvent _elem118 = new GoalAchieveEvent();
                    _elem118 = new GoalAchieveEvent();
                    _elem118.Read(iprot);
                    GoalAchieveEventList.Add(_elem118);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 59:
              if (field.Type == TType.List) {
                {
                  AvatarGoalAchieveEventList = new List<AvatarGoalAchieveEvent>();
                  TList _list119 = iprot.ReadListBegin();
                  for( int _i120 = 0; _i120 < _list119.Count; ++_i120)
                  {
                    AvatarGoalAchieveEvent _elem121 = new AvatarGoalAchieveEvent();
                    _elem121 = new AvatarGoalAchieveEvent();
                    _elem121.Read(iprot);
                    AvatarGoalAchieveEventList.Add(_elem121);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              if (field.Type == TType.List) {
                {
                  SkillList = new List<AvatarSkill>();
                  TList _list122 = iprot.ReadListBegin();
                  for( int _i123 = 0; _i123 < _list122.Count; ++_i123)
                  {
                    AvatarSkill _elem124 = new AvatarSkill();
                    _elem124 = new AvatarSkill();
                    _elem124.Read(iprot);
                    SkillList.Add(_elem124);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 61 is the one list whose elements are raw integers, so no nested Read or extra
            // recursion level is involved.
            case 61:
              if (field.Type == TType.List) {
                {
                  OutfitBeautyBoughtList = new List<int>();
                  TList _list125 = iprot.ReadListBegin();
                  for( int _i126 = 0; _i126 < _list125.Count; ++_i126)
                  {
                    int _elem127 = 0;
                    // Each element is read as an I32 whatever element type the list header
                    // declares. For example, a header with count 3 leads to exactly three ReadI32
                    // calls.
                    _elem127 = iprot.ReadI32();
                    OutfitBeautyBoughtList.Add(_elem127);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 62 builds a ClothBag list.
            case 62:
              if (field.Type == TType.List) {
                {
                  ClothBagList = new List<ClothBag>();
                  TList _list128 = iprot.ReadListBegin();
                  for( int _i129 = 0; _i129 < _list128.Count; ++_i129)
                  {
                    ClothBag _elem130 = new ClothBag();
                    _elem130 = new ClothBag();
                    _elem130.Read(iprot);
                    ClothBagList.Add(_elem130);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 63 to 68 are single nested structs.
            case 63:
              if (field.Type == TType.Struct) {
                ClothRecord = new ClothRecord();
                ClothRecord.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 64:
              if (field.Type == TType.Struct) {
                ClothCollection = new ClothCollection();
                ClothCollection.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 65:
              if (field.Type == TType.Struct) {
                MainQuest = new MainQuest();
                MainQuest.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 66:
              if (field.Type == TType.Struct) {
                TimeOrder = new TimeOrder();
                TimeOrder.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 67:
              if (field.Type == TType.Struct) {
                FurnitureRecord = new FurnitureRecord();
                FurnitureRecord.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 68:
              if (field.Type == TType.Struct) {
                ArtifactRecord = new ArtifactRecord();
                ArtifactRecord.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 69 and 70 are lists of structs.
            case 69:
              if (field.Type == TType.List) {
                {
                  ClothCabinetItemList = new List<ClothCabinetItem>();
                  TList _list131 = iprot.ReadListBegin();
                  for( int _i132 = 0; _i132 < _list131.Count; ++_i132)
                  {
                    ClothCabinetItem _elem133 = new ClothCabinetItem();
                    _elem133 = new ClothCabinetItem();
                    _elem133.Read(iprot);
                    ClothCabinetItemList.Add(_elem133);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 70:
              if (field.Type == TType.List) {
                {
                  SurveyList = new List<Survey>();
                  TList _list134 = iprot.ReadListBegin();
                  for( int _i135 = 0; _i135 < _list134.Count; ++_i135)
                  {
                    Survey _elem136 = new Survey();
                    _elem136 = new Survey();
                    _elem136.Read(iprot);
                    SurveyList.Add(_elem136);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Fields 71 to 73 are single nested structs.
            case 71:
              if (field.Type == TType.Struct) {
                FurnitureCollection = new FurnitureCollection();
                FurnitureCollection.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 72:
              if (field.Type == TType.Struct) {
                Tutorial = new Tutorial();
                Tutorial.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 73:
              if (field.Type == TType.Struct) {
                Gacha = new Gacha();
                Gacha.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 74 builds a BoardOrderItem list.
            case 74:
              if (field.Type == TType.List) {
                {
                  BoardOrderItemList = new List<BoardOrderItem>();
                  TList _list137 = iprot.ReadListBegin();
                  for( int _i138 = 0; _i138 < _list137.Count; ++_i138)
                  {
                    BoardOrderItem _elem139 = new BoardOrderItem();
                    _elem139 = new BoardOrderItem();
                    _elem139.Read(iprot);
                    BoardOrderItemList.Add(_elem139);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 75 is the highest ID this class reads.
            case 75:
              if (field.Type == TType.Struct) {
                SideQuest = new SideQuest();
                SideQuest.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped, which lets a stream carry fields this class does not define
            // without breaking the read.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each handled or skipped field is closed before the next header is read.
          iprot.ReadFieldEnd();
        }
        // Runs only after the stop marker, closing the envelope opened at the top.
        iprot.ReadStructEnd();
      }
      finally
      {
        // Undoes the increment at entry on every exit path.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits only members whose flag is set and that pass a content test. Reference slots must be
    /// non-null, strings non-empty and lists non-empty, while value slots need only the flag.
    /// Fields go out in ascending ID order. Because of these tests, a set but empty list or string
    /// reaches a reader as absent, leaving that property null after Read.
    /// </summary>
    public void Write(TProtocol oprot) {
      // Brackets the write with the same depth counting Read uses, so nested Write calls on
      // members and list elements are counted too.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol. Read does not check it and matches fields by
        // ID alone.
        TStruct struc = new TStruct("AvatarBag");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every member. Name, Type and ID are overwritten before each
        // WriteFieldBegin, so no value carries over from the previous field.
        TField field = new TField();
        // A value-typed slot is written whenever its flag is set, so the default value is sent
        // when it was explicitly assigned.
        if (__isset.Gender) {
          field.Name = "Gender";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // The cast to int is matched by Read's cast back from ReadI32.
          oprot.WriteI32((int)Gender);
          oprot.WriteFieldEnd();
        }
        // The null test comes first and short-circuits. A slot that was set and later assigned
        // null is quietly left out.
        if (Outfit != null && __isset.Outfit) {
          field.Name = "Outfit";
          field.Type = TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Outfit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // IsNullOrEmpty drops both null and "". For example, after Nickname = "" the flag is true,
        // but nothing is written under ID 3.
        if (!string.IsNullOrEmpty(Nickname) && __isset.Nickname) {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Nickname);
          oprot.WriteFieldEnd();
        }
        // Struct members 4 through 7 each delegate the body to the member's own Write between the
        // field begin and end markers.
        if (AvatarLevel != null && __isset.AvatarLevel) {
          field.Name = "AvatarLevel";
          field.Type = TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          AvatarLevel.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarMoney != null && __isset.AvatarMoney) {
          field.Name = "AvatarMoney";
          field.Type = TType.Struct;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          AvatarMoney.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Bingo != null && __isset.Bingo) {
          field.Name = "Bingo";
          field.Type = TType.Struct;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          Bingo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FishKeepnet != null && __isset.FishKeepnet) {
          field.Name = "FishKeepnet";
          field.Type = TType.Struct;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          FishKeepnet.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 8 is sent as I16 with no content test, so a value of zero still goes out.
        if (__isset.GameFriendCount) {
          field.Name = "GameFriendCount";
          field.Type = TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(GameFriendCount);
          oprot.WriteFieldEnd();
        }
        // Fields 9 to 12 follow the same non-null-and-flagged rule.
        if (Furniture != null && __isset.Furniture) {
          field.Name = "Furniture";
          field.Type = TType.Struct;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          Furniture.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact) {
          field.Name = "Artifact";
          field.Type = TType.Struct;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          Artifact.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Barn != null && __isset.Barn) {
          field.Name = "Barn";
          field.Type = TType.Struct;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          Barn.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Silo != null && __isset.Silo) {
          field.Name = "Silo";
          field.Type = TType.Struct;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          Silo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Greeting follows the same empty-string rule as Nickname.
        if (!string.IsNullOrEmpty(Greeting) && __isset.Greeting) {
          field.Name = "Greeting";
          field.Type = TType.String;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Greeting);
          oprot.WriteFieldEnd();
        }
        // There is no field 14, so the ID jumps from 13 to 15, matching the gap in Read.
        if (__isset.LastEventQuestSyncAt) {
          field.Name = "LastEventQuestSyncAt";
          field.Type = TType.I64;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          // Only Ticks is written and Kind is dropped. Read then reconstructs a DateTime with Kind
          // set to Unspecified.
          oprot.WriteI64(LastEventQuestSyncAt.Ticks);
          oprot.WriteFieldEnd();
        }
        // Three conditions must all hold: the list is non-null, flagged and non-empty. A flagged
        // empty list is treated as absent, so a reader will see null rather than an empty list.
        if (EventQuestList != null && __isset.EventQuestList && EventQuestList.Count != 0) {
          field.Name = "EventQuestList";
          field.Type = TType.List;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          {
            // The list header declares element type Struct and the current count, and Read uses
            // that count to decide how many elements to consume.
            oprot.WriteListBegin(new TList(TType.Struct, EventQuestList.Count));
            // Each element writes itself. A null entry would throw when its Write is called, and
            // changing the list during enumeration makes List throw InvalidOperationException.
            foreach (EventQuest _iter140 in EventQuestList)
            {
              _iter140.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 17 applies the same three list conditions.
        if (SaleItemList != null && __isset.SaleItemList && SaleItemList.Count != 0) {
          field.Name = "SaleItemList";
          field.Type = TType.List;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, SaleItemList.Count));
            foreach (SaleItem _iter141 in SaleItemList)
            {
              _iter141.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 18 is written as I32 whenever flagged.
        if (__isset.LoginFreq) {
          field.Name = "LoginFreq";
          field.Type = TType.I32;
          field.ID = 18;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)LoginFreq);
          oprot.WriteFieldEnd();
        }
        // Field 19 applies the same three list conditions.
        if (TicketList != null && __isset.TicketList && TicketList.Count != 0) {
          field.Name = "TicketList";
          field.Type = TType.List;
          field.ID = 19;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, TicketList.Count));
            foreach (TicketItem _iter142 in TicketList)
            {
              _iter142.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 20 is written as I64 whenever flagged, zero included.
        if (__isset.FacebookFriendListChecksum) {
          field.Name = "FacebookFriendListChecksum";
          field.Type = TType.I64;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(FacebookFriendListChecksum);
          oprot.WriteFieldEnd();
        }
        // Field 21 is written as I32 whenever flagged.
        if (__isset.FacebookFriendRewardRef) {
          field.Name = "FacebookFriendRewardRef";
          field.Type = TType.I32;
          field.ID = 21;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(FacebookFriendRewardRef);
          oprot.WriteFieldEnd();
        }
        // Field 22 applies the same three list conditions.
        if (AdvertList != null && __isset.AdvertList && AdvertList.Count != 0) {
          field.Name = "AdvertList";
          field.Type = TType.List;
          field.ID = 22;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AdvertList.Count));
            foreach (Advert _iter143 in AdvertList)
            {
              _iter143.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 23 to 25 are single structs guarded by null and flag.
        if (LetterPaperInfo != null && __isset.LetterPaperInfo) {
          field.Name = "LetterPaperInfo";
          field.Type = TType.Struct;
          field.ID = 23;
          oprot.WriteFieldBegin(field);
          LetterPaperInfo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FarmWaterBucketInfo != null && __isset.FarmWaterBucketInfo) {
          field.Name = "FarmWaterBucketInfo";
          field.Type = TType.Struct;
          field.ID = 24;
          oprot.WriteFieldBegin(field);
          FarmWaterBucketInfo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AquariumFishFeedInfo != null && __isset.AquariumFishFeedInfo) {
          field.Name = "AquariumFishFeedInfo";
          field.Type = TType.Struct;
          field.ID = 25;
          oprot.WriteFieldBegin(field);
          AquariumFishFeedInfo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 26 applies the same three list conditions.
        if (AchievementList != null && __isset.AchievementList && AchievementList.Count != 0) {
          field.Name = "AchievementList";
          field.Type = TType.List;
          field.ID = 26;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AchievementList.Count));
            foreach (Achievement _iter144 in AchievementList)
            {
              _iter144.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 27 to 32 are single structs guarded by null and flag.
        if (RandomBox != null && __isset.RandomBox) {
          field.Name = "RandomBox";
          field.Type = TType.Struct;
          field.ID = 27;
          oprot.WriteFieldBegin(field);
          RandomBox.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AttendanceBasic != null && __isset.AttendanceBasic) {
          field.Name = "AttendanceBasic";
          field.Type = TType.Struct;
          field.ID = 28;
          oprot.WriteFieldBegin(field);
          AttendanceBasic.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarAttendanceBasic != null && __isset.AvatarAttendanceBasic) {
          field.Name = "AvatarAttendanceBasic";
          field.Type = TType.Struct;
          field.ID = 29;
          oprot.WriteFieldBegin(field);
          AvatarAttendanceBasic.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AttendanceEvent != null && __isset.AttendanceEvent) {
          field.Name = "AttendanceEvent";
          field.Type = TType.Struct;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          AttendanceEvent.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarAttendanceEvent != null && __isset.AvatarAttendanceEvent) {
          field.Name = "AvatarAttendanceEvent";
          field.Type = TType.Struct;
          field.ID = 31;
          oprot.WriteFieldBegin(field);
          AvatarAttendanceEvent.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (PaymentFirstEvent != null && __isset.PaymentFirstEvent) {
          field.Name = "PaymentFirstEvent";
          field.Type = TType.Struct;
          field.ID = 32;
          oprot.WriteFieldBegin(field);
          PaymentFirstEvent.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 33 is written whenever flagged, so an explicit false is transmitted.
        if (__isset.PaymentFirst) {
          field.Name = "PaymentFirst";
          field.Type = TType.Bool;
          field.ID = 33;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(PaymentFirst);
          oprot.WriteFieldEnd();
        }
        // Fields 34 to 40 are struct lists, each skipped when empty.
        if (SpecialItemEventList != null && __isset.SpecialItemEventList && SpecialItemEventList.Count != 0) {
          field.Name = "SpecialItemEventList";
          field.Type = TType.List;
          field.ID = 34;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, SpecialItemEventList.Count));
            foreach (SpecialItemEvent _iter145 in SpecialItemEventList)
            {
              _iter145.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (AvatarSpecialItemEventList != null && __isset.AvatarSpecialItemEventList && AvatarSpecialItemEventList.Count != 0) {
          field.Name = "AvatarSpecialItemEventList";
          field.Type = TType.List;
          field.ID = 35;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AvatarSpecialItemEventList.Count));
            foreach (AvatarSpecialItemEvent _iter146 in AvatarSpecialItemEventList)
            {
              _iter146.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (MarketOptionList != null && __isset.MarketOptionList && MarketOptionList.Count != 0) {
          field.Name = "MarketOptionList";
          field.Type = TType.List;
          field.ID = 36;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, MarketOptionList.Count));
            foreach (MarketOption _iter147 in MarketOptionList)
            {
              _iter147.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (MoneyAccumulationEventList != null && __isset.MoneyAccumulationEventList && MoneyAccumulationEventList.Count != 0) {
          field.Name = "MoneyAccumulationEventList";
          field.Type = TType.List;
          field.ID = 37;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, MoneyAccumulationEventList.Count));
            foreach (MoneyAccumulationEvent _iter148 in MoneyAccumulationEventList)
            {
              _iter148.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (AvatarMoneyAccumulationEventList != null && __isset.AvatarMoneyAccumulationEventList && AvatarMoneyAccumulationEventList.Count != 0) {
          field.Name = "AvatarMoneyAccumulationEventList";
          field.Type = TType.List;
          field.ID = 38;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AvatarMoneyAccumulationEventList.Count));
            foreach (AvatarMoneyAccumulationEvent _iter149 in AvatarMoneyAccumulationEventList)
            {
              _iter149.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (AvatarPreferenceList != null && __isset.AvatarPreferenceList && AvatarPreferenceList.Count != 0) {
          field.Name = "AvatarPreferenceList";
          field.Type = TType.List;
          field.ID = 39;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AvatarPreferenceList.Count));
            foreach (AvatarPreference _iter150 in AvatarPreferenceList)
            {
              _iter150.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (MailList != null && __isset.MailList && MailList.Count != 0) {
          field.Name = "MailList";
          field.Type = TType.List;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, MailList.Count));
            foreach (Mail _iter151 in MailList)
            {
              _iter151.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 41 is a single struct.
        if (AvatarPondFishing != null && __isset.AvatarPondFishing) {
          field.Name = "AvatarPondFishing";
          field.Type = TType.Struct;
          field.ID = 41;
          oprot.WriteFieldBegin(field);
          AvatarPondFishing.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 42 is a struct list.
        if (BannerEventList != null && __isset.BannerEventList && BannerEventList.Count != 0) {
          field.Name = "BannerEventList";
          field.Type = TType.List;
          field.ID = 42;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, BannerEventList.Count));
            foreach (BannerEvent _iter152 in BannerEventList)
            {
              _iter152.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 43 to 45 are value slots written purely on their flags.
        if (__isset.NicknameChangeCount) {
          field.Name = "NicknameChangeCount";
          field.Type = TType.I16;
          field.ID = 43;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(NicknameChangeCount);
          oprot.WriteFieldEnd();
        }
        if (__isset.ChatChannelRef) {
          field.Name = "ChatChannelRef";
          field.Type = TType.I32;
          field.ID = 44;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ChatChannelRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.OutfitOriginReplaced) {
          field.Name = "OutfitOriginReplaced";
          field.Type = TType.Bool;
          field.ID = 45;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(OutfitOriginReplaced);
          oprot.WriteFieldEnd();
        }
        // Field 46 is a single struct.
        if (AvatarSpecialBoardOrder != null && __isset.AvatarSpecialBoardOrder) {
          field.Name = "AvatarSpecialBoardOrder";
          field.Type = TType.Struct;
          field.ID = 46;
          oprot.WriteFieldBegin(field);
          AvatarSpecialBoardOrder.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 47 is a struct list.
        if (SpecialtyItemList != null && __isset.SpecialtyItemList && SpecialtyItemList.Count != 0) {
          field.Name = "SpecialtyItemList";
          field.Type = TType.List;
          field.ID = 47;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, SpecialtyItemList.Count));
            foreach (SpecialtyItem _iter153 in SpecialtyItemList)
            {
              _iter153.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 48 is written from HandInfo.
        if (HandInfo != null && __isset.HandInfo) {
          field.Name = "HandInfo";
          field.Type = TType.Struct;
          field.ID = 48;
          oprot.WriteFieldBegin(field);
          HandInfo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarFame != null && __isset.AvatarFame) {
          field.Name = "AvatarFame";
          field.Type = TType.Struct;
          field.ID = 49;
          oprot.WriteFieldBegin(field);
          AvatarFame.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Fields 50 to 53 are struct lists, each skipped when empty.
        if (AvatarChanceShopList != null && __isset.AvatarChanceShopList && AvatarChanceShopList.Count != 0) {
          field.Name = "AvatarChanceShopList";
          field.Type = TType.List;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AvatarChanceShopList.Count));
            foreach (AvatarChanceShop _iter154 in AvatarChanceShopList)
            {
              _iter154.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (GoalItemEventList != null && __isset.GoalItemEventList && GoalItemEventList.Count != 0) {
          field.Name = "GoalItemEventList";
          field.Type = TType.List;
          field.ID = 51;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, GoalItemEventList.Count));
            foreach (GoalItemEvent _iter155 in GoalItemEventList)
            {
              _iter155.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (AvatarGoalItemEventList != null && __isset.AvatarGoalItemEventList && AvatarGoalItemEventList.Count != 0) {
          field.Name = "AvatarGoalItemEventList";
          field.Type = TType.List;
          field.ID = 52;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AvatarGoalItemEventList.Count));
            foreach (AvatarGoalItemEvent _iter156 in AvatarGoalItemEventList)
            {
              _iter156.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (FameChangeList != null && __isset.FameChangeList && FameChangeList.Count != 0) {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 53;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter157 in FameChangeList)
            {
              _iter157.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 54 to 57 are single structs.
        if (AttendanceComebackEvent != null && __isset.AttendanceComebackEvent) {
          field.Name = "AttendanceComebackEvent";
          field.Type = TType.Struct;
          field.ID = 54;
          oprot.WriteFieldBegin(field);
          AttendanceComebackEvent.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarAttendanceComebackEvent != null && __isset.AvatarAttendanceComebackEvent) {
          field.Name = "AvatarAttendanceComebackEvent";
          field.Type = TType.Struct;
          field.ID = 55;
          oprot.WriteFieldBegin(field);
          AvatarAttendanceComebackEvent.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarFishingGrade != null && __isset.AvatarFishingGrade) {
          field.Name = "AvatarFishingGrade";
          field.Type = TType.Struct;
          field.ID = 56;
          oprot.WriteFieldBegin(field);
          AvatarFishingGrade.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (AvatarLevelChanceShop != null && __isset.AvatarLevelChanceShop) {
          field.Name = "AvatarLevelChanceShop";
          field.Type = TType.Struct;
          field.ID = 57;
          oprot.WriteFieldBegin(field);
          AvatarLevelChanceShop.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Fields 58 to 60 are struct lists.
        if (GoalAchieveEventList != null && __isset.GoalAchieveEventList && GoalAchieveEventList.Count != 0) {
          field.Name = "GoalAchieveEventList";
          field.Type = TType.List;
          field.ID = 58;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, GoalAchieveEventList.Count));
            foreach (GoalAchieveEvent _iter158 in GoalAchieveEventList)
            {
              _iter158.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (AvatarGoalAchieveEventList != null && __isset.AvatarGoalAchieveEventList && AvatarGoalAchieveEventList.Count != 0) {
          field.Name = "AvatarGoalAchieveEventList";
          field.Type = TType.List;
          field.ID = 59;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, AvatarGoalAchieveEventList.Count));
            foreach (AvatarGoalAchieveEvent _iter159 in AvatarGoalAchieveEventList)
            {
              _iter159.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (SkillList != null && __isset.SkillList && SkillList.Count != 0) {
          field.Name = "SkillList";
          field.Type = TType.List;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, SkillList.Count));
            foreach (AvatarSkill _iter160 in SkillList)
            {
              _iter160.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 61 is a list of ints and follows the same three conditions as the struct lists.
        if (OutfitBeautyBoughtList != null && __isset.OutfitBeautyBoughtList && OutfitBeautyBoughtList.Count != 0) {
          field.Name = "OutfitBeautyBoughtList";
          field.Type = TType.List;
          field.ID = 61;
          oprot.WriteFieldBegin(field);
          {
            // Here the header declares element type I32, which Read's ReadI32 loop expects. For
            // example, a list holding 5 and 9 produces a header with count 2 followed by two I32
            // values.
            oprot.WriteListBegin(new TList(TType.I32, OutfitBeautyBoughtList.Count));
            foreach (int _iter161 in OutfitBeautyBoughtList)
            {
              oprot.WriteI32(_iter161);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 62 is a struct list.
        if (ClothBagList != null && __isset.ClothBagList && ClothBagList.Count != 0) {
          field.Name = "ClothBagList";
          field.Type = TType.List;
          field.ID = 62;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, ClothBagList.Count));
            foreach (ClothBag _iter162 in ClothBagList)
            {
              _iter162.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 63 to 68 are single structs.
        if (ClothRecord != null && __isset.ClothRecord) {
          field.Name = "ClothRecord";
          field.Type = TType.Struct;
          field.ID = 63;
          oprot.WriteFieldBegin(field);
          ClothRecord.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (ClothCollection != null && __isset.ClothCollection) {
          field.Name = "ClothCollection";
          field.Type = TType.Struct;
          field.ID = 64;
          oprot.WriteFieldBegin(field);
          ClothCollection.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (MainQuest != null && __isset.MainQuest) {
          field.Name = "MainQuest";
          field.Type = TType.Struct;
          field.ID = 65;
          oprot.WriteFieldBegin(field);
          MainQuest.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (TimeOrder != null && __isset.TimeOrder) {
          field.Name = "TimeOrder";
          field.Type = TType.Struct;
          field.ID = 66;
          oprot.WriteFieldBegin(field);
          TimeOrder.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FurnitureRecord != null && __isset.FurnitureRecord) {
          field.Name = "FurnitureRecord";
          field.Type = TType.Struct;
          field.ID = 67;
          oprot.WriteFieldBegin(field);
          FurnitureRecord.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (ArtifactRecord != null && __isset.ArtifactRecord) {
          field.Name = "ArtifactRecord";
          field.Type = TType.Struct;
          field.ID = 68;
          oprot.WriteFieldBegin(field);
          ArtifactRecord.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Fields 69 and 70 are struct lists.
        if (ClothCabinetItemList != null && __isset.ClothCabinetItemList && ClothCabinetItemList.Count != 0) {
          field.Name = "ClothCabinetItemList";
          field.Type = TType.List;
          field.ID = 69;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, ClothCabinetItemList.Count));
            foreach (ClothCabinetItem _iter163 in ClothCabinetItemList)
            {
              _iter163.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (SurveyList != null && __isset.SurveyList && SurveyList.Count != 0) {
          field.Name = "SurveyList";
          field.Type = TType.List;
          field.ID = 70;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, SurveyList.Count));
            foreach (Survey _iter164 in SurveyList)
            {
              _iter164.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 71 to 73 are single structs.
        if (FurnitureCollection != null && __isset.FurnitureCollection) {
          field.Name = "FurnitureCollection";
          field.Type = TType.Struct;
          field.ID = 71;
          oprot.WriteFieldBegin(field);
          FurnitureCollection.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Tutorial != null && __isset.Tutorial) {
          field.Name = "Tutorial";
          field.Type = TType.Struct;
          field.ID = 72;
          oprot.WriteFieldBegin(field);
          Tutorial.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Gacha != null && __isset.Gacha) {
          field.Name = "Gacha";
          field.Type = TType.Struct;
          field.ID = 73;
          oprot.WriteFieldBegin(field);
          Gacha.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 74 is a struct list.
        if (BoardOrderItemList != null && __isset.BoardOrderItemList && BoardOrderItemList.Count != 0) {
          field.Name = "BoardOrderItemList";
          field.Type = TType.List;
          field.ID = 74;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, BoardOrderItemList.Count));
            foreach (BoardOrderItem _iter165 in BoardOrderItemList)
            {
              _iter165.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Field 75 is the last member emitted before the stop marker.
        if (SideQuest != null && __isset.SideQuest) {
          field.Name = "SideQuest";
          field.Type = TType.Struct;
          field.ID = 75;
          oprot.WriteFieldBegin(field);
          SideQuest.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends Read's field loop. Without it, a reader would take the
        // bytes after this struct as further field headers.
        oprot.WriteFieldStop();
        // Closes the envelope opened by WriteStructBegin.
        oprot.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter even when a member's Write throws partway through.
        oprot.DecrementRecursionDepth();
      }
    }

  }
}
