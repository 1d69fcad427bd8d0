/*
 * Carries the reply to a sale-item payment collect. It holds a SaleItemPaymentResult code under
 * Thrift field 1 and fourteen change lists under IDs 2 to 15. Each setter stores its value and
 * raises a flag in the private Isset struct. Write emits only flagged fields, and lists only when
 * they are also non-null, always in ascending ID order and closed by a stop marker. Read loops
 * over field headers until the stop marker, chooses a case by ID, checks the wire type and assigns
 * through the setters, so afterwards the flags show exactly which fields arrived.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Each property pairs with a fixed ID in both Read and Write: Result is 1, MailChangeList is 2,
  /// and so on up to TicketChangeList at 15. Barn and silo lists use IDs 5 and 13 here, not the 4
  /// and 3 of the road-shop replies, so an ID only has meaning within one struct.
  /// </summary>
  public class SaleItemPaymentCollectAck : AckBase, TBase
  {
    /// <summary>
    /// Held as the enum type but carried on the wire as a 32-bit integer.
    /// </summary>
    private SaleItemPaymentResult _Result;
    private List<MailChangeBase> _MailChangeList;
    private List<PaymentFirstEventChangeBase> _PaymentFirstEventChangeList;
    private List<ArtifactChangeBase> _ArtifactChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<ChanceShopChangeBase> _ChanceShopChangeList;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;
    private List<GoalItemEventChangeBase> _GoalItemEventChangeList;
    private List<LevelChanceShopChangeBase> _LevelChanceShopChangeList;
    private List<MoneyAccumulationEventChangeBase> _MoneyAccumulationEventChangeList;
    /// <summary>
    /// The property is named MoneyChangeList, but its elements are AvatarMoneyChangeBase, and that
    /// is the type Read constructs for field 12.
    /// </summary>
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<SpecialItemEventChangeBase> _SpecialItemEventChangeList;
    private List<TicketChangeBase> _TicketChangeList;

    public SaleItemPaymentResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag is raised on every assignment, so setting Result, even to its default member,
        // makes Write include field 1.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        // The flag goes up for null too. Write's null test is what keeps a null list from being
        // sent.
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }

    public List<PaymentFirstEventChangeBase> PaymentFirstEventChangeList
    {
      get
      {
        return _PaymentFirstEventChangeList;
      }
      set
      {
        __isset.PaymentFirstEventChangeList = true;
        this._PaymentFirstEventChangeList = value;
      }
    }

    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    public List<ChanceShopChangeBase> ChanceShopChangeList
    {
      get
      {
        return _ChanceShopChangeList;
      }
      set
      {
        __isset.ChanceShopChangeList = true;
        this._ChanceShopChangeList = value;
      }
    }

    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    public List<FurnitureChangeBase> FurnitureChangeList
    {
      get
      {
        return _FurnitureChangeList;
      }
      set
      {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    public List<GoalItemEventChangeBase> GoalItemEventChangeList
    {
      get
      {
        return _GoalItemEventChangeList;
      }
      set
      {
        __isset.GoalItemEventChangeList = true;
        this._GoalItemEventChangeList = value;
      }
    }

    public List<LevelChanceShopChangeBase> LevelChanceShopChangeList
    {
      get
      {
        return _LevelChanceShopChangeList;
      }
      set
      {
        __isset.LevelChanceShopChangeList = true;
        this._LevelChanceShopChangeList = value;
      }
    }

    public List<MoneyAccumulationEventChangeBase> MoneyAccumulationEventChangeList
    {
      get
      {
        return _MoneyAccumulationEventChangeList;
      }
      set
      {
        __isset.MoneyAccumulationEventChangeList = true;
        this._MoneyAccumulationEventChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return _SiloChangeList;
      }
      set
      {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public List<SpecialItemEventChangeBase> SpecialItemEventChangeList
    {
      get
      {
        return _SpecialItemEventChangeList;
      }
      set
      {
        __isset.SpecialItemEventChangeList = true;
        this._SpecialItemEventChangeList = value;
      }
    }

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    /// <summary>
    /// All fifteen flags start false, so a new instance written unchanged produces only the stop
    /// marker.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// There is one flag per property. Adding a field needs a flag, a flagging setter, a Read case
    /// and a Write block with the same ID and type; if one is missing, the field is silently
    /// dropped on one side.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool MailChangeList;
      public bool PaymentFirstEventChangeList;
      public bool ArtifactChangeList;
      public bool BarnChangeList;
      public bool ChanceShopChangeList;
      public bool ClothBagChangeList;
      public bool FurnitureChangeList;
      public bool GoalItemEventChangeList;
      public bool LevelChanceShopChangeList;
      public bool MoneyAccumulationEventChangeList;
      public bool MoneyChangeList;
      public bool SiloChangeList;
      public bool SpecialItemEventChangeList;
      public bool TicketChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's nesting count is restored even if
      // an element read throws midway.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        // Read does not clear properties first, so reading into an instance that already has
        // values merges the two. Fields absent from the input keep their earlier values and flags.
        ip.ReadStructBegin();
        while (true)
        {
          // Each header carries an ID and a wire type, and the value after it has not been read
          // yet. This is what lets Skip consume the value whole when it is not wanted.
          field = ip.ReadFieldBegin();
          // The stop marker ends the struct, and ReadFieldEnd is not called for it.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field 1 with a non-I32 type is skipped, and Result and its flag stay as they
              // were. The integer is cast to SaleItemPaymentResult unchecked, so an undefined
              // value is kept as is.
              if (field.Type == TType.I32)
              {
                Result = (SaleItemPaymentResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // The list is assigned before its elements are read, so the flag is already set.
                  // If an element read throws, the property keeps the partly filled list.
                  MailChangeList = new List<MailChangeBase>();
                  // Example: a header of (Struct, 2) runs the loop for 0 and 1 and leaves two
                  // MailChangeBase entries. A count of 0 leaves an empty list that is still
                  // flagged.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each entry gets a new instance, which reads its own nested struct from the
                    // same protocol before the next entry begins.
                    MailChangeBase _elem1 = new MailChangeBase();
                    _elem1.Read(ip);
                    MailChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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
                  // If field 3 arrives more than once, each occurrence replaces the list, so only
                  // the entries from the last one survive.
                  PaymentFirstEventChangeList = new List<PaymentFirstEventChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    PaymentFirstEventChangeBase _elem2 = new PaymentFirstEventChangeBase();
                    _elem2.Read(ip);
                    PaymentFirstEventChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              // Every list case follows one pattern. It checks for TType.List, replaces the
              // property, reads the header, reads Count nested structs, then calls ReadListEnd. A
              // mismatched type at this ID goes to Skip instead.
              if (field.Type == TType.List)
              {
                {
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    ArtifactChangeBase _elem3 = new ArtifactChangeBase();
                    _elem3.Read(ip);
                    ArtifactChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List)
              {
                {
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    BarnChangeBase _elem4 = new BarnChangeBase();
                    _elem4.Read(ip);
                    BarnChangeList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // Skip consumes a whole value of the announced wire type, including nested lists
                // or structs, so a mistyped field does not misalign the fields after it.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  ChanceShopChangeList = new List<ChanceShopChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    // Elements are appended in the order received, so the list keeps the sender's
                    // order, and Write later sends them in that same order.
                    ChanceShopChangeBase _elem5 = new ChanceShopChangeBase();
                    _elem5.Read(ip);
                    ChanceShopChangeList.Add(_elem5);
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
              if (field.Type == TType.List)
              {
                {
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    ClothBagChangeBase _elem6 = new ClothBagChangeBase();
                    _elem6.Read(ip);
                    ClothBagChangeList.Add(_elem6);
                  }
                  ip.ReadListEnd();
                }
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
                  // A new list is created even when the property already held one, so a reference
                  // that a caller took earlier is not changed by this read.
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    FurnitureChangeBase _elem7 = new FurnitureChangeBase();
                    _elem7.Read(ip);
                    FurnitureChangeList.Add(_elem7);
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
                  // If this ID arrives with, for instance, a map or set type, the whole value is
                  // skipped and GoalItemEventChangeList stays as it was, possibly null.
                  GoalItemEventChangeList = new List<GoalItemEventChangeBase>();
                  TList _list8 = ip.ReadListBegin();
                  for (int _i8 = 0; _i8 < _list8.Count; ++_i8)
                  {
                    GoalItemEventChangeBase _elem8 = new GoalItemEventChangeBase();
                    _elem8.Read(ip);
                    GoalItemEventChangeList.Add(_elem8);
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
                  // Example: ID 10 with wire type List and a list header of (Struct, 0) leaves
                  // LevelChanceShopChangeList empty and flagged. Writing the object again then
                  // sends field 10 with a zero-count header.
                  LevelChanceShopChangeList = new List<LevelChanceShopChangeBase>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i9 = 0; _i9 < _list9.Count; ++_i9)
                  {
                    LevelChanceShopChangeBase _elem9 = new LevelChanceShopChangeBase();
                    _elem9.Read(ip);
                    LevelChanceShopChangeList.Add(_elem9);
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
                  MoneyAccumulationEventChangeList = new List<MoneyAccumulationEventChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for (int _i10 = 0; _i10 < _list10.Count; ++_i10)
                  {
                    MoneyAccumulationEventChangeBase _elem10 = new MoneyAccumulationEventChangeBase();
                    _elem10.Read(ip);
                    MoneyAccumulationEventChangeList.Add(_elem10);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field 12 builds AvatarMoneyChangeBase elements, so the property's name and its
            // element type differ.
            case 12:
              if (field.Type == TType.List)
              {
                {
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list11 = ip.ReadListBegin();
                  for (int _i11 = 0; _i11 < _list11.Count; ++_i11)
                  {
                    AvatarMoneyChangeBase _elem11 = new AvatarMoneyChangeBase();
                    _elem11.Read(ip);
                    MoneyChangeList.Add(_elem11);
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
                  // Silo changes are at ID 13 here. The number, not the property name, decides
                  // which case a received field reaches.
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list12 = ip.ReadListBegin();
                  for (int _i12 = 0; _i12 < _list12.Count; ++_i12)
                  {
                    SiloChangeBase _elem12 = new SiloChangeBase();
                    _elem12.Read(ip);
                    SiloChangeList.Add(_elem12);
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
                  SpecialItemEventChangeList = new List<SpecialItemEventChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for (int _i13 = 0; _i13 < _list13.Count; ++_i13)
                  {
                    SpecialItemEventChangeBase _elem13 = new SpecialItemEventChangeBase();
                    _elem13.Read(ip);
                    SpecialItemEventChangeList.Add(_elem13);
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
                  // Field 15 is the highest known ID; any higher ID falls to the default case.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list14 = ip.ReadListBegin();
                  for (int _i14 = 0; _i14 < _list14.Count; ++_i14)
                  {
                    TicketChangeBase _elem14 = new TicketChangeBase();
                    _elem14.Read(ip);
                    TicketChangeList.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed with Skip, so the read stays aligned and continues with the
            // next field.
            default:
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // This runs after every non-stop field, whether handled or skipped, which keeps
          // ReadFieldBegin and ReadFieldEnd paired.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Restores the nesting count whether the loop ended at the stop marker or because of an
        // exception.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      // The write side uses the same pairing, with the decrement in the finally block below.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("SaleItemPaymentCollectAck");
        op.WriteStructBegin(struc);
        // A single TField is reused. Every block sets Name, Type and ID before WriteFieldBegin, so
        // a new block must set all three.
        TField field = new TField();
        // Result is a value type, so only the flag is tested. An unset Result is simply absent
        // from the output.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The flag alone is not enough, because assigning null raises it. The null test keeps
        // Count from being read on a null list.
        if (MailChangeList != null && __isset.MailChangeList)
        {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header announces Count entries of type Struct before any entry is written, so
            // the list must not change during the foreach. A null entry fails at its Write call.
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter15 in MailChangeList)
            {
              _iter15.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // This list goes out as field 3, matching Read's case 3. Compact and binary Thrift
        // protocols carry only the ID, not the name, so the ID is what the reader matches on.
        if (PaymentFirstEventChangeList != null && __isset.PaymentFirstEventChangeList)
        {
          field.Name = "PaymentFirstEventChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PaymentFirstEventChangeList.Count));
            foreach (PaymentFirstEventChangeBase _iter16 in PaymentFirstEventChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList)
        {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter17 in ArtifactChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter18 in BarnChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ChanceShopChangeList != null && __isset.ChanceShopChangeList)
        {
          field.Name = "ChanceShopChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ChanceShopChangeList.Count));
            foreach (ChanceShopChangeBase _iter19 in ChanceShopChangeList)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList)
        {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter20 in ClothBagChangeList)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList)
        {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter21 in FurnitureChangeList)
            {
              _iter21.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (GoalItemEventChangeList != null && __isset.GoalItemEventChangeList)
        {
          field.Name = "GoalItemEventChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, GoalItemEventChangeList.Count));
            foreach (GoalItemEventChangeBase _iter22 in GoalItemEventChangeList)
            {
              _iter22.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChanceShopChangeList != null && __isset.LevelChanceShopChangeList)
        {
          field.Name = "LevelChanceShopChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChanceShopChangeList.Count));
            foreach (LevelChanceShopChangeBase _iter23 in LevelChanceShopChangeList)
            {
              _iter23.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyAccumulationEventChangeList != null && __isset.MoneyAccumulationEventChangeList)
        {
          field.Name = "MoneyAccumulationEventChangeList";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyAccumulationEventChangeList.Count));
            foreach (MoneyAccumulationEventChangeBase _iter24 in MoneyAccumulationEventChangeList)
            {
              _iter24.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Example: if only Result and a two-entry MoneyChangeList are set, the output is field 1
        // as I32, then field 12 with a (Struct, 2) header and two AvatarMoneyChangeBase structs,
        // then the stop marker.
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter25 in MoneyChangeList)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter26 in SiloChangeList)
            {
              _iter26.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SpecialItemEventChangeList != null && __isset.SpecialItemEventChangeList)
        {
          field.Name = "SpecialItemEventChangeList";
          field.Type = TType.List;
          field.ID = 14;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SpecialItemEventChangeList.Count));
            foreach (SpecialItemEventChangeBase _iter27 in SpecialItemEventChangeList)
            {
              _iter27.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The blocks run in ascending ID order, so the output order is fixed no matter in which
        // order the properties were set.
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 15;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter28 in TicketChangeList)
            {
              _iter28.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Read on the receiving side loops until it sees this stop marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
  }
}
