/*
 * Carries a storage snapshot over Thrift: a reference number (I32, field 1), a capacity and a type
 * count (I16, fields 2 and 3), and a list of BarnItem entries (field 4). Each property setter
 * raises its flag in the private Isset struct, and Write emits only flagged fields, so a property
 * never assigned is left out of the stream rather than sent as zero. Read walks tagged fields
 * until the Stop marker and assigns through the same setters, so decoded fields come back flagged.
 * Each list element is handed to BarnItem.Read or BarnItem.Write in turn, and unknown field IDs
 * are skipped.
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
  /// 창고 정보. 아이템 정보의 역할.
  /// </summary>
  public class BarnInfo : TBase
  {
    private int _BarnWareHouseRef;
    private short _BarnCapacity;
    private short _TypeCount;
    private List<BarnItem> _BarnItemList;

    public int BarnWareHouseRef
    {
      get
      {
        return _BarnWareHouseRef;
      }
      set
      {
        // The flag is set here and not in Write, so an explicit zero still gets serialized while a
        // value never assigned stays unsent.
        __isset.BarnWareHouseRef = true;
        this._BarnWareHouseRef = value;
      }
    }

    public short BarnCapacity
    {
      get
      {
        return _BarnCapacity;
      }
      set
      {
        __isset.BarnCapacity = true;
        this._BarnCapacity = value;
      }
    }

    public short TypeCount
    {
      get
      {
        return _TypeCount;
      }
      set
      {
        __isset.TypeCount = true;
        this._TypeCount = value;
      }
    }

    public List<BarnItem> BarnItemList
    {
      get
      {
        return _BarnItemList;
      }
      set
      {
        __isset.BarnItemList = true;
        this._BarnItemList = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // Raising the depth before decoding puts nested BarnItem reads under the same limit; the
      // finally block lowers it again even when a read throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // Stop ends this struct's fields; the numbered fields before it may arrive in any order.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A known ID arriving with another wire type is skipped, not converted, so the
              // property keeps its earlier value and flag.
              if (field.Type == TType.I32) {
                  BarnWareHouseRef = ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                  BarnCapacity = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                  TypeCount = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 4 appears twice only the
                  // last occurrence survives.
                  BarnItemList = new List<BarnItem>();
                  TList _list6 = ip.ReadListBegin();
                  // The element count comes from the list header: a header of 3 reads exactly
                  // three BarnItem structs back to back.
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    BarnItem _elem8 = new BarnItem();
                    _elem8 = new BarnItem();
                    _elem8.Read(ip);
                    BarnItemList.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Skipping by wire type lets a message carrying extra, unknown fields still decode.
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BarnInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BarnWareHouseRef) {
          field.Name = "BarnWareHouseRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BarnWareHouseRef);
          op.WriteFieldEnd();
        }
        if (__isset.BarnCapacity) {
          field.Name = "BarnCapacity";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(BarnCapacity);
          op.WriteFieldEnd();
        }
        if (__isset.TypeCount) {
          field.Name = "TypeCount";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(TypeCount);
          op.WriteFieldEnd();
        }
        // Both checks are needed because assigning null through the setter still raises the flag.
        // An empty list is also left out, so the reading side then sees null with the flag unset,
        // not an empty list.
        if (BarnItemList != null && __isset.BarnItemList) {
          if (BarnItemList.Count > 0)
          {
            field.Name = "BarnItemList";
            field.Type = TType.List;
            field.ID = 4;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, BarnItemList.Count));
              foreach (BarnItem _iter9 in BarnItemList)
              {
                _iter9.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Read's loop ends on this Stop marker; without it the reader would take the following
        // bytes as more fields.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// A new instance has every flag false, so calling Write on it emits only an empty struct.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool BarnWareHouseRef;
      public bool BarnCapacity;
      public bool TypeCount;
      public bool BarnItemList;
    }

  }

}
