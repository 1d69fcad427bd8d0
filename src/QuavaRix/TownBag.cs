/*
 * Holds 39 optional fields (nested structs, lists of structs, one list of ints, three values
 * carried as i32 through casts, two ints, a timestamp and a string) and converts them to and from
 * a Thrift struct. Every setter marks its field present in __isset. Read loops over incoming
 * fields until the stop marker, dispatches on field ID and wire type, builds a fresh nested object
 * or list and hands the protocol to that object's own Read. Write emits the present fields in ID
 * order 1 to 39, recursing into each nested Write, and all nested calls share the protocol's
 * recursion-depth counter.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TownBag : TBase
  {
    /// <summary>
    /// Backing fields are declared in wire-ID order: _House is field 1 and each following field
    /// takes the next ID, ending with _TownName at 39. A new field needs an unused ID, a backing
    /// field, a setter that marks __isset, a flag in Isset, and matching branches in both Read and
    /// Write, with the same ID and wire type in each.
    /// </summary>
    private House _House;
    private Resident _Resident;
    /// <summary>
    /// Every list field starts out null and stays null until it is assigned or read, so null means
    /// absent while an empty list means the field was sent with zero elements.
    /// </summary>
    private List<Shop> _ShopList;
    private Aquarium _Aquarium;
    private BeautyShop _BeautyShop;
    private List<Ranch> _RanchList;
    private DwellerInfo _DwellerInfo;
    private List<Facility> _FacilityList;
    private List<Factory> _FactoryList;
    private List<Farm> _FarmList;
    private List<FieldDeco> _FieldDecoList;
    private List<SlotBuilding> _SlotBuildingList;
    private List<SpecialtyMaker> _SpecialtyMakerList;
    private List<Tree> _TreeList;
    private List<WareHouse> _WareHouseList;
    /// <summary>
    /// The only list of a primitive type: its elements are read and written as bare i32 values
    /// instead of through a nested Read or Write.
    /// </summary>
    private List<int> _SiteList;
    private List<NpcTownRoadShopItem> _NpcTownRoadShopItemList;
    private RoadShop _RoadShop;
    /// <summary>
    /// _Relation, _AvatarRelation and _ChatGroupState travel on the wire as i32 values converted by
    /// casts in both directions, and Write gates them on their __isset flags alone, with no null
    /// check.
    /// </summary>
    private TownRelation _Relation;
    private List<Animal> _AnimalList;
    private AvatarRelation _AvatarRelation;
    private List<Boat> _BoatList;
    private Laboratory _Laboratory;
    private List<Letter> _LetterList;
    private List<NamePlate> _NamePlateList;
    private List<Package> _PackageList;
    private List<Posy> _PosyList;
    private Raft _Raft;
    private RealTimeNotice _RealTimeNotice;
    private List<Shellfish> _ShellfishList;
    private ChatGroupState _ChatGroupState;
    private List<DwellerMission> _DwellerMissionList;
    private List<DwellerOrder> _DwellerOrderList;
    /// <summary>
    /// _FieldPoint and _GroupId are plain ints, so a default of 0 and a real 0 can be told apart
    /// only through their __isset flags.
    /// </summary>
    private int _FieldPoint;
    private FishBook _FishBook;
    private int _GroupId;
    private PondFishingContest _PondFishingContest;
    /// <summary>
    /// Serialized as its Ticks count in an i64; Read rebuilds a DateTime from that count alone, so
    /// its Kind comes back as Unspecified whatever it was when written.
    /// </summary>
    private DateTime _TownCreatedAt;
    private string _TownName;

    /// <summary>
    /// Every setter in this class follows this shape: assigning any value, null included, marks the
    /// field present, and nothing in the class clears a flag once it is set, so a struct that
    /// should omit a field has to be an instance on which that setter was never called.
    /// </summary>
    public House House
    {
      get
      {
        return _House;
      }
      set
      {
        __isset.House = true;
        this._House = value;
      }
    }

    public Resident Resident
    {
      get
      {
        return _Resident;
      }
      set
      {
        __isset.Resident = true;
        this._Resident = value;
      }
    }

    /// <summary>
    /// The setter stores the caller's list reference, not a copy, so later changes to that list
    /// change what Write emits; Read, by contrast, always installs a list it has just created.
    /// </summary>
    public List<Shop> ShopList
    {
      get
      {
        return _ShopList;
      }
      set
      {
        __isset.ShopList = true;
        this._ShopList = value;
      }
    }

    public Aquarium Aquarium
    {
      get
      {
        return _Aquarium;
      }
      set
      {
        __isset.Aquarium = true;
        this._Aquarium = value;
      }
    }

    public BeautyShop BeautyShop
    {
      get
      {
        return _BeautyShop;
      }
      set
      {
        __isset.BeautyShop = true;
        this._BeautyShop = value;
      }
    }

    public List<Ranch> RanchList
    {
      get
      {
        return _RanchList;
      }
      set
      {
        __isset.RanchList = true;
        this._RanchList = value;
      }
    }

    public DwellerInfo DwellerInfo
    {
      get
      {
        return _DwellerInfo;
      }
      set
      {
        __isset.DwellerInfo = true;
        this._DwellerInfo = value;
      }
    }

    public List<Facility> FacilityList
    {
      get
      {
        return _FacilityList;
      }
      set
      {
        __isset.FacilityList = true;
        this._FacilityList = value;
      }
    }

    public List<Factory> FactoryList
    {
      get
      {
        return _FactoryList;
      }
      set
      {
        __isset.FactoryList = true;
        this._FactoryList = value;
      }
    }

    public List<Farm> FarmList
    {
      get
      {
        return _FarmList;
      }
      set
      {
        __isset.FarmList = true;
        this._FarmList = value;
      }
    }

    public List<FieldDeco> FieldDecoList
    {
      get
      {
        return _FieldDecoList;
      }
      set
      {
        __isset.FieldDecoList = true;
        this._FieldDecoList = value;
      }
    }

    public List<SlotBuilding> SlotBuildingList
    {
      get
      {
        return _SlotBuildingList;
      }
      set
      {
        __isset.SlotBuildingList = true;
        this._SlotBuildingList = value;
      }
    }

    public List<SpecialtyMaker> SpecialtyMakerList
    {
      get
      {
        return _SpecialtyMakerList;
      }
      set
      {
        __isset.SpecialtyMakerList = true;
        this._SpecialtyMakerList = value;
      }
    }

    public List<Tree> TreeList
    {
      get
      {
        return _TreeList;
      }
      set
      {
        __isset.TreeList = true;
        this._TreeList = value;
      }
    }

    public List<WareHouse> WareHouseList
    {
      get
      {
        return _WareHouseList;
      }
      set
      {
        __isset.WareHouseList = true;
        this._WareHouseList = value;
      }
    }

    /// <summary>
    /// The getter hands back the stored list itself, so once a list has been assigned, elements
    /// added through the getter need no further setter call and Write sends whatever the list holds
    /// at that moment.
    /// </summary>
    public List<int> SiteList
    {
      get
      {
        return _SiteList;
      }
      set
      {
        __isset.SiteList = true;
        this._SiteList = value;
      }
    }

    public List<NpcTownRoadShopItem> NpcTownRoadShopItemList
    {
      get
      {
        return _NpcTownRoadShopItemList;
      }
      set
      {
        __isset.NpcTownRoadShopItemList = true;
        this._NpcTownRoadShopItemList = value;
      }
    }

    public RoadShop RoadShop
    {
      get
      {
        return _RoadShop;
      }
      set
      {
        __isset.RoadShop = true;
        this._RoadShop = value;
      }
    }

    /// <summary>
    /// Whatever value is assigned here is flagged and later written as its int, so a value read
    /// from the wire goes back out unchanged.
    /// </summary>
    public TownRelation Relation
    {
      get
      {
        return _Relation;
      }
      set
      {
        __isset.Relation = true;
        this._Relation = value;
      }
    }

    public List<Animal> AnimalList
    {
      get
      {
        return _AnimalList;
      }
      set
      {
        __isset.AnimalList = true;
        this._AnimalList = value;
      }
    }

    public AvatarRelation AvatarRelation
    {
      get
      {
        return _AvatarRelation;
      }
      set
      {
        __isset.AvatarRelation = true;
        this._AvatarRelation = value;
      }
    }

    public List<Boat> BoatList
    {
      get
      {
        return _BoatList;
      }
      set
      {
        __isset.BoatList = true;
        this._BoatList = value;
      }
    }

    public Laboratory Laboratory
    {
      get
      {
        return _Laboratory;
      }
      set
      {
        __isset.Laboratory = true;
        this._Laboratory = value;
      }
    }

    public List<Letter> LetterList
    {
      get
      {
        return _LetterList;
      }
      set
      {
        __isset.LetterList = true;
        this._LetterList = value;
      }
    }

    public List<NamePlate> NamePlateList
    {
      get
      {
        return _NamePlateList;
      }
      set
      {
        __isset.NamePlateList = true;
        this._NamePlateList = value;
      }
    }

    public List<Package> PackageList
    {
      get
      {
        return _PackageList;
      }
      set
      {
        __isset.PackageList = true;
        this._PackageList = value;
      }
    }

    public List<Posy> PosyList
    {
      get
      {
        return _PosyList;
      }
      set
      {
        __isset.PosyList = true;
        this._PosyList = value;
      }
    }

    public Raft Raft
    {
      get
      {
        return _Raft;
      }
      set
      {
        __isset.Raft = true;
        this._Raft = value;
      }
    }

    public RealTimeNotice RealTimeNotice
    {
      get
      {
        return _RealTimeNotice;
      }
      set
      {
        __isset.RealTimeNotice = true;
        this._RealTimeNotice = value;
      }
    }

    public List<Shellfish> ShellfishList
    {
      get
      {
        return _ShellfishList;
      }
      set
      {
        __isset.ShellfishList = true;
        this._ShellfishList = value;
      }
    }

    public ChatGroupState ChatGroupState
    {
      get
      {
        return _ChatGroupState;
      }
      set
      {
        __isset.ChatGroupState = true;
        this._ChatGroupState = value;
      }
    }

    public List<DwellerMission> DwellerMissionList
    {
      get
      {
        return _DwellerMissionList;
      }
      set
      {
        __isset.DwellerMissionList = true;
        this._DwellerMissionList = value;
      }
    }

    public List<DwellerOrder> DwellerOrderList
    {
      get
      {
        return _DwellerOrderList;
      }
      set
      {
        __isset.DwellerOrderList = true;
        this._DwellerOrderList = value;
      }
    }

    /// <summary>
    /// Assigning 0 still sets the flag, so Write will send an explicit 0 instead of leaving the
    /// field out.
    /// </summary>
    public int FieldPoint
    {
      get
      {
        return _FieldPoint;
      }
      set
      {
        __isset.FieldPoint = true;
        this._FieldPoint = value;
      }
    }

    public FishBook FishBook
    {
      get
      {
        return _FishBook;
      }
      set
      {
        __isset.FishBook = true;
        this._FishBook = value;
      }
    }

    public int GroupId
    {
      get
      {
        return _GroupId;
      }
      set
      {
        __isset.GroupId = true;
        this._GroupId = value;
      }
    }

    public PondFishingContest PondFishingContest
    {
      get
      {
        return _PondFishingContest;
      }
      set
      {
        __isset.PondFishingContest = true;
        this._PondFishingContest = value;
      }
    }

    /// <summary>
    /// DateTime is a value type, so before this setter runs the property returns default(DateTime),
    /// which Write does not send because the flag is still false.
    /// </summary>
    public DateTime TownCreatedAt
    {
      get
      {
        return _TownCreatedAt;
      }
      set
      {
        __isset.TownCreatedAt = true;
        this._TownCreatedAt = value;
      }
    }

    /// <summary>
    /// Assigning null marks the field present, but Write also requires a non-null value, so a null
    /// name is left out of the output.
    /// </summary>
    public string TownName
    {
      get
      {
        return _TownName;
      }
      set
      {
        __isset.TownName = true;
        this._TownName = value;
      }
    }

    /// <summary>
    /// One flag per field, all false in a new instance; they change only through the property
    /// setters, and Read sets them indirectly because it assigns through those same setters.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool House;
      public bool Resident;
      public bool ShopList;
      public bool Aquarium;
      public bool BeautyShop;
      public bool RanchList;
      public bool DwellerInfo;
      public bool FacilityList;
      public bool FactoryList;
      public bool FarmList;
      public bool FieldDecoList;
      public bool SlotBuildingList;
      public bool SpecialtyMakerList;
      public bool TreeList;
      public bool WareHouseList;
      public bool SiteList;
      public bool NpcTownRoadShopItemList;
      public bool RoadShop;
      public bool Relation;
      public bool AnimalList;
      public bool AvatarRelation;
      public bool BoatList;
      public bool Laboratory;
      public bool LetterList;
      public bool NamePlateList;
      public bool PackageList;
      public bool PosyList;
      public bool Raft;
      public bool RealTimeNotice;
      public bool ShellfishList;
      public bool ChatGroupState;
      public bool DwellerMissionList;
      public bool DwellerOrderList;
      public bool FieldPoint;
      public bool FishBook;
      public bool GroupId;
      public bool PondFishingContest;
      public bool TownCreatedAt;
      public bool TownName;
    }

    public void Read(TProtocol ip)
    {
      // Counts this struct toward the protocol's nesting depth; the Thrift library throws once its
      // configured limit is passed, and every nested Read below increments the same counter, so
      // deeply nested input fails instead of recursing without bound.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may arrive in any order and any subset; each pass reads one field header, and the
        // loop ends only at the stop marker.
        while (true)
        {
          // ReadFieldBegin consumes only the header; the value itself is consumed either by a case
          // branch or by Skip, and exactly one of them must run per header to keep the stream
          // aligned.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          // Dispatch needs both the ID and the wire type: a known ID whose type differs from the
          // expected one is skipped whole, leaving that property and its flag exactly as they were
          // before this Read.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // A new House is created before reading, so a second occurrence of field 1 in the
                // same input replaces the first instead of adding to it.
                House = new House();
                House.Read(ip);
              }
              else
              {
                // Skip consumes one whole value of the given type, walking through any nested
                // structs or lists, so the next ReadFieldBegin lands on a real header.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                Resident = new Resident();
                Resident.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one, so a repeated field 3 keeps only its last
                  // copy; with a count of 0 the property ends up as an empty, non-null list, and
                  // Write sends it back as an empty list.
                  ShopList = new List<Shop>();
                  TList _list1 = ip.ReadListBegin();
                  // The header's Count decides how many elements follow. For a count of 2 this
                  // loop runs twice, each time creating a Shop, letting it consume its own struct
                  // from the stream and appending it, so the list keeps wire order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    Shop _elem1 = new Shop();
                    _elem1.Read(ip);
                    ShopList.Add(_elem1);
                  }
                  // ReadListEnd pairs with the ReadListBegin above and must follow the loop even
                  // when the count was 0.
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                Aquarium = new Aquarium();
                Aquarium.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                BeautyShop = new BeautyShop();
                BeautyShop.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  RanchList = new List<Ranch>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    Ranch _elem2 = new Ranch();
                    _elem2.Read(ip);
                    RanchList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Struct)
              {
                // The nested Read consumes everything up to that struct's own stop marker, leaving
                // the stream at the next field header of this struct.
                DwellerInfo = new DwellerInfo();
                DwellerInfo.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  FacilityList = new List<Facility>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    Facility _elem3 = new Facility();
                    _elem3.Read(ip);
                    FacilityList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List)
              {
                {
                  FactoryList = new List<Factory>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    Factory _elem4 = new Factory();
                    _elem4.Read(ip);
                    FactoryList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List)
              {
                {
                  FarmList = new List<Farm>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    Farm _elem5 = new Farm();
                    _elem5.Read(ip);
                    FarmList.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List)
              {
                {
                  FieldDecoList = new List<FieldDeco>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    FieldDeco _elem6 = new FieldDeco();
                    _elem6.Read(ip);
                    FieldDecoList.Add(_elem6);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.List)
              {
                {
                  SlotBuildingList = new List<SlotBuilding>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    SlotBuilding _elem7 = new SlotBuilding();
                    _elem7.Read(ip);
                    SlotBuildingList.Add(_elem7);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.List)
              {
                {
                  SpecialtyMakerList = new List<SpecialtyMaker>();
                  TList _list8 = ip.ReadListBegin();
                  for (int _i8 = 0; _i8 < _list8.Count; ++_i8)
                  {
                    SpecialtyMaker _elem8 = new SpecialtyMaker();
                    _elem8.Read(ip);
                    SpecialtyMakerList.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.List)
              {
                {
                  TreeList = new List<Tree>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i9 = 0; _i9 < _list9.Count; ++_i9)
                  {
                    Tree _elem9 = new Tree();
                    _elem9.Read(ip);
                    TreeList.Add(_elem9);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.List)
              {
                {
                  WareHouseList = new List<WareHouse>();
                  TList _list10 = ip.ReadListBegin();
                  for (int _i10 = 0; _i10 < _list10.Count; ++_i10)
                  {
                    WareHouse _elem10 = new WareHouse();
                    _elem10.Read(ip);
                    WareHouseList.Add(_elem10);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.List)
              {
                {
                  // SiteList elements are read inline with ReadI32: for a header of count 3
                  // followed by the values 4, 7 and 9, the list becomes [4, 7, 9].
                  SiteList = new List<int>();
                  TList _list11 = ip.ReadListBegin();
                  for (int _i11 = 0; _i11 < _list11.Count; ++_i11)
                  {
                    int _elem11 = ip.ReadI32();
                    SiteList.Add(_elem11);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.List)
              {
                {
                  NpcTownRoadShopItemList = new List<NpcTownRoadShopItem>();
                  TList _list12 = ip.ReadListBegin();
                  for (int _i12 = 0; _i12 < _list12.Count; ++_i12)
                  {
                    NpcTownRoadShopItem _elem12 = new NpcTownRoadShopItem();
                    _elem12.Read(ip);
                    NpcTownRoadShopItemList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.Struct)
              {
                RoadShop = new RoadShop();
                RoadShop.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.I32)
              {
                // The i32 is cast directly, so whatever number arrives is stored and later written
                // back as that same number.
                Relation = (TownRelation)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.List)
              {
                {
                  AnimalList = new List<Animal>();
                  TList _list13 = ip.ReadListBegin();
                  for (int _i13 = 0; _i13 < _list13.Count; ++_i13)
                  {
                    Animal _elem13 = new Animal();
                    _elem13.Read(ip);
                    AnimalList.Add(_elem13);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 21:
              if (field.Type == TType.I32)
              {
                // Field 21 uses the same i32 cast as field 19; a header of any other type here is
                // skipped and the earlier value stays in place.
                AvatarRelation = (AvatarRelation)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 22:
              if (field.Type == TType.List)
              {
                {
                  BoatList = new List<Boat>();
                  TList _list14 = ip.ReadListBegin();
                  for (int _i14 = 0; _i14 < _list14.Count; ++_i14)
                  {
                    // For a BoatList header with count 0 this body never runs, yet BoatList is
                    // still replaced by an empty list and flagged as present.
                    Boat _elem14 = new Boat();
                    _elem14.Read(ip);
                    BoatList.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 23:
              if (field.Type == TType.Struct)
              {
                Laboratory = new Laboratory();
                Laboratory.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 24:
              if (field.Type == TType.List)
              {
                {
                  LetterList = new List<Letter>();
                  TList _list15 = ip.ReadListBegin();
                  for (int _i15 = 0; _i15 < _list15.Count; ++_i15)
                  {
                    Letter _elem15 = new Letter();
                    _elem15.Read(ip);
                    LetterList.Add(_elem15);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 25:
              if (field.Type == TType.List)
              {
                {
                  NamePlateList = new List<NamePlate>();
                  TList _list16 = ip.ReadListBegin();
                  for (int _i16 = 0; _i16 < _list16.Count; ++_i16)
                  {
                    NamePlate _elem16 = new NamePlate();
                    _elem16.Read(ip);
                    NamePlateList.Add(_elem16);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 26:
              if (field.Type == TType.List)
              {
                {
                  PackageList = new List<Package>();
                  TList _list17 = ip.ReadListBegin();
                  for (int _i17 = 0; _i17 < _list17.Count; ++_i17)
                  {
                    Package _elem17 = new Package();
                    _elem17.Read(ip);
                    PackageList.Add(_elem17);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 27:
              if (field.Type == TType.List)
              {
                {
                  PosyList = new List<Posy>();
                  TList _list18 = ip.ReadListBegin();
                  for (int _i18 = 0; _i18 < _list18.Count; ++_i18)
                  {
                    Posy _elem18 = new Posy();
                    _elem18.Read(ip);
                    PosyList.Add(_elem18);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 28:
              if (field.Type == TType.Struct)
              {
                Raft = new Raft();
                Raft.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 29:
              if (field.Type == TType.Struct)
              {
                RealTimeNotice = new RealTimeNotice();
                RealTimeNotice.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 30:
              if (field.Type == TType.List)
              {
                {
                  ShellfishList = new List<Shellfish>();
                  TList _list19 = ip.ReadListBegin();
                  for (int _i19 = 0; _i19 < _list19.Count; ++_i19)
                  {
                    Shellfish _elem19 = new Shellfish();
                    _elem19.Read(ip);
                    ShellfishList.Add(_elem19);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 31:
              if (field.Type == TType.I32)
              {
                // Field 31 is the third value carried by cast; its flag turns true as soon as the
                // setter runs, even when the number read is 0.
                ChatGroupState = (ChatGroupState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 32:
              if (field.Type == TType.List)
              {
                {
                  DwellerMissionList = new List<DwellerMission>();
                  TList _list20 = ip.ReadListBegin();
                  for (int _i20 = 0; _i20 < _list20.Count; ++_i20)
                  {
                    DwellerMission _elem20 = new DwellerMission();
                    _elem20.Read(ip);
                    DwellerMissionList.Add(_elem20);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 33:
              if (field.Type == TType.List)
              {
                {
                  DwellerOrderList = new List<DwellerOrder>();
                  TList _list21 = ip.ReadListBegin();
                  for (int _i21 = 0; _i21 < _list21.Count; ++_i21)
                  {
                    DwellerOrder _elem21 = new DwellerOrder();
                    _elem21.Read(ip);
                    DwellerOrderList.Add(_elem21);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 34:
              if (field.Type == TType.I32)
              {
                // FieldPoint is read as a raw i32 with no bounds applied, so negative numbers pass
                // through unchanged.
                FieldPoint = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 35:
              if (field.Type == TType.Struct)
              {
                FishBook = new FishBook();
                FishBook.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 36:
              if (field.Type == TType.I32)
              {
                // GroupId at field 36 is read like FieldPoint; if its flag is still false after
                // Read, the field was either absent from the input or arrived with a type other
                // than I32.
                GroupId = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 37:
              if (field.Type == TType.Struct)
              {
                // Like every nested struct, this one is created fresh, so nothing from an object
                // read earlier carries over into the new one.
                PondFishingContest = new PondFishingContest();
                PondFishingContest.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 38:
              if (field.Type == TType.I64)
              {
                // The tick count must lie between 0 and DateTime.MaxValue.Ticks, or the DateTime
                // constructor throws ArgumentOutOfRangeException and the whole Read stops; a count
                // of 0 yields DateTime.MinValue.
                TownCreatedAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 39:
              if (field.Type == TType.String)
              {
                // An empty string is stored as such and marks the field present, and Write will
                // send it back because it is not null.
                TownName = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // IDs outside 1 to 39 are skipped whole, including any nested structs or lists they
              // contain, so input from a sender with more fields still decodes.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Closes the field after every case, skipped ones included, keeping the protocol's field
          // bookkeeping balanced before the next header.
          ip.ReadFieldEnd();
        }
        // Matches the ReadStructBegin before the loop and runs only once the stop marker has been
        // seen.
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even when a nested Read or the DateTime constructor throws, so the depth counter
        // returns to its earlier value and later calls on the same protocol are not miscounted.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      // Write counts toward nesting depth too, and each nested struct's Write below increments the
      // same counter.
      op.IncrementRecursionDepth();
      try
      {
        // Read above dispatches on field IDs and types, not on this name or the field names set
        // below.
        TStruct struc = new TStruct("TownBag");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, so each branch must overwrite Name, Type and ID
        // before WriteFieldBegin, or the previous field's values would be written again.
        TField field = new TField();
        // Reference fields are written only when both non-null and flagged, so a field assigned
        // null and a field never assigned both produce no output.
        if (House != null && __isset.House)
        {
          field.Name = "House";
          field.Type = TType.Struct;
          field.ID = 1;
          // The header written here, ID 1 with type Struct, is exactly what case 1 in Read
          // expects; changing either side alone makes the reader skip the field.
          op.WriteFieldBegin(field);
          // The nested object writes its own fields and stop marker, so this field is closed only
          // after House is complete.
          House.Write(op);
          op.WriteFieldEnd();
        }
        if (Resident != null && __isset.Resident)
        {
          field.Name = "Resident";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Resident.Write(op);
          op.WriteFieldEnd();
        }
        if (ShopList != null && __isset.ShopList)
        {
          field.Name = "ShopList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The list header carries the element type and the current Count before the elements;
            // for three shops it announces Struct with count 3, then each Shop writes itself in
            // list order.
            op.WriteListBegin(new TList(TType.Struct, ShopList.Count));
            foreach (Shop _iter22 in ShopList)
            {
              _iter22.Write(op);
            }
            // Calls unwind in the reverse of the order they were opened: the list ends first, then
            // the field.
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Aquarium != null && __isset.Aquarium)
        {
          field.Name = "Aquarium";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          Aquarium.Write(op);
          op.WriteFieldEnd();
        }
        if (BeautyShop != null && __isset.BeautyShop)
        {
          field.Name = "BeautyShop";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          BeautyShop.Write(op);
          op.WriteFieldEnd();
        }
        if (RanchList != null && __isset.RanchList)
        {
          field.Name = "RanchList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RanchList.Count));
            foreach (Ranch _iter23 in RanchList)
            {
              _iter23.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (DwellerInfo != null && __isset.DwellerInfo)
        {
          field.Name = "DwellerInfo";
          field.Type = TType.Struct;
          field.ID = 7;
          op.WriteFieldBegin(field);
          DwellerInfo.Write(op);
          op.WriteFieldEnd();
        }
        if (FacilityList != null && __isset.FacilityList)
        {
          field.Name = "FacilityList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FacilityList.Count));
            foreach (Facility _iter24 in FacilityList)
            {
              _iter24.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FactoryList != null && __isset.FactoryList)
        {
          field.Name = "FactoryList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FactoryList.Count));
            foreach (Factory _iter25 in FactoryList)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FarmList != null && __isset.FarmList)
        {
          field.Name = "FarmList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FarmList.Count));
            foreach (Farm _iter26 in FarmList)
            {
              _iter26.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FieldDecoList != null && __isset.FieldDecoList)
        {
          field.Name = "FieldDecoList";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FieldDecoList.Count));
            foreach (FieldDeco _iter27 in FieldDecoList)
            {
              _iter27.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SlotBuildingList != null && __isset.SlotBuildingList)
        {
          field.Name = "SlotBuildingList";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SlotBuildingList.Count));
            foreach (SlotBuilding _iter28 in SlotBuildingList)
            {
              _iter28.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SpecialtyMakerList != null && __isset.SpecialtyMakerList)
        {
          field.Name = "SpecialtyMakerList";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerList.Count));
            foreach (SpecialtyMaker _iter29 in SpecialtyMakerList)
            {
              _iter29.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TreeList != null && __isset.TreeList)
        {
          field.Name = "TreeList";
          field.Type = TType.List;
          field.ID = 14;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TreeList.Count));
            foreach (Tree _iter30 in TreeList)
            {
              _iter30.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (WareHouseList != null && __isset.WareHouseList)
        {
          field.Name = "WareHouseList";
          field.Type = TType.List;
          field.ID = 15;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, WareHouseList.Count));
            foreach (WareHouse _iter31 in WareHouseList)
            {
              _iter31.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiteList != null && __isset.SiteList)
        {
          field.Name = "SiteList";
          field.Type = TType.List;
          field.ID = 16;
          op.WriteFieldBegin(field);
          {
            // Unlike the struct lists, SiteList declares I32 elements and writes each int
            // directly, matching the ReadI32 loop in Read.
            op.WriteListBegin(new TList(TType.I32, SiteList.Count));
            foreach (int _iter32 in SiteList)
            {
              op.WriteI32(_iter32);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (NpcTownRoadShopItemList != null && __isset.NpcTownRoadShopItemList)
        {
          field.Name = "NpcTownRoadShopItemList";
          field.Type = TType.List;
          field.ID = 17;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, NpcTownRoadShopItemList.Count));
            foreach (NpcTownRoadShopItem _iter33 in NpcTownRoadShopItemList)
            {
              _iter33.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (RoadShop != null && __isset.RoadShop)
        {
          field.Name = "RoadShop";
          field.Type = TType.Struct;
          field.ID = 18;
          op.WriteFieldBegin(field);
          RoadShop.Write(op);
          op.WriteFieldEnd();
        }
        // Relation, AvatarRelation and ChatGroupState are gated only by their flags, then cast to
        // int for WriteI32.
        if (__isset.Relation)
        {
          field.Name = "Relation";
          field.Type = TType.I32;
          field.ID = 19;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Relation);
          op.WriteFieldEnd();
        }
        if (AnimalList != null && __isset.AnimalList)
        {
          field.Name = "AnimalList";
          field.Type = TType.List;
          field.ID = 20;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AnimalList.Count));
            foreach (Animal _iter34 in AnimalList)
            {
              _iter34.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.AvatarRelation)
        {
          field.Name = "AvatarRelation";
          field.Type = TType.I32;
          field.ID = 21;
          op.WriteFieldBegin(field);
          op.WriteI32((int)AvatarRelation);
          op.WriteFieldEnd();
        }
        if (BoatList != null && __isset.BoatList)
        {
          field.Name = "BoatList";
          field.Type = TType.List;
          field.ID = 22;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BoatList.Count));
            foreach (Boat _iter35 in BoatList)
            {
              _iter35.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Laboratory != null && __isset.Laboratory)
        {
          field.Name = "Laboratory";
          field.Type = TType.Struct;
          field.ID = 23;
          op.WriteFieldBegin(field);
          Laboratory.Write(op);
          op.WriteFieldEnd();
        }
        if (LetterList != null && __isset.LetterList)
        {
          field.Name = "LetterList";
          field.Type = TType.List;
          field.ID = 24;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LetterList.Count));
            foreach (Letter _iter36 in LetterList)
            {
              _iter36.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (NamePlateList != null && __isset.NamePlateList)
        {
          field.Name = "NamePlateList";
          field.Type = TType.List;
          field.ID = 25;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, NamePlateList.Count));
            foreach (NamePlate _iter37 in NamePlateList)
            {
              _iter37.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PackageList != null && __isset.PackageList)
        {
          field.Name = "PackageList";
          field.Type = TType.List;
          field.ID = 26;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PackageList.Count));
            foreach (Package _iter38 in PackageList)
            {
              _iter38.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PosyList != null && __isset.PosyList)
        {
          field.Name = "PosyList";
          field.Type = TType.List;
          field.ID = 27;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PosyList.Count));
            foreach (Posy _iter39 in PosyList)
            {
              _iter39.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Raft != null && __isset.Raft)
        {
          field.Name = "Raft";
          field.Type = TType.Struct;
          field.ID = 28;
          op.WriteFieldBegin(field);
          Raft.Write(op);
          op.WriteFieldEnd();
        }
        if (RealTimeNotice != null && __isset.RealTimeNotice)
        {
          field.Name = "RealTimeNotice";
          field.Type = TType.Struct;
          field.ID = 29;
          op.WriteFieldBegin(field);
          RealTimeNotice.Write(op);
          op.WriteFieldEnd();
        }
        if (ShellfishList != null && __isset.ShellfishList)
        {
          field.Name = "ShellfishList";
          field.Type = TType.List;
          field.ID = 30;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ShellfishList.Count));
            foreach (Shellfish _iter40 in ShellfishList)
            {
              _iter40.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.ChatGroupState)
        {
          field.Name = "ChatGroupState";
          field.Type = TType.I32;
          field.ID = 31;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ChatGroupState);
          op.WriteFieldEnd();
        }
        if (DwellerMissionList != null && __isset.DwellerMissionList)
        {
          field.Name = "DwellerMissionList";
          field.Type = TType.List;
          field.ID = 32;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, DwellerMissionList.Count));
            foreach (DwellerMission _iter41 in DwellerMissionList)
            {
              _iter41.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (DwellerOrderList != null && __isset.DwellerOrderList)
        {
          field.Name = "DwellerOrderList";
          field.Type = TType.List;
          field.ID = 33;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, DwellerOrderList.Count));
            foreach (DwellerOrder _iter42 in DwellerOrderList)
            {
              _iter42.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // A FieldPoint explicitly set to 0 is sent, while one never set is not.
        if (__isset.FieldPoint)
        {
          field.Name = "FieldPoint";
          field.Type = TType.I32;
          field.ID = 34;
          op.WriteFieldBegin(field);
          op.WriteI32(FieldPoint);
          op.WriteFieldEnd();
        }
        if (FishBook != null && __isset.FishBook)
        {
          field.Name = "FishBook";
          field.Type = TType.Struct;
          field.ID = 35;
          op.WriteFieldBegin(field);
          // FishBook writes its own nested struct; its Write shares the depth counter incremented
          // at the top of this method.
          FishBook.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.GroupId)
        {
          field.Name = "GroupId";
          field.Type = TType.I32;
          field.ID = 36;
          op.WriteFieldBegin(field);
          // GroupId goes out as a raw i32 under the same flag-only rule as FieldPoint.
          op.WriteI32(GroupId);
          op.WriteFieldEnd();
        }
        if (PondFishingContest != null && __isset.PondFishingContest)
        {
          field.Name = "PondFishingContest";
          field.Type = TType.Struct;
          field.ID = 37;
          op.WriteFieldBegin(field);
          PondFishingContest.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.TownCreatedAt)
        {
          field.Name = "TownCreatedAt";
          field.Type = TType.I64;
          field.ID = 38;
          op.WriteFieldBegin(field);
          // Only the Ticks count is written, so the DateTime's Kind is lost; Read rebuilds the
          // value from that count alone.
          op.WriteI64(TownCreatedAt.Ticks);
          op.WriteFieldEnd();
        }
        // Strings follow the reference-field rule, so a name that is null or never assigned is
        // left out.
        if (TownName != null && __isset.TownName)
        {
          field.Name = "TownName";
          field.Type = TType.String;
          field.ID = 39;
          op.WriteFieldBegin(field);
          op.WriteString(TownName);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct; Read's loop relies on it to stop, so it has to come
        // after the last field.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter whether or not a nested Write threw.
        op.DecrementRecursionDepth();
      }
    }
  }
}
