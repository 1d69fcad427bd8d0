/*
 * Decodes and encodes a Thrift reply for a ticket-shop purchase: a TicketShopItemResult code (id
 * 1) followed by eight lists of change entries for money, barn, silo, furniture, artifacts,
 * tickets, cloth bag and mail (ids 2 to 9). Every property setter raises its flag in __isset, and
 * Read assigns through the setters. Write emits the result when flagged and each list only when it
 * is flagged, non-null and non-empty. List elements decode and encode themselves on the same
 * protocol, nested inside this struct's recursion-depth bracket.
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
  /// 票据物品购买回应
  /// </summary>
  [Serializable]
  public class TicketShopItemBuyAck : AckBase, TBase
{
  /// <summary>
  /// Nine presence flags, one per field, all false until the matching setter runs. Nothing in this
  /// class clears them, so a flag stays raised even if the property is later set to null.
  /// </summary>
  private struct Isset {
    public bool Result;
    public bool MoneyChangeList;
    public bool BarnChangeList;
    public bool SiloChangeList;
    public bool FurnitureChangeList;
    public bool ArtifactChangeList;
    public bool TicketChangeList;
    public bool ClothBagChangeList;
    public bool MailChangeList;
  }
  /// <summary>
  /// The result uses TicketShopItemResult rather than the TicketResult used by the other ticket
  /// replies, so the two codes are separate enums.
  /// </summary>
  private TicketShopItemResult _Result;
  private List<AvatarMoneyChangeBase> _MoneyChangeList;
  private List<BarnChangeBase> _BarnChangeList;
  private List<SiloChangeBase> _SiloChangeList;
  private List<FurnitureChangeBase> _FurnitureChangeList;
  private List<ArtifactChangeBase> _ArtifactChangeList;
  private List<TicketChangeBase> _TicketChangeList;
  private List<ClothBagChangeBase> _ClothBagChangeList;
  private List<MailChangeBase> _MailChangeList;
  private Isset __isset;

  public TicketShopItemBuyAck() {
  }

  /// <summary>
  /// 服务器处理结果
  /// </summary>
  public TicketShopItemResult Result {
    get {
      return _Result;
    }
    set {
      __isset.Result = true;
      this._Result = value;
    }
  }

  /// <summary>
  /// 金钱发生变化的列表
  /// </summary>
  public List<AvatarMoneyChangeBase> MoneyChangeList {
    get {
      return _MoneyChangeList;
    }
    set {
      __isset.MoneyChangeList = true;
      this._MoneyChangeList = value;
    }
  }

  /// <summary>
  /// 仓库信息
  /// </summary>
  public List<BarnChangeBase> BarnChangeList {
    get {
      return _BarnChangeList;
    }
    set {
      __isset.BarnChangeList = true;
      this._BarnChangeList = value;
    }
  }

  /// <summary>
  /// 谷仓区改变的列表
  /// </summary>
  public List<SiloChangeBase> SiloChangeList {
    get {
      return _SiloChangeList;
    }
    set {
      __isset.SiloChangeList = true;
      this._SiloChangeList = value;
    }
  }

  /// <summary>
  /// 家具信息
  /// </summary>
  public List<FurnitureChangeBase> FurnitureChangeList {
    get {
      return _FurnitureChangeList;
    }
    set {
      __isset.FurnitureChangeList = true;
      this._FurnitureChangeList = value;
    }
  }

  /// <summary>
  /// 神器信息
  /// </summary>
  public List<ArtifactChangeBase> ArtifactChangeList {
    get {
      return _ArtifactChangeList;
    }
    set {
      __isset.ArtifactChangeList = true;
      this._ArtifactChangeList = value;
    }
  }

  /// <summary>
  /// 票据发生变化的列表
  /// </summary>
  public List<TicketChangeBase> TicketChangeList {
    get {
      return _TicketChangeList;
    }
    set {
      __isset.TicketChangeList = true;
      this._TicketChangeList = value;
    }
  }

  /// <summary>
  /// 服装背包信息
  /// </summary>
  public List<ClothBagChangeBase> ClothBagChangeList {
    get {
      return _ClothBagChangeList;
    }
    set {
      __isset.ClothBagChangeList = true;
      this._ClothBagChangeList = value;
    }
  }

  /// <summary>
  /// 邮件信息
  /// </summary>
  public List<MailChangeBase> MailChangeList {
    get {
      return _MailChangeList;
    }
    set {
      __isset.MailChangeList = true;
      this._MailChangeList = value;
    }
  }

  public void Read (TProtocol ip)
  {
    // Raises the nesting counter that the Thrift library checks against its recursion limit; the
    // finally block at the end lowers it even if any nested element throws.
    ip.IncrementRecursionDepth();
    try
    {
      TField field;
      ip.ReadStructBegin();
      while (true)
      {
        // Fields may arrive in any order. The switch dispatches on id, and the loop ends only at
        // the Stop type.
        field = ip.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // The integer is cast to the enum without a range check, so unnamed values are kept
              // as they are.
              Result = (TicketShopItemResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // Each list case follows one pattern: check that the wire type is List, replace
                // the property with a new list, read the element count from the list header, and
                // build and Read one new element per entry. A header count of 0 gives an empty,
                // non-null, flagged list.
                MoneyChangeList = new List<AvatarMoneyChangeBase>();
                TList _list0 = ip.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  AvatarMoneyChangeBase _elem2;
                  _elem2 = new AvatarMoneyChangeBase();
                  _elem2.Read(ip);
                  MoneyChangeList.Add(_elem2);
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
                // Barn entries are decoded with the same pattern. A repeated id 3 replaces the
                // earlier list rather than merging into it.
                BarnChangeList = new List<BarnChangeBase>();
                TList _list3 = ip.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  BarnChangeBase _elem5;
                  _elem5 = new BarnChangeBase();
                  _elem5.Read(ip);
                  BarnChangeList.Add(_elem5);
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
                // Silo entries follow the same pattern; if a nested element throws, the property
                // already points at the partly filled list.
                SiloChangeList = new List<SiloChangeBase>();
                TList _list6 = ip.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  SiloChangeBase _elem8;
                  _elem8 = new SiloChangeBase();
                  _elem8.Read(ip);
                  SiloChangeList.Add(_elem8);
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
                // The furniture list is built the same way, one new FurnitureChangeBase per wire
                // entry.
                FurnitureChangeList = new List<FurnitureChangeBase>();
                TList _list9 = ip.ReadListBegin();
                for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  FurnitureChangeBase _elem11;
                  _elem11 = new FurnitureChangeBase();
                  _elem11.Read(ip);
                  FurnitureChangeList.Add(_elem11);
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
                // The artifact list is built the same way, one new ArtifactChangeBase per wire
                // entry.
                ArtifactChangeList = new List<ArtifactChangeBase>();
                TList _list12 = ip.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  ArtifactChangeBase _elem14;
                  _elem14 = new ArtifactChangeBase();
                  _elem14.Read(ip);
                  ArtifactChangeList.Add(_elem14);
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
                // The ticket change list uses the same element type as the other ticket replies,
                // so entries decode identically here.
                TicketChangeList = new List<TicketChangeBase>();
                TList _list15 = ip.ReadListBegin();
                for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                {
                  TicketChangeBase _elem17;
                  _elem17 = new TicketChangeBase();
                  _elem17.Read(ip);
                  TicketChangeList.Add(_elem17);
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
                // The cloth bag list is built the same way from its own wire entries.
                ClothBagChangeList = new List<ClothBagChangeBase>();
                TList _list18 = ip.ReadListBegin();
                for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                {
                  ClothBagChangeBase _elem20;
                  _elem20 = new ClothBagChangeBase();
                  _elem20.Read(ip);
                  ClothBagChangeList.Add(_elem20);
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
                // The mail list is the last known field; any id after 9 falls through to the
                // default case.
                MailChangeList = new List<MailChangeBase>();
                TList _list21 = ip.ReadListBegin();
                for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                {
                  MailChangeBase _elem23;
                  _elem23 = new MailChangeBase();
                  _elem23.Read(ip);
                  MailChangeList.Add(_elem23);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          // Unknown ids, and known ids sent with a wrong type, are skipped whole, including any
          // nested structs or lists they contain.
          default: 
            TProtocolUtil.Skip(ip, field.Type);
            break;
        }
        ip.ReadFieldEnd();
      }
      // Fields that never appeared keep whatever value and flag the object had before Read, so a
      // reused instance can mix old and new data.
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
      TStruct struc = new TStruct("TicketShopItemBuyAck");
      op.WriteStructBegin(struc);
      // One TField instance is reused for every field header. Each block overwrites its name, type
      // and id before WriteFieldBegin.
      TField field = new TField();
      if (__isset.Result) {
        field.Name = "Result";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32((int)Result);
        op.WriteFieldEnd();
      }
      // Lists are left out when null, unflagged or empty. For example, with MoneyChangeList
      // flagged but holding 0 items, field 2 is not written, and the receiving Read leaves that
      // property null rather than empty.
      if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
        field.Name = "MoneyChangeList";
        field.Type = TType.List;
        field.ID = 2;
        op.WriteFieldBegin(field);
        {
          // The list header records element type Struct and the current count, so the number of
          // Write calls below must match it; changing the list during this loop would break that
          // match.
          op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase _iter24 in MoneyChangeList)
          {
            _iter24.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The barn list is written under id 3 with the same omission rule: it must be non-null,
      // flagged and have at least one entry.
      if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
        field.Name = "BarnChangeList";
        field.Type = TType.List;
        field.ID = 3;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
          foreach (BarnChangeBase _iter25 in BarnChangeList)
          {
            _iter25.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The silo list is written under id 4 with the same checks.
      if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
        field.Name = "SiloChangeList";
        field.Type = TType.List;
        field.ID = 4;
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
      // The furniture list is written under id 5 with the same checks.
      if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
        field.Name = "FurnitureChangeList";
        field.Type = TType.List;
        field.ID = 5;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
          foreach (FurnitureChangeBase _iter27 in FurnitureChangeList)
          {
            _iter27.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The artifact list is written under id 6 with the same checks.
      if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
        field.Name = "ArtifactChangeList";
        field.Type = TType.List;
        field.ID = 6;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
          foreach (ArtifactChangeBase _iter28 in ArtifactChangeList)
          {
            _iter28.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The ticket change list is written under id 7 here, whereas the other ticket replies use id
      // 2 for it, so ids are specific to each struct.
      if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
        field.Name = "TicketChangeList";
        field.Type = TType.List;
        field.ID = 7;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
          foreach (TicketChangeBase _iter29 in TicketChangeList)
          {
            _iter29.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The cloth bag list is written under id 8 with the same checks.
      if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
        field.Name = "ClothBagChangeList";
        field.Type = TType.List;
        field.ID = 8;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
          foreach (ClothBagChangeBase _iter30 in ClothBagChangeList)
          {
            _iter30.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The mail list is written last, under id 9, keeping the output in ascending id order.
      if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
        field.Name = "MailChangeList";
        field.Type = TType.List;
        field.ID = 9;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
          foreach (MailChangeBase _iter31 in MailChangeList)
          {
            _iter31.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The Stop marker ends the field sequence so that Read's loop on the other side can
      // terminate.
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
