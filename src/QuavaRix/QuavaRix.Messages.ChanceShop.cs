/*
 * Thrift-serializable message structs: a buy request carrying one integer reference, and a buy
 * acknowledgement carrying a result code and up to nine lists of change records. It also holds the
 * three change-record shapes (add, collect, remove) that ChanceShopChangeBase wraps. Every class
 * follows one pattern: property setters mark a private Isset flag, Read walks field headers until
 * Stop and fills properties through those setters, and Write emits only flagged fields and ends
 * with a Stop marker. Nested structs and list elements are handled by calling their own Read and
 * Write on the same protocol, and each level bumps the protocol's recursion depth inside
 * try/finally. Unknown field IDs, and fields whose wire type does not match, are skipped rather
 * than rejected.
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
  /// Acknowledgement struct: field 1 is a result code and fields 2 to 10 are lists of change
  /// records, each with its own element type. A field counts as present only once its setter has
  /// run. Read goes through the setters, so exactly the fields found on the wire (with the right
  /// type) end up flagged on a fresh instance.
  /// </summary>
  public class ChanceShopBuyAck : AckBase, TBase
  {
    private ChanceShopResult _Result;
    /// <summary>
    /// Each list stays null until assigned or read. When Read meets the field, it replaces the list
    /// wholesale and does not append to it.
    /// </summary>
    private List<ChanceShopChangeBase> _ChanceShopChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;
    private List<ArtifactChangeBase> _ArtifactChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<MailChangeBase> _MailChangeList;
    /// <summary>
    /// Presence flags, all false on a new instance. Only the setters touch them, and only ever to
    /// set true, so a field stays marked after being set to null. Write then drops a null list
    /// through its own null check.
    /// </summary>
    private Isset __isset;

    public ChanceShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Write checks only this flag, never the value, so a Result assigned its default is still
        // sent as field 1. Without the flag, a never-assigned Result would be indistinguishable
        // from a deliberate default.
        __isset.Result = true;
        this._Result = value;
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

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }


    /// <summary>
    /// Fills this instance from ip by looping over field headers until the Stop marker. Fields with
    /// a known ID and the expected wire type go through the property setters. Anything else,
    /// including a known ID carrying the wrong type, is handed to TProtocolUtil.Skip so the stream
    /// stays aligned for the next header. Fields absent from the stream keep their current values
    /// and flags, so reading into a reused instance can leave older data in place.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Paired with DecrementRecursionDepth in the finally block, so the depth counter is restored
      // even if reading throws part way. Every nested element Read increments it again one level
      // deeper.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // If the same ID arrives twice, the later occurrence wins. Each list case builds a new
          // List and discards whatever the earlier occurrence produced.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // The raw 32-bit value is cast straight to ChanceShopResult, with no check here
                // against a set of expected values.
                Result = (ChanceShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any existing one before elements are added. For a wire
                  // count of 0 this leaves an empty, non-null list that is flagged as set.
                  ChanceShopChangeList = new List<ChanceShopChangeBase>();
                  TList _list61 = ip.ReadListBegin();
                  // The count comes from the list header, and each iteration consumes exactly one
                  // struct from the stream through the element's own Read. For example, a count of
                  // 3 means three nested Read calls before ReadListEnd; reading fewer or more
                  // would misalign every later field.
                  for( int _i62 = 0; _i62 < _list61.Count; ++_i62)
                  {
                    ChanceShopChangeBase _elem63 = new ChanceShopChangeBase();
                    _elem63 = new ChanceShopChangeBase();
                    _elem63.Read(ip);
                    ChanceShopChangeList.Add(_elem63);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // Same pattern as field 2: new list, one element Read per header count, then
                  // ReadListEnd. This holds for every list field through ID 10.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list64 = ip.ReadListBegin();
                  for( int _i65 = 0; _i65 < _list64.Count; ++_i65)
                  {
                    AvatarMoneyChangeBase _elem66 = new AvatarMoneyChangeBase();
                    _elem66 = new AvatarMoneyChangeBase();
                    _elem66.Read(ip);
                    MoneyChangeList.Add(_elem66);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list67 = ip.ReadListBegin();
                  for( int _i68 = 0; _i68 < _list67.Count; ++_i68)
                  {
                    BarnChangeBase _elem69 = new BarnChangeBase();
                    _elem69 = new BarnChangeBase();
                    _elem69.Read(ip);
                    BarnChangeList.Add(_elem69);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List) {
                {
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list70 = ip.ReadListBegin();
                  for( int _i71 = 0; _i71 < _list70.Count; ++_i71)
                  {
                    SiloChangeBase _elem72 = new SiloChangeBase();
                    _elem72 = new SiloChangeBase();
                    _elem72.Read(ip);
                    SiloChangeList.Add(_elem72);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List) {
                {
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list73 = ip.ReadListBegin();
                  for( int _i74 = 0; _i74 < _list73.Count; ++_i74)
                  {
                    FurnitureChangeBase _elem75 = new FurnitureChangeBase();
                    _elem75 = new FurnitureChangeBase();
                    _elem75.Read(ip);
                    FurnitureChangeList.Add(_elem75);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List) {
                {
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list76 = ip.ReadListBegin();
                  for( int _i77 = 0; _i77 < _list76.Count; ++_i77)
                  {
                    ArtifactChangeBase _elem78 = new ArtifactChangeBase();
                    _elem78 = new ArtifactChangeBase();
                    _elem78.Read(ip);
                    ArtifactChangeList.Add(_elem78);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List) {
                {
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list79 = ip.ReadListBegin();
                  for( int _i80 = 0; _i80 < _list79.Count; ++_i80)
                  {
                    TicketChangeBase _elem81 = new TicketChangeBase();
                    _elem81 = new TicketChangeBase();
                    _elem81.Read(ip);
                    TicketChangeList.Add(_elem81);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List) {
                {
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  TList _list82 = ip.ReadListBegin();
                  for( int _i83 = 0; _i83 < _list82.Count; ++_i83)
                  {
                    ClothBagChangeBase _elem84 = new ClothBagChangeBase();
                    _elem84 = new ClothBagChangeBase();
                    _elem84.Read(ip);
                    ClothBagChangeList.Add(_elem84);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List) {
                {
                  MailChangeList = new List<MailChangeBase>();
                  TList _list85 = ip.ReadListBegin();
                  for( int _i86 = 0; _i86 < _list85.Count; ++_i86)
                  {
                    MailChangeBase _elem87 = new MailChangeBase();
                    _elem87 = new MailChangeBase();
                    _elem87.Read(ip);
                    MailChangeList.Add(_elem87);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field IDs outside 1 to 10 are skipped whole, including nested structs or lists, so a
            // sender with extra fields can still be read.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Runs after every field, including skipped ones, which keeps the protocol's begin/end
          // framing balanced.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits only flagged fields, in ID order 1 to 10, reusing one TField whose Name, Type and ID
    /// are overwritten before each WriteFieldBegin. Result needs only its flag. Each list must also
    /// be non-null and non-empty to be written.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopBuyAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // No value check: a flagged Result is always written, even when its underlying value is 0.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Both conditions are needed because the setter accepts null, leaving the flag true with
        // no list. Reading Count on that null list would throw.
        if (ChanceShopChangeList != null && __isset.ChanceShopChangeList) {
          // An empty list is dropped entirely rather than written with count 0, so the reader sees
          // the field as absent. After a round trip into a fresh instance, an empty
          // ChanceShopChangeList comes back null and unflagged.
          if (ChanceShopChangeList.Count > 0) {
            field.Name = "ChanceShopChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              // The header declares element type Struct and the current count. The foreach below
              // must then write exactly that many elements, so the list must not change while
              // Write runs.
              op.WriteListBegin(new TList(TType.Struct, ChanceShopChangeList.Count));
              foreach (ChanceShopChangeBase _iter88 in ChanceShopChangeList)
              {
                _iter88.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // The same null, flag and non-empty rules as field 2 apply to this and every later list
        // field. An empty list vanishes on the wire in each case.
        if (MoneyChangeList != null && __isset.MoneyChangeList) {
          if (MoneyChangeList.Count > 0) {
            field.Name = "MoneyChangeList";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
              foreach (AvatarMoneyChangeBase _iter89 in MoneyChangeList)
              {
                _iter89.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (BarnChangeList != null && __isset.BarnChangeList) {
          if (BarnChangeList.Count > 0) {
            field.Name = "BarnChangeList";
            field.Type = TType.List;
            field.ID = 4;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
              foreach (BarnChangeBase _iter90 in BarnChangeList)
              {
                _iter90.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (SiloChangeList != null && __isset.SiloChangeList) {
          if (SiloChangeList.Count > 0) {
            field.Name = "SiloChangeList";
            field.Type = TType.List;
            field.ID = 5;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
              foreach (SiloChangeBase _iter91 in SiloChangeList)
              {
                _iter91.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList) {
          if (FurnitureChangeList.Count > 0) {
            field.Name = "FurnitureChangeList";
            field.Type = TType.List;
            field.ID = 6;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
              foreach (FurnitureChangeBase _iter92 in FurnitureChangeList)
              {
                _iter92.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList) {
          if (ArtifactChangeList.Count > 0) {
            field.Name = "ArtifactChangeList";
            field.Type = TType.List;
            field.ID = 7;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
              foreach (ArtifactChangeBase _iter93 in ArtifactChangeList)
              {
                _iter93.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (TicketChangeList != null && __isset.TicketChangeList) {
          if (TicketChangeList.Count > 0) {
            field.Name = "TicketChangeList";
            field.Type = TType.List;
            field.ID = 8;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
              foreach (TicketChangeBase _iter94 in TicketChangeList)
              {
                _iter94.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList) {
          if (ClothBagChangeList.Count > 0) {
            field.Name = "ClothBagChangeList";
            field.Type = TType.List;
            field.ID = 9;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
              foreach (ClothBagChangeBase _iter95 in ClothBagChangeList)
              {
                _iter95.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (MailChangeList != null && __isset.MailChangeList) {
          if (MailChangeList.Count > 0) {
            field.Name = "MailChangeList";
            field.Type = TType.List;
            field.ID = 10;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
              foreach (MailChangeBase _iter96 in MailChangeList)
              {
                _iter96.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // The Stop marker ends the field loop in Read. Without it, a reader would keep consuming
        // the following bytes as field headers.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter even when an element's Write throws, so a failed write does
        // not leave the protocol one level deeper.
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Value-type flag set embedded in each instance, with every flag false by default. A freshly
    /// constructed ChanceShopBuyAck therefore writes nothing but the Stop marker.
    /// </summary>
    private struct Isset {
      public bool Result;
      public bool ChanceShopChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool TicketChangeList;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }
  }

  /// <summary>
  /// Request struct with a single integer field. Because SaleItemRef is an int, an unread value
  /// reads as 0, and only the Isset flag tells an explicit 0 from an absent field.
  /// </summary>
  public class ChanceShopBuyReq : ReqBase, TBase
  {
    private int _SaleItemRef;
    private Isset __isset;

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }


    /// <summary>
    /// Same loop as the acknowledgement's Read. Field 1 as I32 goes through the setter and sets the
    /// flag; everything else is skipped until Stop.
    /// </summary>
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes at most one field plus the Stop marker, with the same recursion-depth bracketing as
    /// the other Write methods.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Written whenever the setter has run. An explicit 0 is sent, while a never-assigned value
        // is omitted.
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SaleItemRef;
    }
  }

  /// <summary>
  /// Change record holding an integer reference and a DateTime, which travels on the wire as its
  /// Ticks count in an I64 at ID 2.
  /// </summary>
  public class ChanceShopChangeAdd : TBase
  {
    private int _SaleItemRef;
    private DateTime _ExpireAt;
    private Isset __isset;

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }


    /// <summary>
    /// Reads field 1 as I32 and field 2 as I64 ticks through the setters. Mismatched types and
    /// other IDs are skipped.
    /// </summary>
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // new DateTime(long) treats the value as ticks (100-nanosecond units since
                // 0001-01-01) and gives Kind Unspecified, so a Utc or Local Kind set before Write
                // is not restored. A tick value below 0 or above DateTime.MaxValue.Ticks makes the
                // constructor throw ArgumentOutOfRangeException. That exception leaves Read after
                // the finally block restores recursion depth.
                ExpireAt = (new DateTime(ip.ReadI64()));
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Same flag-driven pattern: each of the two fields is written only if its setter has run, then
    /// Stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks goes on the wire, not Kind. A Utc value and a Local value with equal Ticks
          // are therefore indistinguishable once written.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SaleItemRef;
      public bool ExpireAt;
    }
  }

  /// <summary>
  /// Wrapper holding up to three optional nested change records, one per field ID (add, collect,
  /// remove). Nothing in this class limits it to one: any combination of flagged, non-null records
  /// is written and read back.
  /// </summary>
  public class ChanceShopChangeBase : TBase
  {
    private ChanceShopChangeAdd _ChanceShopChangeAdd;
    private ChanceShopChangeCollect _ChanceShopChangeCollect;
    private ChanceShopChangeRemove _ChanceShopChangeRemove;
    private Isset __isset;

    public ChanceShopChangeAdd ChanceShopChangeAdd
    {
      get
      {
        return _ChanceShopChangeAdd;
      }
      set
      {
        __isset.ChanceShopChangeAdd = true;
        this._ChanceShopChangeAdd = value;
      }
    }

    public ChanceShopChangeCollect ChanceShopChangeCollect
    {
      get
      {
        return _ChanceShopChangeCollect;
      }
      set
      {
        __isset.ChanceShopChangeCollect = true;
        this._ChanceShopChangeCollect = value;
      }
    }

    public ChanceShopChangeRemove ChanceShopChangeRemove
    {
      get
      {
        return _ChanceShopChangeRemove;
      }
      set
      {
        __isset.ChanceShopChangeRemove = true;
        this._ChanceShopChangeRemove = value;
      }
    }


    /// <summary>
    /// Each struct-typed field builds a new nested record and lets that record's Read consume its
    /// bytes. Mismatched types and unknown IDs are skipped.
    /// </summary>
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                // The nested record is created and flagged before its Read runs. If that Read
                // throws, the property is left holding a partially filled object.
                ChanceShopChangeAdd = new ChanceShopChangeAdd();
                ChanceShopChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                ChanceShopChangeCollect = new ChanceShopChangeCollect();
                ChanceShopChangeCollect.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                ChanceShopChangeRemove = new ChanceShopChangeRemove();
                ChanceShopChangeRemove.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes each nested record as a Struct field by delegating to its own Write, in ID order,
    /// then Stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The setter accepts null, so the null check is needed alongside the flag. Calling Write
        // on a null record would throw.
        if (ChanceShopChangeAdd != null && __isset.ChanceShopChangeAdd) {
          field.Name = "ChanceShopChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          ChanceShopChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (ChanceShopChangeCollect != null && __isset.ChanceShopChangeCollect) {
          field.Name = "ChanceShopChangeCollect";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          ChanceShopChangeCollect.Write(op);
          op.WriteFieldEnd();
        }
        if (ChanceShopChangeRemove != null && __isset.ChanceShopChangeRemove) {
          field.Name = "ChanceShopChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          ChanceShopChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ChanceShopChangeAdd;
      public bool ChanceShopChangeCollect;
      public bool ChanceShopChangeRemove;
    }
  }

  /// <summary>
  /// Same two fields and wire layout as ChanceShopChangeAdd (I32 at ID 1, ticks as I64 at ID 2)
  /// under a different struct name. The two types differ on the wire only by which
  /// ChanceShopChangeBase field holds them.
  /// </summary>
  public class ChanceShopChangeCollect : TBase
  {
    private int _SaleItemRef;
    private DateTime _ExpireAt;
    private Isset __isset;

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // Same tick conversion rules as in ChanceShopChangeAdd.Read: Kind comes back
                // Unspecified, and out-of-range ticks throw.
                ExpireAt = (new DateTime(ip.ReadI64()));
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopChangeCollect");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is written here as well, so any DateTimeKind on ExpireAt is lost.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SaleItemRef;
      public bool ExpireAt;
    }
  }

  /// <summary>
  /// Change record holding only the integer reference at field ID 1, with no timestamp.
  /// </summary>
  public class ChanceShopChangeRemove : TBase
  {
    private int _SaleItemRef;
    private Isset __isset;

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }


    /// <summary>
    /// Reads field 1 as I32 through the setter and skips everything else until Stop.
    /// </summary>
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // As with the other SaleItemRef fields, this is written only once the setter has run, and
        // that includes a value of 0.
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SaleItemRef;
    }
  }

}
