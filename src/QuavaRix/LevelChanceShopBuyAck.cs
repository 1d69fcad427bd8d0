/*
 * Bundles a purchase result code with nine lists of state changes of different kinds, and converts
 * the whole set to and from a Thrift protocol. Each setter flags its field. Write goes through
 * field IDs 1 to 10 in order: it emits the result when flagged, and each list only when it is
 * flagged, non-null and non-empty, handing every element to that element's own Write. Read loops
 * until the stop marker and dispatches on field ID. It builds a fresh list for each list field and
 * hands every element to its Read. Unknown IDs and type mismatches are consumed and dropped, so
 * fields may arrive in any order or be missing.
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
  /// 机会商店购买
  /// </summary>
  public class LevelChanceShopBuyAck : AckBase, TBase
  {
    private LevelChanceShopResult _Result;
    public LevelChanceShopResult Result
    {
      get {
        return _Result;
      }
      set {
        // Any assignment, including the enum's zero value, marks Result as present.
        __isset.Result = true;
        this._Result = value;
      }
    }

    private List<LevelChanceShopChangeBase> _LevelChanceShopChangeList;
    /// <summary>
    /// 机会商店变更列表
    /// </summary>
    public List<LevelChanceShopChangeBase> LevelChanceShopChangeList
    {
      get {
        return _LevelChanceShopChangeList;
      }
      set {
        // Assigning null still sets the flag. Write also tests for null, so the flag alone does
        // not make a list appear on the wire; the same holds for every list property below.
        __isset.LevelChanceShopChangeList = true;
        this._LevelChanceShopChangeList = value;
      }
    }

    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// 角色钻石变更列表
    /// </summary>
    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get {
        return _MoneyChangeList;
      }
      set {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    private List<BarnChangeBase> _BarnChangeList;
    /// <summary>
    /// 谷仓变更列表
    /// </summary>
    public List<BarnChangeBase> BarnChangeList
    {
      get {
        return _BarnChangeList;
      }
      set {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    private List<SiloChangeBase> _SiloChangeList;
    /// <summary>
    /// 料仓变更列表
    /// </summary>
    public List<SiloChangeBase> SiloChangeList
    {
      get {
        return _SiloChangeList;
      }
      set {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    private List<FurnitureChangeBase> _FurnitureChangeList;
    /// <summary>
    /// 家具变更列表
    /// </summary>
    public List<FurnitureChangeBase> FurnitureChangeList
    {
      get {
        return _FurnitureChangeList;
      }
      set {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    private List<ArtifactChangeBase> _ArtifactChangeList;
    /// <summary>
    /// 神器变更列表
    /// </summary>
    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get {
        return _ArtifactChangeList;
      }
      set {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    private List<TicketChangeBase> _TicketChangeList;
    /// <summary>
    /// 代金劵变更列表
    /// </summary>
    public List<TicketChangeBase> TicketChangeList
    {
      get {
        return _TicketChangeList;
      }
      set {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    private List<ClothBagChangeBase> _ClothBagChangeList;
    /// <summary>
    /// 服饰包变更列表
    /// </summary>
    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get {
        return _ClothBagChangeList;
      }
      set {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    private List<MailChangeBase> _MailChangeList;
    /// <summary>
    /// 信件变更列表
    /// </summary>
    public List<MailChangeBase> MailChangeList
    {
      get {
        return _MailChangeList;
      }
      set {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }


    /// <summary>
    /// One flag per field, all false on construction. Nothing here clears them, so a field once
    /// assigned stays flagged even if it is later set to null.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool LevelChanceShopChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool TicketChangeList;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }

    public void Read (TProtocol ip)
    {
      // Each nested element's Read increments the depth again, so the count rises by one per level
      // of nesting. The finally block undoes this level's increment.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // The loop has no field count and ends only at the stop marker that Write emits last.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // Casting does not validate, so a result code the enum does not define is kept as
                // the raw number.
                Result = (LevelChanceShopResult)ip.ReadI32();
              } else { 
                // A field 1 of any other type is consumed and dropped, which leaves Result unset
                // and its flag false.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // If field 2 appears twice, the second list replaces the first instead of being
                  // appended to it.
                  LevelChanceShopChangeList = new List<LevelChanceShopChangeBase>();
                  // The header gives the element count. For example, a count of 3 runs the loop
                  // three times, and each pass reads one complete nested struct.
                  TList _list738 = ip.ReadListBegin();
                  for( int _i739 = 0; _i739 < _list738.Count; ++_i739)
                  {
                    LevelChanceShopChangeBase _elem740;
                    _elem740 = new LevelChanceShopChangeBase();
                    // The element consumes its own fields up to its own stop marker before the
                    // outer loop continues.
                    _elem740.Read(ip);
                    LevelChanceShopChangeList.Add(_elem740);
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
                  // The flag is set by this assignment even when the count turns out to be 0, so a
                  // received empty list is present but empty.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list741 = ip.ReadListBegin();
                  for( int _i742 = 0; _i742 < _list741.Count; ++_i742)
                  {
                    AvatarMoneyChangeBase _elem743;
                    _elem743 = new AvatarMoneyChangeBase();
                    _elem743.Read(ip);
                    MoneyChangeList.Add(_elem743);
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
                  // The ID checked here must match the one Write uses, 4. If only one side
                  // changes, the peer skips the field as unknown.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list744 = ip.ReadListBegin();
                  for( int _i745 = 0; _i745 < _list744.Count; ++_i745)
                  {
                    BarnChangeBase _elem746;
                    _elem746 = new BarnChangeBase();
                    _elem746.Read(ip);
                    BarnChangeList.Add(_elem746);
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
                  // A field 5 sent with a type other than List is skipped as a whole, including
                  // any nested structs inside it, and SiloChangeList stays as it was.
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list747 = ip.ReadListBegin();
                  for( int _i748 = 0; _i748 < _list747.Count; ++_i748)
                  {
                    SiloChangeBase _elem749;
                    _elem749 = new SiloChangeBase();
                    _elem749.Read(ip);
                    SiloChangeList.Add(_elem749);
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
                  TList _list750 = ip.ReadListBegin();
                  for( int _i751 = 0; _i751 < _list750.Count; ++_i751)
                  {
                    FurnitureChangeBase _elem752;
                    _elem752 = new FurnitureChangeBase();
                    _elem752.Read(ip);
                    FurnitureChangeList.Add(_elem752);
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
                  // Elements are read in wire order, so ArtifactChangeList keeps the order the
                  // sender wrote them in.
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list753 = ip.ReadListBegin();
                  for( int _i754 = 0; _i754 < _list753.Count; ++_i754)
                  {
                    ArtifactChangeBase _elem755;
                    _elem755 = new ArtifactChangeBase();
                    _elem755.Read(ip);
                    ArtifactChangeList.Add(_elem755);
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
                  TList _list756 = ip.ReadListBegin();
                  for( int _i757 = 0; _i757 < _list756.Count; ++_i757)
                  {
                    TicketChangeBase _elem758;
                    _elem758 = new TicketChangeBase();
                    _elem758.Read(ip);
                    TicketChangeList.Add(_elem758);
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
                  TList _list759 = ip.ReadListBegin();
                  for( int _i760 = 0; _i760 < _list759.Count; ++_i760)
                  {
                    ClothBagChangeBase _elem761;
                    _elem761 = new ClothBagChangeBase();
                    _elem761.Read(ip);
                    ClothBagChangeList.Add(_elem761);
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
                  // Field 10 is the highest ID handled; it is read the same way as the other list
                  // fields.
                  MailChangeList = new List<MailChangeBase>();
                  TList _list762 = ip.ReadListBegin();
                  for( int _i763 = 0; _i763 < _list762.Count; ++_i763)
                  {
                    MailChangeBase _elem764;
                    _elem764 = new MailChangeBase();
                    _elem764.Read(ip);
                    MailChangeList.Add(_elem764);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs, such as 11, are skipped whole, so the rest of the message still
            // decodes.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // This is called after every field, whether it was read or skipped, which keeps the
          // protocol's field framing in step.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even when a read throws, so the depth count stays balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LevelChanceShopBuyAck");
        op.WriteStructBegin(struc);
        // One TField is reused. Each block below overwrites its Name, Type and ID before writing
        // the header.
        TField field = new TField();
        // Written whenever it was assigned, even as the enum's zero value. An unassigned Result is
        // left out, and the reader keeps the default.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The checks run left to right with the null test first, so Count is never read on a null
        // list. A flagged but empty list writes nothing, and the reader then leaves the property
        // null rather than empty.
        if (LevelChanceShopChangeList != null && __isset.LevelChanceShopChangeList && LevelChanceShopChangeList.Count != 0) {
          field.Name = "LevelChanceShopChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records element type Struct and the current count. The count matches the
            // number of elements written only if the list is not changed during the loop; changing
            // a List during foreach throws InvalidOperationException.
            op.WriteListBegin(new TList(TType.Struct, LevelChanceShopChangeList.Count));
            foreach (LevelChanceShopChangeBase _iter765 in LevelChanceShopChangeList)
            {
              // Each element must be non-null, because its Write is called directly.
              _iter765.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        // For example, a money change list with 2 entries produces a list header with count 2,
        // followed by two nested structs.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter766 in MoneyChangeList)
            {
              _iter766.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        // The blocks are independent, so any subset of the lists may be written. Whatever is
        // written appears on the wire in ascending field ID.
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter767 in BarnChangeList)
            {
              _iter767.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter768 in SiloChangeList)
            {
              _iter768.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        // Field 6 follows the same three-part test. A list that holds items is still left out if
        // it was never assigned through the setter.
        if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter769 in FurnitureChangeList)
            {
              _iter769.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter770 in ArtifactChangeList)
            {
              _iter770.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        // Field 8 is written with the same element type, Struct, as every other list here. The
        // reader therefore checks only that the field is a List.
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter771 in TicketChangeList)
            {
              _iter771.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter772 in ClothBagChangeList)
            {
              _iter772.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        // This is the last optional field. After it, the stop marker closes the struct even if
        // nothing above was written.
        if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter773 in MailChangeList)
            {
              _iter773.Write(op);
            }
            op.WriteListEnd();

          }
          op.WriteFieldEnd();
        }
        // Read needs this marker, because its loop ends only when it sees Stop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // This restores the depth even if an element's Write throws partway through a list.
        op.DecrementRecursionDepth();
      }
    }

  }

}
